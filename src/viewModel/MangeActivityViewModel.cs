/*
 * Declares PRIMECRM, one row of dashboard totals whose six counters are all strings, so any
 * arithmetic on them needs parsing.
 */
namespace QuadaRo.viewModel
{
    public class PRIMECRM
    {
        public string TotalActivity { get; set; }
        public string TotalOpenActivity { get; set; }
        public string TotalOpportunity { get; set; }
        public string WinOpportunity { get; set; }
        public string TotalFunnel { get; set; }
        public string TotalFunnelTeam { get; set; }
    }
}
