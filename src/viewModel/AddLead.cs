/*
 * Defines the shapes used when adding a lead: small send objects carrying one or two ids, response
 * envelopes with Status, Message and usually an AuthToken and a Result, lookup records for
 * pickers, a flat lead record with upper-case field names, and a shared set of alert texts. The
 * Result type differs per envelope, ranging from a list of records to a single int or string, so
 * each response has its own class. Nothing here has behaviour beyond holding values.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    class AddLeadModel
    {
    }
    public class LeadSourceData
    {
        public int LeadSource_ID { get; set; }
        public string LeadSource { get; set; }
    }
    public class ProductCategory
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }


    }
    /// <summary>
    /// CreatedBy and CreatedDate are non-nullable while UpdateBy and UpdatedDate are nullable, so a
    /// record that was never updated can show null for both update fields rather than 0 or
    /// DateTime.MinValue.
    /// </summary>
    public class VerticalDetail
    {
        public int Vertical_ID { get; set; }
        public string VerticalName { get; set; }
        public int Role_ID { get; set; }
        public string Description { get; set; }        
        public bool IsDeleted { get; set; }
        public bool IsActive { get; set; }
        public int CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public int? UpdateBy { get; set; }
        public DateTime? UpdatedDate { get; set; }
        
    }

    public class CustomerTypeData
    {
        public int CustomerTypeID { get; set; }
        public string CustomerType { get; set; }

    }
    public class StateData
    {
        public int StateID { get; set; }
        public string State { get; set; }
    }

    /// <summary>
    /// Unlike the other envelopes it has no AuthToken or Result; instead, five named lists carry
    /// the lookup data, and any list missing from the source stays null.
    /// </summary>
    public class LeadDataOject
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public List<LeadSourceData> LeadSourceData { get; set; }

        public List<ProductCategory> ProductCategory { get; set; }
        public List<VerticalDetail> VerticalDetails { get; set; }

        public List<CustomerTypeData> CustomerTypeData { get; set; }
        public List<StateData> StateData { get; set; }
    }

    /// <summary>
    /// Both ids are plain ints, so one that is never set reads 0 rather than null.
    /// </summary>
    public class SendDatatogetActivityNo
    {
        public int LeadSourceID { get; set; }
        public int UserID { get; set; }
    }

    /// <summary>
    /// Pairs each id with its display name, so the product, state and city can be shown without a
    /// further lookup.
    /// </summary>
    public class ActivityData
    {
        public int Id { get; set; }
        public string ActivityNo { get; set; }
        public int ProductID { get; set; }
        public string productname { get; set; }
        public int LeadSourceId { get; set; }
        public int StateID { get; set; }
        public string Statename { get; set; }
        public int CityID { get; set; }
        public string CityName { get; set; }
    }

    /// <summary>
    /// Result is a list, so an empty result and a missing one differ: an empty list versus null.
    /// </summary>
    public class ActivityNoDetails
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public string AuthToken { get; set; }

        public List<ActivityData> Result { get; set; }
    }
    public class CitySendData
    {
        public int StateID { get; set; }
    }
    public class CityResult
    {
        public int CityID { get; set; }
        public string CityName { get; set; }
    }

    public class CityDataObject
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public string AuthToken { get; set; }

        public List<CityResult> Result { get; set; }
    }


    public class ModelNoSendData
    {
        public int ProductId { get; set; }
    }
    public class ModelNoRecord
    {
        public int Id { get; set; }
        public string ModelNumber { get; set; }
    }

    public class ModelNoDataBind
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public string AuthToken { get; set; }

        public List<ModelNoRecord> Result { get; set; }
    }


    /// <summary>
    /// Same envelope as the others, but Result is a single int, which reads 0 when absent.
    /// </summary>
    public class LeadResult
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public string AuthToken { get; set; }

        public int Result { get; set; }
    }

    /// <summary>
    /// Every id here is a plain int, so any id left unset reads 0 rather than null; ENTRYDATE is a
    /// string, so its date format rests on the code that fills it.
    /// </summary>
    public class LeadInsertData
    {
        public string ENTRYDATE { get; set; }

        public int CREATEDBY { get; set; }

        public int LEADSOURCE_ID { get; set; }

        public int ACTIVITY_ID { get; set; }

        public int PRODUCT_ID { get; set; }

        public int VERTICAL_ID { get; set; }

        public string COMPANYNAME { get; set; }

        /// <summary>
        /// MOBILE, PHONENO and PIN are strings, so leading zeros and signs such as + are kept;
        /// reqQTY is a string too, so it is not checked as a number here.
        /// </summary>
        public string MOBILE { get; set; }

        public string EMAILID { get; set; }

        public string ADDRESS { get; set; }

        public int STATEID { get; set; }

        public int CITYID { get; set; }

        public int PRODUCTMODEL_ID { get; set; }

        public int CUSTOMERTYPE_ID { get; set; }

        public string CUSTOMERNAME { get; set; }

        public string PHONENO { get; set; }

        public string PIN { get; set; }

        public string CUSTOMERREMARK { get; set; }

        /// <summary>
        /// STATUS and SR are ints here, unlike the string Status used by the response envelopes.
        /// </summary>
        public int STATUS { get; set; }

        public int SR { get; set; }
        public string URL { get; set; }
        public int SUB_USERTYPE { get; set; }
        public int SUB_USERID { get; set; }
        public string reqQTY { get; set; }
    }

    /// <summary>
    /// Same fields as LeadResult, except that Result is a string, so any number in it is held as
    /// text.
    /// </summary>
    public class LeadInsertObject
    {
        public string Status { get; set; }

        public string Message { get; set; }

        public string AuthToken { get; set; }

        public string Result { get; set; }
    }
    /// <summary>
    /// Shared validation and notice texts, read without an instance, for example
    /// AlertStrings.Alert_state; most of them ask the user to enter or select one field.
    /// </summary>
    public class AlertStrings
    {
        public static string Alert_contact_name = "Please Enter Contact Name";
        public static string Alert_orgainsation = "Please Enter Organisation";
        public static string Alert_designation = "Please Enter Designation";
        public static string Alert_department = "Please Enter Department";
        public static string Alert_emailid = "Please Enter Email ID";
        public static string Alert_valid_emailid = "Please Enter Valid Email ID";
        public static string Alert_mobile_no = "Please Enter Mobile No";        
        public static string Alert_valid_mobile_no = "Please Enter Valid Mobile No";
        public static string Alert_segment = "Please Select Segment";
        public static string Alert_other_segment = "Please Enter Other Segment";
        public static string Alert_vertical = "Please Select Vertical";
        public static string Alert_state = "Please Select State";
        public static string Alert_City = "Please Select City";
        public static string Alert_activity_type = "Please Select Activity";
        public static string Alert_sub_activity = "Please Select Sub Activity";
        public static string Alert_remarks = "Please Enter Remarks";
        public static string Alert_Partner = "Please Select Partner";
        public static string Alert_Account = "Please Select Account";
        /// <summary>
        /// Unlike its neighbours, this one reports a connectivity problem rather than a missing
        /// field.
        /// </summary>
        public static string Error_no_enternet = "Please check internet connection.";
        /// <summary>
        /// These two concern attendee selection and a search box rather than a form field.
        /// </summary>
        public static string Alert_please_select = "Please select atleast one Attendee.";
        public static string Alert_enter = "Please enter your search.";
        public static string Alert_reseller = "Please Select Reseller";
        public static string Alert_radiotype = "Please Checked the Activity Type";
        public static string Alert_contact = "Please Select Contact";
        public static string Alert_sub_activity_name = "Please Enter Sub Activity";
        public static string Alert_competitor = "Please Select Compeptitor";
        public static string Alert_Activity_status = "Please Select Activity Status";
        public static string Alert_Product = "Please Select Product";
        public static string Alert_model = "Please Select Model";
        public static string Alert_Expected_qty = "Please Enter Expected Quantity";
        public static string Alert_Expected_value = "Please Enter Expected Value";
        public static string Alert_footfall = "Please Enter fooltfall";
        public static string Alert_stage = "Please Select Stage";
        public static string Alert_status = "Please Select Status";
        public static string Alert_category = "Please Select Category";
        public static string Alert_type = "Please Select Type";
        public static string Alert_add_product = "Please Add Product";
        public static string Alert_start_date = "Please Select Start Date";
        public static string Alert_end_date = "Please Select End Date";
        public static string Alert_order_type = "Please Select Order Type";
        public static string Alert_opportunity_type = "Please Select Opportunity Type";
        public static string Alert_opportunity_category = "Please Select Opportunity Category";
        public static string Alert_follow_up_start_date = "Please Select Follow up Start Date";
        public static string Alert_follow_up_end_date = "Please Select Follow up End Date";
    }
}
