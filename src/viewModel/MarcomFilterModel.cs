/*
 * Describes a communication row with subject, text, attachment, product and dates, its filter
 * input, and an envelope listing rows under Status, Message and AuthToken.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class MarcomFilterResult
    {
        public string Commdate { get; set; }
        public string FileType { get; set; }
        public string ExpireDate { get; set; }
        public int PriceList_ID { get; set; }
        public string EmailSubject { get; set; }
        public string EmailText { get; set; }
        public string EmailAttachment { get; set; }
        /// <summary>
        /// CreationDate is a DateTime while Commdate and ExpireDate are strings, so only this one
        /// can be compared as a date directly.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string PRODUCTNAME { get; set; }
        public string ProductId { get; set; }
        public string ShairedWith { get; set; }
        /// <summary>
        /// This row's Status is a bool, separate from the string Status on the envelope that
        /// carries the row.
        /// </summary>
        public bool Status { get; set; }
        public string DownloadType { get; set; }
    }

    /// <summary>
    /// Marketing filter request.
    /// </summary>
    public class MarcomFilterSendData
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string Emailsubject { get; set; }
        /// <summary>
        /// UserID is a string here, whereas AdminCommunicationSendParamerter holds the same date
        /// range with an int UserID.
        /// </summary>
        public string UserID { get; set; }
    }

    public class MarcomFilterObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<MarcomFilterResult> Result { get; set; }
    }
}
