/*
 * Defines question input fields whose names and types all reappear in CSPPendingForApprovalResult,
 * a result made of Q_id and Q_Code, and an envelope holding that single result rather than a list.
 */
namespace QuadaRo.viewModel
{
    public class FinalQuestionSend
    {
        public string Q_Text { get; set; }
        public int UserType_Id { get; set; }
        public int User_id { get; set; }
        public int Department_id { get; set; }
        public int Module_Id { get; set; }
        public int Q_Type { get; set; }
        public string Selected_Emp { get; set; }
        public string Selected_Partner { get; set; }
        public int Total_Selected_Partner { get; set; }
        public int Total_Selected_Emp { get; set; }
    }

    public class FinalQuestionResult
    {
        /// <summary>
        /// Q_id is a string here, while question rows type Q_Id as int, so matching the two needs
        /// int parsing.
        /// </summary>
        public string Q_id { get; set; }
        public string Q_Code { get; set; }
    }

    public class FinalQuestionObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
       public FinalQuestionResult Result { get; set; }
    }
}
