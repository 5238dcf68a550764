/*
 * Declares the response and detail shapes for activity and opportunity lookups. Every response
 * class here extends CommonResonse, so each inherits Status and Message. Most of them add one or
 * more ObservableCollection lists of item types such as ActivityType, Lead or Product.
 * OpportunityDetailsResponse instead carries a single OptDetails object, which nests its own
 * product list. None of the types holds logic; each is a set of get/set properties, so the
 * property names and types are the whole contract between the code that fills them and the code
 * that reads them.
 */
using System;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    /// <summary>
    /// Carries dashboard counters as a collection of PRIMECRM rows. Every PRIMECRM field is a
    /// string, so any arithmetic on the counters needs parsing first.
    /// </summary>
    public class PRIMEResponse : CommonResonse
    {
        public ObservableCollection<PRIMECRM> DashboardCount { get; set; }
    }
    
    public class ActivityTypeResponse : CommonResonse
    {
        public ObservableCollection<ActivityType> ActivityTypeDetails { get; set; }
    }

    public class TopActivityOpportunityResponse : CommonResonse
    {
        public ObservableCollection<TopActivityOp> ActivityOpportunityTop { get; set; }
    }

    /// <summary>
    /// The list keeps the property name ActivityTypeDetails although its items are SubActivity.
    /// PartenrResponse, ResellerResponse and AccountResponse reuse that same name with their own
    /// item types, so code reading any of them goes through ActivityTypeDetails.
    /// </summary>
    public class SubActivityResponse : CommonResonse
    {
        public ObservableCollection<SubActivity> ActivityTypeDetails { get; set; }
    }

    public class PartenrResponse : CommonResonse
    {
        public ObservableCollection<Partenr> ActivityTypeDetails { get; set; }
    }

    public class LeadResponse : CommonResonse
    {
        public ObservableCollection<Lead> LeadDetails { get; set; }
    }

    public class ResellerResponse : CommonResonse
    {
        public ObservableCollection<Reseller> ActivityTypeDetails { get; set; }
    }

    public class AccountResponse : CommonResonse
    {
        public ObservableCollection<AccountList> ActivityTypeDetails { get; set; }
    }

    public class CompetitorResponse : CommonResonse
    {
        public ObservableCollection<Competitor> CompetaitorsDetails { get; set; }
    }

    public class AttendeesResponse : CommonResonse
    {
        public ObservableCollection<Attendees> AdditionalAttendee { get; set; }
    }
    
    public class ActivityStatusResponse : CommonResonse
    {
        public ObservableCollection<OutcomeStatus> OutcomeDetails { get; set; }
    }

    public class AccountWiseActivityDetailsResponse : CommonResonse
    {
        public ObservableCollection<Activity> AccountDetails { get; set; }
    }

    /// <summary>
    /// Holds three lookup lists in one response: order types, categories and opportunity types.
    /// Each list stays null unless something assigns it, so a reader must check them one by one.
    /// </summary>
    public class OrderCategoryOptTypeResponse : CommonResonse
    {
        public ObservableCollection<OrderTypeDetail> OrderTypeDetails { get; set; }
        public ObservableCollection<CategoryDetail> CategoryDetails { get; set; }

        public ObservableCollection<OpportunityTypeDetail> OpportunityTypeDetails { get; set; }
    }

    public class ProductResponse : CommonResonse
    {
        public ObservableCollection<Product> Details { get; set; }
    }

    public class ModelResponse : CommonResonse
    {
        public ObservableCollection<Model> Details { get; set; }
    }

    public class StageResponse : CommonResonse
    {
        public ObservableCollection<Stage> Details { get; set; }
    }

    public class StatusResponse : CommonResonse
    {
        public ObservableCollection<Status> Details { get; set; }
    }

    /// <summary>
    /// Unlike the list-based responses, Details here is one OptDetails object rather than a
    /// collection.
    /// </summary>
    public class OpportunityDetailsResponse : CommonResonse
    {
        public OptDetails Details { get; set; }

    }

    /// <summary>
    /// Mixes int? members, which stay null when no value is set, with Object members, whose runtime
    /// type depends on whatever assigns them. Reading an Object member such as followUpDate or
    /// orderTypeId as a number or date therefore needs a type check or conversion first.
    /// </summary>
    public class OptDetails
    {
        public int? UserID { get; set; }
        public int? opportunityId { get; set; }
        public Object opportunityIdShow { get; set; }
        public Object activityId { get; set; }
        public Object activityNo { get; set; }
        public Object outcomeId { get; set; }
        public int? stageId { get; set; }
        public int? statusId { get; set; }
        public Object subActivityId { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public string subjectTitle { get; set; }
        public Object OpportunityStage { get; set; }
        public Object OpportunityStatus { get; set; }
        public Object orderTypeId { get; set; }
        public Object orderType { get; set; }
        public int? categoryId { get; set; }
        public Object OppoCategory { get; set; }
        /// <summary>
        /// This is a non-nullable DateTime, so it holds DateTime.MinValue when never set, whereas
        /// LastUpdated stays null.
        /// </summary>
        public DateTime expectedClosureDate { get; set; }
        public Object followUpDate { get; set; }
        public int? opportunityTypeId { get; set; }
        public Object opportunityType { get; set; }
        public Object opportunitySatge_Status { get; set; }
        public string remarks { get; set; }
        public Object category { get; set; }
        public string organisationName { get; set; }
        public string Contact { get; set; }
        public DateTime? LastUpdated { get; set; }
        public ObservableCollection<AddOppotunityProductsVM> AddOppotunityProductsVMList { get; set; }
        public Object OppotunityStagesList { get; set; }
        public Object OppotunityStatusList { get; set; }
        public Object OppotunityCategoryList { get; set; }
        public Object OppotunityTypeList { get; set; }
        public Object startDate { get; set; }
        public Object endDate { get; set; }
        public Object ActualCloseDate { get; set; }

    }

    /// <summary>
    /// Describes one product line of an opportunity. Each row carries its own Index and an
    /// IsDeleted flag, and its int ids and amounts are 0 unless set.
    /// </summary>
    public class AddOppotunityProductsVMList
    {
        public int Index { get; set; }
        public int productId { get; set; }
        public int ProductDetailsId { get; set; }
        public Object opportunityId { get; set; }
        public int ModelNumberId { get; set; }
        public Object productName { get; set; }
        public Object modelNumberName { get; set; }
        public int quantity { get; set; }
        public int expectedValue { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class Status
    {
        public int StatusId { get; set; }
        public string OpportunityStatus { get; set; }
    }

    /// <summary>
    /// StageId is int?, so a stage row can have no id, unlike Status.StatusId, which is a plain int
    /// and defaults to 0.
    /// </summary>
    public class Stage
    {
        public int? StageId { get; set; }
        public string OpportunityStageStatus { get; set; }
    }

    public class Model
    {
        public int Id { get; set; }
        public string Material_description { get; set; }
    }

    public class Product
    {
        public int ProductID { get; set; }
        public string ProductName { get; set; }
        public int PID { get; set; }
    }
}
