/*
 * Defines the request and reply shapes for browsing a product catalogue: products, then models,
 * specifications and videos. Each step pairs a post class carrying the selection keys with an
 * Object envelope, whose Status and Message come with a list Result. The result classes carry
 * integer ids such as product_id, model_id and specification_id. The post classes take integer
 * keys such as Model_ID and ProductID.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    #region Product
    /// <summary>
    /// Internal, so only this assembly can build it. UserType is an int here but a string in
    /// MarketingSendData.
    /// </summary>
    internal class ProductPostData
    {
        public int UserID { get; set; }
        public int UserType { get; set; }
        public int CategoryID { get; set; }
    }
    /// <summary>
    /// Same members as MarketingResult.
    /// </summary>
    public class ProductResult
    {
        public int product_id { get; set; }
        public string Product_name { get; set; }
        public string thumbnail { get; set; }
        public int catid { get; set; }
        public string A { get; set; }
    }
    public class ProductObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<ProductResult> Result { get; set; }
    }
    #endregion
    #region Category
    /// <summary>
    /// One model under a product, with its thumbnail.
    /// </summary>
    /// <summary>
    /// Request for the models of one product.
    /// </summary>
    public class CategoryPostData
    {
        public int catid { get; set; }
        public int prodid { get; set; }
        /// <summary>
        /// modid, specid and UserID are strings while catid and prodid are integers. var1 to var4
        /// are plain strings.
        /// </summary>
        public string modid { get; set; }
        public string specid { get; set; }
        public string var1 { get; set; }
        public string var2 { get; set; }
        public string var3 { get; set; }
        public string var4 { get; set; }
        public string UserID { get; set; }
        public int UserTypeID { get; set; }
        public string Product { get; set; }
    }
    /// <summary>
    /// One model entry: its id and name, the product id it sits under, and a thumbnail string.
    /// </summary>
    public class CategoryResult
    {
        public string thumbnail { get; set; }
        public int productid { get; set; }
        public int model_id { get; set; }
        public string model_name { get; set; }
    }
    public class CategoryObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CategoryResult> Result { get; set; }
    }
    #endregion
    #region Specification
    /// <summary>
    /// Internal, like ProductPostData, and keyed by a single integer Model_ID.
    /// </summary>
    internal class SpecificationPostData
    {
        public int Model_ID { get; set; }
    }
    public class SpecificationResult
    {
        public int specification_id { get; set; }
        public string specification_name { get; set; }
        public int model_id { get; set; }
        public string thumbnail { get; set; }
    }
    public class SpecificationObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<SpecificationResult> Result { get; set; }
    }
    #endregion
    #region Video
    /// <summary>
    /// Four integer keys, and any key left unset is 0.
    /// </summary>
    public class VideoPostData
    {
        public int ProductID { get; set; }
        public int ModelID { get; set; }
        public int Specification { get; set; }
        public int VideoID { get; set; }
    }
    public class VideoResult
    {

        /// <summary>
        /// VTID is the only integer; the URL, caption and catalogue names are strings.
        /// </summary>
        public int VTID { get; set; }
        public string URL { get; set; }
        public string Caption { get; set; }
        public string Thumbnail { get; set; }
        public string Category { get; set; }
        public string Product { get; set; }
        public string Model { get; set; }
        public string Specification { get; set; }
    }
    public class VideoObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<VideoResult> Result { get; set; }
    }
    #endregion
}
