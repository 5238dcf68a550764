/*
 * Defines plain property-bag classes for lead dashboards, searches, follow-ups, closure and
 * allocation; no class holds logic. Types named ...Object share a shape of Status and Message
 * strings plus a Result or several named lists. Classes named ...Send, ...SendData or
 * ...SendParameter hold only a few ids or filters. Several classes repeat the same property set
 * under different names, and these stay separate types that cannot be assigned to each other. List
 * and reference properties have no initializers, so they are null until set.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    /// <summary>
    /// An empty internal class with no members; it carries no data.
    /// </summary>
    class LeadDashBoardViewModel
    {

    }
    /// <summary>
    /// Both ids are ints, so an unset value reads as 0 rather than null.
    /// </summary>
    public class LeadDashBoardHOSend
    {
        public int UserID { get; set; }
        public int PartnerID { get; set; }
    }
    /// <summary>
    /// Each count defaults to 0, so an unset count cannot be told apart from a real zero.
    /// </summary>
    public class LeadCount
    {
        public int OpenLead { get; set; }
        public int InProcessLead { get; set; }
        public int CloseLead { get; set; }
    }
    public class OpenLeadData
    {
        public string Lead_No { get; set; }
        public string CompanyName { get; set; }
        public string Mobile { get; set; }
        public string EmailID { get; set; }
        public string ProductName { get; set; }
        public string LeadColor { get; set; }
    }
    public class LeadDataDashBoardObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public LeadCount LeadCount { get; set; }
        /// <summary>
        /// Despite its name, this list holds OpenInprocessClosedResult items. These carry every
        /// OpenLeadData property plus process, status and product ids, so an OpenLeadData instance
        /// cannot be added to it.
        /// </summary>
        public List<OpenInprocessClosedResult> OpenLeadData { get; set; }
    }
    public class OpenInprocessClosedResult
    {
        public string Lead_No { get; set; }
        public string CompanyName { get; set; }
        public string Mobile { get; set; }
        public string EmailID { get; set; }
        public string ProductName { get; set; }
        public string LeadColor { get; set; }
        /// <summary>
        /// Properties from here down extend the OpenLeadData shape. Status is an int here, whereas
        /// the wrapper's Status is a string.
        /// </summary>
        public int LWFProcess_ID { get; set; }
        public string Text { get; set; }
        public int Status { get; set; }
        public int Lead_ID { get; set; }
        public int Product_ID { get; set; }
        public int StateID { get; set; }
        public string AssignDate { get; set; }
        public string Name { get; set; }
    }
    public class OpenInprocessClosedObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<OpenInprocessClosedResult> Result { get; set; }
    }
    /// <summary>
    /// VerticalBindSearch, ProductBindSearch and StatusBindSearch match the ...EmployeeSearch
    /// classes below field for field but are distinct types, so a List of one cannot stand in for a
    /// List of the other.
    /// </summary>
    public class VerticalBindSearch
    {
        public int Vertical_ID { get; set; }
        public string VerticalName { get; set; }
    }
    public class ProductBindSearch
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
    }
    public class StatusBindSearch
    {
        public int Status_Value { get; set; }
        /// <summary>
        /// Statue_Name is spelled as written, and any code that binds or maps by property name has
        /// to use this exact spelling.
        /// </summary>
        public string Statue_Name { get; set; }
    }
    public class LeadAdvanceSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<VerticalBindSearch> VerticalBind { get; set; }
        public List<ProductBindSearch> ProductBind { get; set; }
        public List<StatusBindSearch> StatusBind { get; set; }
    }
    public class ProductBindEmployeeSearch
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
    }
    public class StatusBindEmployeeSearch
    {
        public int Status_Value { get; set; }
        public string Statue_Name { get; set; }
    }
    public class VerticalBindEmployeeSearch
    {
        public int Vertical_ID { get; set; }
        public string VerticalName { get; set; }
    }
    public class EmployeeSearchBind
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
    }
    public class PartnerSearchBInd
    {
        public int PartnerID { get; set; }
        public string OrgName { get; set; }
        /// <summary>
        /// UserID is a string here while EmployeeSearchBind.UserID is an int, so the two ids need
        /// converting before they can be compared.
        /// </summary>
        public string UserID { get; set; }
    }
    public class LeadAdvanceEmployeeSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<EmployeeSearchBind> EmployeeBind { get; set; }
        public List<PartnerSearchBInd> PartnerBInd { get; set; }
        public List<VerticalBindEmployeeSearch> VerticalBind { get; set; }
        public List<ProductBindEmployeeSearch> ProductBind { get; set; }
        public List<StatusBindEmployeeSearch> StatusBind { get; set; }
    }
    public class SendDataForSearch
    {
        public int UserID { get; set; }
    }
    public class SendDataForReadNotification
    {
        public int UserID { get; set; }
        public int NotificationID { get; set; }
    }
    public class LeadAdvancePartnerSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Reuses the ...EmployeeSearch item classes rather than those in LeadAdvanceSearchObject.
        /// Its lists are therefore type-compatible with LeadAdvanceEmployeeSearchObject's but not
        /// with LeadAdvanceSearchObject's.
        /// </summary>
        public List<VerticalBindEmployeeSearch> VerticalBind { get; set; }
        public List<ProductBindEmployeeSearch> ProductBind { get; set; }
        public List<StatusBindEmployeeSearch> StatusBind { get; set; }
    }
    public class LeadSearchResult
    {
        public int AssignTo { get; set; }
        public int Lead_ID { get; set; }
        public int Product_ID { get; set; }
        public string Lead_No { get; set; }
        public string ProductName { get; set; }
        public string CompanyName { get; set; }
        public string ProductModel_ID { get; set; }
        public int StateID { get; set; }
        public string CompanyCustomerName { get; set; }
        public string CONFLICT { get; set; }
        public int LWFProcess_ID { get; set; }
        public string ReassignLead { get; set; }
        public string ReassignName { get; set; }
        public int Status { get; set; }
        /// <summary>
        /// CreatedDate is a DateTime while AssignDate is a string, so only CreatedDate can be
        /// compared or sorted as a date without parsing.
        /// </summary>
        public DateTime CreatedDate { get; set; }
        public int AssignByUserType { get; set; }
        public int Vertical_ID { get; set; }
        public string Mobile { get; set; }
        public string LeadText { get; set; }
        public string LeadColor { get; set; }
        public string AssignDate { get; set; }
        public string Name { get; set; }
        public string EmailID { get; set; }
    }
    public class LeadSearchObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<LeadSearchResult> Result { get; set; }
    }
    public class LeadSearchDataSend
    {
        /// <summary>
        /// uid and PartnerID are strings, whereas EMPID, productid and VerticalID are ints. An
        /// unset int reads 0 and an unset string stays null.
        /// </summary>
        public string uid { get; set; }
        public string PartnerID { get; set; }
        public int productid { get; set; }
        public string LeadNo { get; set; }
        /// <summary>
        /// DateTime cannot be null, so an unset FromDate or ToDate holds DateTime.MinValue rather
        /// than being absent.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int VerticalID { get; set; }
        public int Status { get; set; }
        public string FinalStatus { get; set; }
        public int EMPID { get; set; }
    }
    public class LeadSearchDataSendPartner
    {
        public int UserID { get; set; }
        public int productid { get; set; }
        public int stateid { get; set; }
        public int UserType { get; set; }
        public int VerticalID { get; set; }
        /// <summary>
        /// Status is a string here but an int in LeadSearchDataSend, so values cannot be copied
        /// between the two without conversion.
        /// </summary>
        public string Status { get; set; }
        public string Leadtext { get; set; }
        public string FinalStatus { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }
    /// <summary>
    /// LeadFolloUpSendData, LeadFolloupSendData and LeadFollowUPSendData differ only by letter case
    /// or spelling. C# treats them as three unrelated types, and the first two have identical
    /// shapes.
    /// </summary>
    public class LeadFolloUpSendData
    {
        public int LeadID { get; set; }
    }
    public class LeadDetailforFollowUP
    {
        public string EntryDate { get; set; }
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public string VerticalName { get; set; }
        public string CompanyName { get; set; }
        public string Mobile { get; set; }
        public string EmailID { get; set; }
        public string Address { get; set; }
        public string Statename { get; set; }
        public string CityName { get; set; }
        public int ProductModel_ID { get; set; }
        /// <summary>
        /// ModelNumber, CustomerType and ActivityNo are typed object, so they accept any value, and
        /// readers must check the runtime type before use.
        /// </summary>
        public object ModelNumber { get; set; }
        public object CustomerType { get; set; }
        public string CustomerName { get; set; }
        public string PhoneNo { get; set; }
        public string PIN { get; set; }
        public string CustomerRemark { get; set; }
        public int LWFProcess_ID { get; set; }
        public string Lead_No { get; set; }
        public string LeadSource { get; set; }
        public object ActivityNo { get; set; }
    }

    public class FollowupDetail
    {
        /// <summary>
        /// leadid is lowercase and Followupdate is text here, unlike the int LeadID and DateTime
        /// Followupdate in LeadFollowUPSendData.
        /// </summary>
        public int leadid { get; set; }
        public string Followupdate { get; set; }
        public string ActivityName { get; set; }
        public string Remark { get; set; }
    }

    public class LeadDetailforFollowUPObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public LeadDetailforFollowUP LeadDetails { get; set; }
        public List<FollowupDetail> FollowupDetails { get; set; }
    }
    public class LeadAccessories
    {
        public string Value { get; set; }
        public string Name { get; set; }
    }
    public class LeadFolloupSendData
    {
        public int LeadID { get; set; }
    }
    public class LeadStatuFollowUPPopUp
    {
        public int ST_Id { get; set; }
        public string Statue_Name { get; set; }
        public int Status_Value { get; set; }
        public string StatusVal { get; set; }
    }
    public class ActivityDetailFollowUPPopUp
    {
        public int ID { get; set; }
        public string ActivityName { get; set; }
    }
    public class ProductDetailFollowUPPopUp
    {
        public int Product_ID { get; set; }
        public string ProductName { get; set; }
    }
    public class ProductDetailFollowUPPopUpObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<LeadStatuFollowUPPopUp> LeadStatus { get; set; }
        public List<ActivityDetailFollowUPPopUp> ActivityDetails { get; set; }
        public List<ProductDetailFollowUPPopUp> ProductDetails { get; set; }
        /// <summary>
        /// Uses the same LeadDetailforFollowUP type as LeadDetailforFollowUPObject, so one detail
        /// instance can populate either wrapper.
        /// </summary>
        public LeadDetailforFollowUP LeadDetails { get; set; }
    }
    public class BindModelNoSendData
    {
        public int ProductID { get; set; }
    }
    public class BindModelNoResult
    {
        public int Id { get; set; }
        public string ModelNumber { get; set; }
    }
    public class BindModelNoObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<BindModelNoResult> Result { get; set; }
    }
    public class LeadFollowUPSendData
    {
        public int LeadID { get; set; }
        /// <summary>
        /// Lead_status and LeadStatus are two separate properties that can hold different values;
        /// setting one leaves the other null.
        /// </summary>
        public string Lead_status { get; set; }
        public int ActivityId { get; set; }
        public DateTime Followupdate { get; set; }
        public string Remark { get; set; }
        public int userid { get; set; }
        public int usertype { get; set; }
        public int roleid { get; set; }
        public string LeadStatus { get; set; }
        /// <summary>
        /// Counts and money are carried as strings, so no numeric validation or formatting happens
        /// here. A value such as "12.50" stays text until a consumer parses it.
        /// </summary>
        public string No_of_Units { get; set; }
        public string Source_Model_No { get; set; }
        public string Change_Model_No { get; set; }
        public string Product_Category { get; set; }
        public string Actual_Model_No { get; set; }
        public string Amount { get; set; }
        public string Non_KM { get; set; }
        public string Non_KM_Detail { get; set; }
        public string Consumable { get; set; }
        public string Consumable_Detail { get; set; }
        public string Brand_Name { get; set; }
        public string Comment { get; set; }
    }
    public class LeadCloseDetails
    {
        public string ProductName { get; set; }
        public string VerticalName { get; set; }
        public string CompanyName { get; set; }
        public string Mobile { get; set; }
        public string EmailID { get; set; }
        public string Address { get; set; }
        public string Statename { get; set; }
        public string Lead_No { get; set; }
        public string CityName { get; set; }
        /// <summary>
        /// ModelNumber is object here, as in LeadDetailforFollowUP, but CustomerType is a string
        /// here. A CustomerType value therefore cannot move from that class to this one without
        /// handling its type.
        /// </summary>
        public object ModelNumber { get; set; }
        public string CustomerType { get; set; }
        public string CustomerName { get; set; }
        public string PhoneNo { get; set; }
        public string PIN { get; set; }
        public string CustomerRemark { get; set; }
        public int LWFProcess_ID { get; set; }
        public string Url { get; set; }
        public string Date { get; set; }
    }
    public class LeadCloseStatusHistory
    {
        public int LeadProcess_ID { get; set; }
        public int Lead_ID { get; set; }
        public string ASSBY_USER { get; set; }
        public string PRODUCTNAME { get; set; }
        public string ASSBY_ROLE { get; set; }
        public int ASSIGNTO { get; set; }
        public int ASSIGNTOUSERTYPE { get; set; }
        public string ASSTO_USER { get; set; }
        public string ASSTO_ROLE { get; set; }
        public int PRODUCT_ID { get; set; }
        public string CreatedDate { get; set; }
        public string LEAD_STATUS { get; set; }
    }
    public class LeadClosedHistory
    {
        public string Lead_status { get; set; }
        public string LeadFollowup { get; set; }
        public string Status { get; set; }
        public string No_of_Units { get; set; }
        public string Amount { get; set; }
        public string Comment { get; set; }
        public int LeadId { get; set; }
        public string Date { get; set; }
    }
    public class LeadCloseHistory
    {
        public string LeadStatus { get; set; }
        public string No_of_Units { get; set; }
        public string Amount { get; set; }
        public string Brand_Name { get; set; }
        public string Comment { get; set; }
        public string ClosingDate { get; set; }
    }
    public class LeadCloseObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public LeadCloseDetails LeadDetails { get; set; }
        public List<LeadCloseStatusHistory> LeadStatusHistory { get; set; }
        /// <summary>
        /// LeadCloseDate holds a single LeadCloseHistory, while the property named LeadCloseHistory
        /// is a list of the different LeadClosedHistory type. The names cross over, so check the
        /// declared type before using either.
        /// </summary>
        public LeadCloseHistory LeadCloseDate { get; set; }
        public List<LeadClosedHistory> LeadCloseHistory { get; set; }
    }
    public class LeadManagementSendParameterForAllocationExecution
    {
        /// <summary>
        /// LeadID is a string here, unlike the int LeadID in LeadFolloUpSendData and the other
        /// follow-up inputs, so ids must be converted to text before setting it.
        /// </summary>
        public string LeadID { get; set; }
    }
    public class LeadManagementLeadDetailsBindsForAllocationExecutionResult
    {
        public int LEAD_ID { get; set; }
        public string S_DATE { get; set; }
        public string E_DATE { get; set; }
        /// <summary>
        /// REMAIN_DATE is an int while S_DATE and E_DATE are strings. Nothing in this class
        /// computes it from them, so it holds whatever is assigned.
        /// </summary>
        public int REMAIN_DATE { get; set; }
        public string Lead_No { get; set; }
        public string ProductName { get; set; }
        public string EntryDate { get; set; }
        public string Statename { get; set; }
        public string Cityname { get; set; }
        public string CustomerRemarks { get; set; }
        public string CompanyCustomerName { get; set; }
    }
    public class LeadManagementLeadDetailsBindsForAllocationExecutionObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        /// <summary>
        /// Result is a single object rather than a list as in the other wrappers, so it is null
        /// rather than empty when nothing is set.
        /// </summary>
        public LeadManagementLeadDetailsBindsForAllocationExecutionResult Result { get; set; }
    }
    public class ExecutorRoleResult
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }
    public class ExecutorRoleObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<ExecutorRoleResult> Result { get; set; }
    }
    public class LeadExecutorNameSendParameter
    {
        /// <summary>
        /// All four filters are ints, so any left unset reads as 0.
        /// </summary>
        public int AssignForID { get; set; }
        public int EXECUTORTypeID { get; set; }
        public int PRODUCTID { get; set; }
        public int StateID { get; set; }
    }
    public class LeadExecutorNameResult
    {
        public int UserID { get; set; }
        public string POrganisationName { get; set; }
        public int ROLEID { get; set; }
        /// <summary>
        /// PRODUCTID is a string in results but an int in LeadExecutorNameSendParameter.
        /// </summary>
        public string PRODUCTID { get; set; }
    }
    public class LeadExecutorNameObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<LeadExecutorNameResult> Result { get; set; }
    }
    public class LeadAllocatorRegionResult
    {
        public int RegionID { get; set; }
        public string RegionName { get; set; }
    }
    public class LeadAllocatorRegionObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<LeadAllocatorRegionResult> Result { get; set; }
    }
    /// <summary>
    /// Has the same RoleID and RoleName shape as ExecutorRoleResult but is a separate type, so an
    /// ExecutorRoleResult list cannot hold it.
    /// </summary>
    public class LeadAllocatorRoleResult
    {
        public int RoleID { get; set; }
        public string RoleName { get; set; }
    }
}
