/*
 * Declares the base CommonResonse type with Status and Message. It also declares most of the
 * request and response shapes for managing activities, opportunities, accounts, contacts, graphs
 * and projections. Request types such as ManageActivityRequest and ManageContactRequest carry
 * filters and form values. Response types extend CommonResonse and add ObservableCollection lists,
 * so a bound view sees items added later. Result rows such as ManageOpportunityListResult keep
 * almost every value as a string, whereas OptDetails types the same concepts as ints and objects.
 * AppVersionResonse and EmployeeResponse repeat Status and Message instead of inheriting them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    /// <summary>
    /// Has nothing but an empty constructor.
    /// </summary>
    class ManageActivityandOptViewModel
    {
        public ManageActivityandOptViewModel()
        {
        }
    }

    #region APP Version Check
    /// <summary>
    /// Shared base of every response type that extends it. It carries only Status and Message, so
    /// each subclass adds its own payload under its own name, such as Details, ActivityDetails or
    /// AccountDetails. Adding or renaming a member here changes every derived response at once.
    /// </summary>
    public class CommonResonse
    {
        public string Status { get; set; }
        public string Message { get; set; }
    }

    /// <summary>
    /// Declares Status and Message itself instead of extending CommonResonse, so it cannot be
    /// passed where a CommonResonse is expected. Its Result is a single string.
    /// </summary>
    public class AppVersionResonse
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string Result { get; set; }
    }

    /// <summary>
    /// IsDeviceActive is an int flag rather than a bool, and UserID is 0 unless set.
    /// </summary>
    public class PushRegistrationRequest
    {
        public int UserID { get; set; }
        public string DeviceId { get; set; }
        public string PushRegistrationID { get; set; }
        public int IsDeviceActive { get; set; }
        public string PlatformName { get; set; }
    }
    #endregion

    #region Manage Activity Data Declaration

    /// <summary>
    /// StartDate and EndDate are non-nullable, so they hold DateTime.MinValue unless set.
    /// expectedClosureDate and RoleID are strings, so callers must format those values themselves.
    /// </summary>
    public class ManageActivityRequest
    {
        public int UserID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int opportunityStages { get; set; }
        public string Title { get; set; }
        public int ActivityID { get; set; }
        public string SearchBy { get; set; }
        public string RoleID { get; set; }
        public bool isTodayNotification { get; set; }
        public string expectedClosureDate { get; set; }
    }

    /// <summary>
    /// Groups ids from different areas in one flat object: user, user type, account, sub-activity
    /// type and opportunity, plus a competitor name. Every int member is 0 unless set, so an unset
    /// id and an id of 0 look the same.
    /// </summary>
    public class UserIdResult
    {
        public int userId { get; set; }
        public string UserName { get; set; }
        public int userTypeId { get; set; }

        public int accountId { get; set; }
        public int subActivityTypeID { get; set; }
        public string CompetitorName { get; set; }
        public int opportunityId { get; set; }
    }

    public class EmployeeResult
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
    }

    #endregion

    #region Manage Activity Response

    /// <summary>
    /// Has the same two lists as ManageActivityFilterResponse. They are distinct types, so a value
    /// of one cannot be assigned to a variable of the other.
    /// </summary>
    public class ManageActivityResponse : CommonResonse
    {
        public ObservableCollection<ManageActivityandResult> ActivityDetails { get; set; }
        public ObservableCollection<ManageOpportunityResult> OpportunityDetails { get; set; }
    }

    public class ManageActivityFilterResponse : CommonResonse
    {
        public ObservableCollection<ManageActivityandResult> ActivityDetails { get; set; }
        public ObservableCollection<ManageOpportunityResult> OpportunityDetails { get; set; }
    }

    /// <summary>
    /// All four lists share the ManageActivityTypeResult row type, so code that reads one of these
    /// breakdowns can read any of the others the same way.
    /// </summary>
    public class ManageGraphResponse : CommonResonse
    {
        public ObservableCollection<ManageActivityTypeResult> ActivityDetails { get; set; }
        public ObservableCollection<ManageActivityTypeResult> SubActivityDetails { get; set; }
        public ObservableCollection<ManageActivityTypeResult> SubOutcomeDetails { get; set; }
        public ObservableCollection<ManageActivityTypeResult> AccountDetails { get; set; }
    }

    /// <summary>
    /// The category, status and stage-status lists reuse ManageActivityTypeResult, while the
    /// projections use their own ManageOptProjectionResult rows.
    /// </summary>
    public class ManageOpportunityGraphResponse : CommonResonse
    {
        public ObservableCollection<ManageActivityTypeResult> OpportunityCategoryDetails { get; set; }
        public ObservableCollection<ManageActivityTypeResult> OpportunityStatusDetails { get; set; }
        public ObservableCollection<ManageActivityTypeResult> OpportunityStageStatusDetails { get; set; }

        public ObservableCollection<ManageOptProjectionResult> OpportunityProjectionDetails { get; set; }
    }

    /// <summary>
    /// This response, ManageOpportunityListResponse and ManageAccountListResponse all name their
    /// list AccountDetails, whatever their row type, so the property name alone does not tell which
    /// rows it holds.
    /// </summary>
    public class ManageActivityListResponse : CommonResonse
    {
        public ObservableCollection<ManageActivityListResult> AccountDetails { get; set; }
    }

    public class ManageOpportunityListResponse : CommonResonse
    {
        public ObservableCollection<ManageOpportunityListResult> AccountDetails { get; set; }
    }

    public class ManageAccountListResponse : CommonResonse
    {
        public ObservableCollection<ManageAccountListResult> AccountDetails { get; set; }
    }

    /// <summary>
    /// The contact list is exposed under the name ActivityTypeDetails.
    /// </summary>
    public class ManageContactListResponse : CommonResonse
    {
        public ObservableCollection<ManageContactListResult> ActivityTypeDetails { get; set; }
    }

    public class SecondaryContactListResponse : CommonResonse
    {
        public ObservableCollection<SecondaryContact> ContactDetails { get; set; }
    }

    /// <summary>
    /// TotalAccOpp reuses the ManageActivityTypeResult rows of the graph responses, while ExpProj
    /// and TotalAccOppMonth each have their own row type.
    /// </summary>
    public class ManageProjectionResponse : CommonResonse
    {
        public ObservableCollection<ManageExpProjResult> ExpProj { get; set; }
        public ObservableCollection<ManageActivityTypeResult> TotalAccOpp { get; set; }
        public ObservableCollection<ManageTotalAccOppMonthResult> TotalAccOppMonth { get; set; }
    }

    #endregion

    #region Add Activity Response

    /// <summary>
    /// Returns segments and verticals together as two independent lists, so a caller that needs
    /// only one still receives both.
    /// </summary>
    public class SegmentVerticalResponse: CommonResonse
    {
        public ObservableCollection<SegmentResult> SegmentDetails { get; set; }
        public ObservableCollection<VerticalResult> VerticalDetails { get; set; }
    }

    public class StateResponse : CommonResonse
    {
        public ObservableCollection<State> StateDetails { get; set; }
    }

    public class CityResponse : CommonResonse
    {
        public ObservableCollection<City> CityDetails { get; set; }
    }

    public class ContactData
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }

    #endregion

    #region Add Contact Request

    /// <summary>
    /// AccountId, ContactId and createdBy are ints that stay 0 unless set. Every contact detail is
    /// a string.
    /// </summary>
    public class ManageContactRequest
    {
        public int userID { get; set; }
        public int AccountId { get; set; }
        public int ContactId { get; set; }
        public string organisationName { get; set; }
        public string emailId { get; set; }
        public string contactNo { get; set; }
        public string ContectType { get; set; }
        public string designation { get; set; }
        public string department { get; set; }
        public int createdBy { get; set; }
        public string contactName { get; set; }
    }

     /// <summary>
     /// Status is typed object, so its runtime type depends on whatever fills it. Contact_ID is an
     /// int here, whereas ManageContactListResult keeps its Contact_ID as a string.
     /// </summary>
     public class SecondaryContact
    {
        public string COrgainisation { get; set; }
        public string CPerson { get; set; }
        public string CEmailID { get; set; }
        public string CMobileNo { get; set; }
        public string ContactType { get; set; }
        public string CDesignation { get; set; }
        public string CDepartment { get; set; }
        public object Status { get; set; }
        public int Contact_ID { get; set; }
    }

    #endregion

    #region Manage Dashboard

    /// <summary>
    /// STATUS and IsVisable are strings, so a view that shows or hides a row from them must compare
    /// text rather than test a bool.
    /// </summary>
    public class ManageContactListResult
    {
        public int AccountID { get; set; }
        public string Contact_ID { get; set; }
        public string Org_Name { get; set; }
        public string Name { get; set; }
        public string EmailID { get; set; }
        public string ContactNo { get; set; }
        public string ContactType { get; set; }
        public string designation { get; set; }
        public string Department { get; set; }
        public string STATUS { get; set; }
        public string IsVisable { get; set; }
    }

    /// <summary>
    /// AccountID is the only non-string member. partnerId and resellerId are strings here, while
    /// TransferAccount holds them as ints, so moving values between the two needs parsing.
    /// </summary>
    public class ManageAccountListResult
    {
        public string orderAccountIDType { get; set; }
        public string SegmentName { get; set; }
        public string VerticalName { get; set; }
        public string AorganisationName { get; set; }
        public string AcontactName { get; set; }
        public string AemailId { get; set; }
        public string AcontactNo { get; set; }
        public string StateName { get; set; }
        public string CityName { get; set; }
        public string GST { get; set; }
        public string partnerId { get; set; }
        public string resellerId { get; set; }
        public int AccountID { get; set; }
        public string TransferredTo { get; set; }
        public string TransferedDate { get; set; }
        public string ownerCategory { get; set; }
        public string status { get; set; }
        public string IsVisable { get; set; }
        public string IsTransferred { get; set; }
    }

    /// <summary>
    /// Reuses most member names of OptDetails, but every member here is a string, including the
    /// ids, the dates, the amounts and the product, stage, status, category and type lists.
    /// </summary>
    public class ManageOpportunityListResult
    {
        public string orderType { get; set; }
        public string opportunityTypeId { get; set; }
        public string endDate { get; set; }
        public string orderTypeId { get; set; }
        public string activityId { get; set; }
        public string opportunityId { get; set; }
        public string OppoCategory { get; set; }
        public string opportunityIdShow { get; set; }
        public string LastUpdated { get; set; }
        public string OppotunityStagesList { get; set; }
        public string stageId { get; set; }
        public string OppotunityStatusList { get; set; }
        public string AddOppotunityProductsVMList { get; set; }
        public string quantity { get; set; }
        public string subjectTitle { get; set; }
        public string outcomeId { get; set; }
        public string activityNo { get; set; }
        public string subActivityId { get; set; }
        public string OppotunityTypeList { get; set; }
        public string ActualCloseDate { get; set; }
        public string Contact { get; set; }
        public string followUpDate { get; set; }
        public string opportunityType { get; set; }
        public string organisationName { get; set; }
        public string expectedClosureDate { get; set; }
        public string statusId { get; set; }
        public string OpportunityStage { get; set; }
        public string OpportunityStatus { get; set; }
        public string expectedValue { get; set; }
        public string opportunitySatge_Status { get; set; }
        public string category { get; set; }
        public string categoryId { get; set; }
        public string remarks { get; set; }
        public string OppotunityCategoryList { get; set; }
        public string startDate { get; set; }

        /// <summary>
        /// Both visibility flags are strings, so they must be compared as text rather than bound as
        /// bools.
        /// </summary>
        public string IsOpenVisible { get; set; }
        public string IsCloseVisible { get; set; }
    }

    #endregion

    #region TransferAccount

    /// <summary>
    /// Repeats Status and Message instead of extending CommonResonse. Its list is a List of
    /// EmployeeResult, not an ObservableCollection, so changes to it raise no collection
    /// notifications.
    /// </summary>
    public class EmployeeResponse
{
    public string Status { get; set; }
    public string Message { get; set; }
    public List<EmployeeResult> Result { get; set; }
}

    #endregion
}
