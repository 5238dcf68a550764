/*
 * Defines the request and reply shapes for searching, viewing and listing Marcom creatives. Each
 * lookup pairs a Send class carrying the query keys with an Object class whose Status and Message
 * travel with a typed Result. Result is a list for the search, product and creative file type
 * lookups, and one MarcomViewResult for a single view. MarcomSearchProductObject has no AuthToken
 * and carries a second list, Value.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class MarcomSearchSend
    {
        public int UserID { get; set; }
        /// <summary>
        /// Year and Month are strings while ProductId and CreativeID are integers, so an unset id
        /// reads 0 and an unset year reads null.
        /// </summary>
        public string capdesc { get; set; }
        public int ProductId { get; set; }
        public int CreativeID { get; set; }
        public string Year { get; set; }
        public string Month { get; set; }

    }
    public class MarcomSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<MarcomSearchResult> Result { get; set; }
    }
    /// <summary>
    /// One creative found by the Marcom search.
    /// </summary>
    public class MarcomSearchResult
    {
        public int uploadid { get; set; }
        public string caption { get; set; }
        public string description { get; set; }
        public string date { get; set; }
        public string Specification { get; set; }
    }
    public class MarcomSearchViewSend
    {
        public int CreativeID { get; set; }
    }
    /// <summary>
    /// Unlike the search reply, Result here is a single MarcomViewResult rather than a list.
    /// </summary>
    public class MarcomSearchviewObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public MarcomViewResult Result { get; set; }
    }
    public class MarcomSearchProductSend
    {
        public int UserID { get; set; }
    }
    public class MarcomSearchProductResult
    {
        public int product_id { get; set; }
        public string Product_name { get; set; }
    }
    public class MarcomSearchProductObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<MarcomSearchProductResult> Result { get; set; }
        public List<MarcomSearchProductValue> Value { get; set; }
    }
    /// <summary>
    /// Value entry of the product reply; nothing reads it.
    /// </summary>
    public class MarcomSearchProductValue
    {
    }
    public class MarcomCreativeSend
    {
        public int ProductId { get; set; }
    }
    /// <summary>
    /// One creative file type: an integer id and its name.
    /// </summary>
    public class MarcomCreativeResult
    {
        public int filetype_id { get; set; }
        public string filetype_name { get; set; }
    }
    public class MarcomCreativeResultObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<MarcomCreativeResult> Result { get; set; }
    }
    /// <summary>
    /// Full detail of one creative, with its ids as integers and its names, dates, size and
    /// thumbnail as strings.
    /// </summary>
    public class MarcomViewResult
    {
        public int product_id { get; set; }
        public int category_id { get; set; }
        public int uploadid { get; set; }
        public string model_name { get; set; }
        public string filetype_name { get; set; }
        public string caption { get; set; }
        public string description { get; set; }
        public string dateofupload { get; set; }
        public string thumbnail { get; set; }
        public string category_name { get; set; }
        public string Product_name { get; set; }
        public string specification_name { get; set; }
        public string size { get; set; }
    }
}
