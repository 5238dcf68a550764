/*
 * Groups the request and reply shapes for the marketing dashboard and product listing, plus the
 * item types for product, model and opportunity pick lists. MarcomDashBoardObject carries its
 * counts in MarcomCount and a CategoryBind list instead of a Result member. The opportunity list
 * types here are the element types of the lists OpportunityRequest holds.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    #region Marketing DashBoard
    public class MarcomDashBoardResult
    {
        /// <summary>
        /// Three dashboard counts as integers, so a missing count reads 0.
        /// </summary>
        public int Pricelist { get; set; }
        public int Communication { get; set; }
        public int TrainingVideo { get; set; }
    }
    public class MarcomDashBoardObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public MarcomDashBoardResult MarcomCount {get;set;}
        public List<CategoryBind> CategoryBind { get; set; }
    }
    public class CategoryBind
    {
        public int CATEGORY_ID { get; set; }
        public string CATEGORY_NAME { get; set; }
    }
    /// <summary>
    /// FromDate and ToDate are DateTime, whereas the date members of the activity and opportunity
    /// rows are strings.
    /// </summary>
    public class MarcomSendData
    {
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int UserID { get; set; }
    }
    #endregion
    #region Marketing
    /// <summary>
    /// Has the same members as ProductResult.
    /// </summary>
    public class MarketingResult
    {
        public int product_id { get; set; }
        public string Product_name { get; set; }
        public string thumbnail { get; set; }
        public int catid { get; set; }
        public string A { get; set; }
    }
    public class MarketingObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<MarketingResult> Result { get; set; }
    }
    /// <summary>
    /// UserType is a string here, while ProductPostData holds UserType as int.
    /// </summary>
    public class MarketingSendData
    {
        public int UserID { get; set; }
        public string UserType { get; set; }
        public int CategoryID { get; set; }
    }

    /// <summary>
    /// selected is a bool that starts false, so a new item is unselected until code sets it.
    /// ModelListBindVMList behaves the same way.
    /// </summary>
    public class ProductListBindVMList
    {
        public int productID { get; set; }
        public string productName { get; set; }
        public bool selected { get; set; }
    }
    public class ModelListBindVMList
    {
        public int Id { get; set; }
        public string Material_description { get; set; }
        public string ProductName { get; set; }
        public bool selected { get; set; }
    }
    public class OppotunityStagesList
    {
        public int stageId { get; set; }
        public string OpportunityStageStatus { get; set; }
    }
    public class OppotunityStatusList
    {
        public int StatusId { get; set; }
        public string OpportunityStatus { get; set; }
    }
    public class OppotunityCategoryList
    {
        public int CategoryId { get; set; }
        public string Category { get; set; }
    }
    /// <summary>
    /// Same shape as OpportunityTypeDetail: A_ID paired with OpportunityStatus text.
    /// </summary>
    public class OppotunityTypeList
    {
        public int A_ID { get; set; }
        public string OpportunityStatus { get; set; }
    }

    #endregion

    internal class OpportunityOutcomeModel
    {
    }//End Class Opportunity Outcome
}
