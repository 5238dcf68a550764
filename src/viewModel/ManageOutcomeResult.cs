/*
 * Holds one set of outcome values, one member per outcome, each kept as a string.
 */
namespace QuadaRo.viewModel
{
    public class ManageOutcomeResult
    {
        public string Follow_Up { get; set; }
        public string Completed { get; set; }
        public string Oppotunity { get; set; }
        public string Cancelled { get; set; }
        public string Open { get; set; }
    }
}
