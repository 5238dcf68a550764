/*
 * Holds a date range, a numeric UserID and a subject. An unset DateTime reads as
 * DateTime.MinValue, never null.
 */
using System;

namespace QuadaRo.viewModel
{
    public class AdminCommunicationSendParamerter
    { 
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int UserID { get; set; }
        public string Subject { get; set; }
    }
}
