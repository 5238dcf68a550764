/*
 * Defines the request and reply shapes for listing price lists, reading one price list's text and
 * filtering schemes. Each reply pairs string Status and Message with a Result. That Result is a
 * list of PriceListViewResult rows, one PriceListViewTextResult, or a list of SchemeResult
 * products. PriceListViewTextSendParameter takes an integer PriceListID, the same type as
 * PriceList_ID on a listed row.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class PriceListViewResult
    {
        public int PriceList_ID { get; set; }
        public string EmailSubject { get; set; }
        public string Commdate { get; set; }
        /// <summary>
        /// Status here is a bool, while Status on the reply envelopes is a string.
        /// </summary>
        public bool Status { get; set; }
        public string FileType { get; set; }
        public string ExpireDate { get; set; }
        public string EmailAttachment { get; set; }
        /// <summary>
        /// CreationDate is a DateTime, but Commdate and ExpireDate are text.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string PRODUCTNAME { get; set; }
        public string ProductId { get; set; }
        public string ShairedWith { get; set; }
    }
    public class PriceListViewObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<PriceListViewResult> Result { get; set; }
    }
    public class PriceListViewSendParameter
    {
        /// <summary>
        /// fromdate and todate are DateTime, while UserID and projectId are strings, unlike the
        /// integer UserID in other request shapes.
        /// </summary>
        public DateTime fromdate { get; set; }
        public DateTime todate { get; set; }
        public string UserID { get; set; }
        public string fileType { get; set; }
        public string subject { get; set; }
        public string projectId { get; set; }
    }
    public class PriceListViewTextResult
    {
        public string PriceListText { get; set; }
    }
    public class PriceListViewTextObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public PriceListViewTextResult Result { get; set; }
    }
    public class PriceListViewTextSendParameter
    {
        public int PriceListID { get; set; }
    }

    #region Filter Object
    public class SchemeFilterObject
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Product is an integer id and reads 0 when unset.
        /// </summary>
        public int Product { get; set; }
    }
    public class SchemeResult
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
    }
    public class SchemeObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<SchemeResult> Result { get; set; }
    }
    #endregion
}
