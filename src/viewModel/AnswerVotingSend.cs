/*
 * Groups three integer ids with a free-text TYPE string. Unset ints stay 0.
 */
namespace QuadaRo.viewModel
{
   public class AnswerVotingSend
    {
        public int UserID { get; set; }
        public int  UserType_Id { get; set; }
        public int Q_Id { get; set; }
        public string TYPE { get; set; }
    }
}
