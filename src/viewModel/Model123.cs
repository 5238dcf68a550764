/*
 * Defines property-bag classes for event previews, event forwarding, and partner event and courier
 * views; none holds logic. EventDetailsObject groups one request record with lists of activities,
 * material requests and remarks. PartnerCourierObject pairs event detail rows with courier rows.
 * Lists and object-typed members are null until set.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;

namespace QuadaRo.viewModel
{
    public class PREVIEWMaterialReque
    {
        public int ID { get; set; }
        public string Product_name { get; set; }
        public string model_name { get; set; }
        public string specification_name { get; set; }
        public string ITEMNAME { get; set; }
        /// <summary>
        /// Qty, ORDERED_QTY and HOAPPROVEQTY are strings, so comparing or summing them needs
        /// parsing first. Compared as text, "9" sorts after "10".
        /// </summary>
        public string Qty { get; set; }
        public string ORDERED_QTY { get; set; }
        public string HOAPPROVEQTY { get; set; }
    }
    public class EventDetailsObject
    {
        public string Status { get; set; }
        public string Message { get; set; }

        public PREVIEWREQUEST PREVIEWREQUEST { get; set; }
        public List<PREVIEWActivity> PREVIEWActivity { get; set; }
        public List<PREVIEWMaterialReque> PREVIEWMaterialReques { get; set; }
        /// <summary>
        /// Remark items are typed object, so readers must check each element's runtime type.
        /// </summary>
        public List<object> PREVIEWRemark { get; set; }
        /// <summary>
        /// An int that reads 0 when not set, so an unset status cannot be told apart from a real 0.
        /// </summary>
        public int PREVIEWDeboardingStatus { get; set; }
        public string PREVIEWEventNo { get; set; }
    }
    //***************************************************************************************										
    //        This Page is Used For Send Event Forward API
    //***************************************************************************************
    public class EventRequestStatus
    {
        /// <summary>
        /// All ids and Status are ints that default to 0; Remark is the only reference field and
        /// stays null if not set.
        /// </summary>
        public int Activity_ID { get; set; }
        public int AssignbyRoleID { get; set; }
        public int AssignByUserType { get; set; }
        public int AssignBy { get; set; }
        public int AssignTo { get; set; }
        public int AssignToRoleId { get; set; }
        public int Status { get; set; }
        public string Remark { get; set; }
    }
    //***************************************************************************************										
    //        This Binding Used For Event List In Partnet Side On Emp Dashboard
    //***************************************************************************************											
    public class PartnerViewEvent
    {
        public int Id { get; set; }
        public string ActivityNo { get; set; }
        /// <summary>
        /// Req_Type is the only int besides Id; the budget, period and status values are text.
        /// </summary>
        public int Req_Type { get; set; }
        public string Activity_Process { get; set; }
        public string EVENT_PERIOD { get; set; }
        public string Activity_address { get; set; }
        public string Statename { get; set; }
        public string CityName { get; set; }
        public string Proposed_Budget { get; set; }
        public string CREATED_BY { get; set; }
        public string UserName { get; set; }
        public string REQUEST_STATUS { get; set; }
        public string Material_Req { get; set; }
    }
    public class PartnerViewEventObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<PartnerViewEvent> Result { get; set; }
    }
    public class PartnerEventDetail
    {
        public int id { get; set; }
        public string ActivityNo { get; set; }
        public string POrganisationName { get; set; }
        public string Proposed_Budget { get; set; }
        public string ACT_START_DATE { get; set; }
        public string Statename { get; set; }
        public string CityName { get; set; }
        public string ACTIVITY_EX_DATE { get; set; }
        public string ASSIGNBY { get; set; }
        public string ASSIGNTO { get; set; }
        public string Activity_Process { get; set; }
        public string CURR_STATUS { get; set; }
    }
    public class PartnerCourierDetail
    {
        public int A_Id { get; set; }
        public int Acitivity_Id { get; set; }
        public int Vendor_Id { get; set; }
        /// <summary>
        /// POSM_Odr_Id is typed object, so it can hold a value of any type, or null.
        /// </summary>
        public object POSM_Odr_Id { get; set; }
        /// <summary>
        /// Due_Dispatch_Date and Exp_Delivery_Date are DateTime and default to DateTime.MinValue
        /// when unset, while Dispatch_Date is a string that stays null.
        /// </summary>
        public DateTime Due_Dispatch_Date { get; set; }
        public string Dispatch_Date { get; set; }
        public string Courier_Name { get; set; }
        public string Courier_Doc_No { get; set; }
        public DateTime Exp_Delivery_Date { get; set; }
    }
    public class PartnerCourierObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<PartnerEventDetail> EventDetails { get; set; }
        public List<PartnerCourierDetail> CourierDetails { get; set; }
    }
}
