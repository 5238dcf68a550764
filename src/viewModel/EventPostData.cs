using System;

namespace QuadaRo.viewModel
{
    /// <summary>
    /// The search sent for the event lists: whose events, the date range, an activity number and
    /// the status.
    /// </summary>
    public class EventPostData
    {
        public int UserID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string ActivityNo { get; set; }
        public int Status { get; set; }
        public int UserType { get; set; }
    }
}
