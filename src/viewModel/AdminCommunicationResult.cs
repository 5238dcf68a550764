/*
 * Holds one row of communication data and an envelope that pairs a string Status, Message and
 * AuthToken with a list of those rows. Neither class has any logic.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class AdminCommunicationViewResult
    {
         public int Communication_ID { get; set; }
        public string EmailSubject { get; set; }
        public string EmailText { get; set; }
        public string Commdate { get; set; }
        public string DownloadType { get; set; }
        public int Count { get; set; }
        public string Status { get; set; }
        public string ShairedWith { get; set; }
        public string EmailAttachment { get; set; }
        public string PageFile { get; set; }
    }

    public class AdminCommunicationObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        /// <summary>
        /// This list is not created here, so it is null until assigned. Check it before iterating.
        /// </summary>
        public List<AdminCommunicationViewResult> Result { get; set; }
    }
}
