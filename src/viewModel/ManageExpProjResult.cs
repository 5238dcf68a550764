/*
 * Holds one month of expected and achieved revenue, with every value, the month included, kept as
 * text.
 */
namespace QuadaRo.viewModel
{
    public class ManageExpProjResult
    {
        public string MonthValue { get; set; }
        public string Month { get; set; }
        public string ExpectedRevenue { get; set; }
        public string AchiveRevenue { get; set; }
    }
}
