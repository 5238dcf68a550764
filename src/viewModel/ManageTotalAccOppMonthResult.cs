/*
 * Holds one month's activity and opportunity counts, with the month and both counts kept as text.
 */
namespace QuadaRo.viewModel
{
    public class ManageTotalAccOppMonthResult
    {
        public string MonthValue { get; set; }
        public string Month { get; set; }
        public string CountActivity { get; set; }
        public string CountOpportuinity { get; set; }
    }
}
