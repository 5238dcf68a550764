/*
 * Carries one int EventID, which is 0 when left unset.
 */
namespace QuadaRo.viewModel
{
    public class GetEventDetailsByID
    {
        public int EventID { get; set; }
    }
}
