/*
 * Describes the history of an activity as one tree: an envelope holds a parent activity, which
 * lists its attendees, outcomes, child activities and opportunities, and each child activity lists
 * its own outcomes. Child outcomes can in turn hold new partner, reseller and customer records and
 * opportunities, and each opportunity holds its products and history entries with their own
 * products. The child types have no child list, so the tree cannot express an activity nested
 * under a child. Dates appear as strings, DateTime? or DateTime depending on the type.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class ActivityHistoryDetailsViewModel {
        public string Status { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// A single activity, not a list, and it is null when the source gives none.
        /// </summary>
        public ActivityHistoryVM ActivityTypeDetails { get; set; }
    }
    
    /// <summary>
    /// Holds both a single OutcomeVM and a list getOutcomeVM; these are separate members and
    /// nothing here keeps them in step. IsParents is nullable, so it has three states.
    /// </summary>
    public class ActivityHistoryVM
    {
        public long? activityId { get; set; }
        public string activityNo { get; set; }
        public string activityType { get; set; }
        public string SubActivityType { get; set; }
        public string SubActivityName { get; set; }
        /// <summary>
        /// StartDate and EndDate are strings while createdDate is a DateTime?, so only createdDate
        /// can be compared as a date without parsing.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public DateTime? createdDate { get; set; }
        public string remarks { get; set; }
        public string status { get; set; }
        public string organisationName { get; set; }
        public string ContactName { get; set; }
        public GetOutcomeVM OutcomeVM { get; set; }
        public bool? IsParents { get; set; }
        public List<AttendeeDetailsHistory> AttendeeDetailsHistoryList { get; set; }
        public List<GetOutcomeVM> getOutcomeVM { get; set; }
        public List<ChildActivityHistoryVM> childActivityHistoryVM { get; set; }
        public List<GetOpportunityVM> getOpportunityVM { get; set; }
        public List<GetOpportunityProductsVM> getOpportunityProductsVM { get; set; }
    }
    public class AttendeeDetailsHistory
    {
        public string attendeeType { get; set; }
        public string attendeeName { get; set; }
        public string emailID { get; set; }
        public string phone { get; set; }

    }
    /// <summary>
    /// files is one string for all attachments, and createdDate is a string here, although the
    /// opportunity types use DateTime.
    /// </summary>
    public class GetOutcomeVM
    {
        public long? outcomeId { get; set; }
        public string status { get; set; }
        public string followUpDate { get; set; }
        public string ClosureDate { get; set; }
        public string remarks { get; set; }
        public string files { get; set; }
        public string competitorName { get; set; }
        public long? competitorId { get; set; }
        public string product { get; set; }
        public int? footfall { get; set; }
        public int? productId { get; set; }
        public string mono { get; set; }
        public string color { get; set; }
        public string createdDate { get; set; }
        
    }
    /// <summary>
    /// Repeats the parent's leading fields but has no attendees, opportunities or child list, so
    /// the nesting of activities stops here.
    /// </summary>
    public class ChildActivityHistoryVM
    {
        public long? activityId { get; set; }
        public string activityNo { get; set; }
        public string activityType { get; set; }
        public string SubActivityType { get; set; }
        public string SubActivityName { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public DateTime? createdDate { get; set; }
        public string remarks { get; set; }
        public string status { get; set; }
        public string organisationName { get; set; }
        public string ContactName { get; set; }
        public List<ChildGetOutcomeVM> ChildOutcomeVM { get; set; }
    }
    
    /// <summary>
    /// Carries the GetOutcomeVM fields except productId, and adds OpportunityId, three new-party
    /// records, a single opportunity, and lists of opportunities and products.
    /// </summary>
    public class ChildGetOutcomeVM
    {
        public long? outcomeId { get; set; }
        public long? OpportunityId { get; set; }
        public string status { get; set; }
        public string followUpDate { get; set; }
        public string ClosureDate { get; set; }
        public string remarks { get; set; }
        public string files { get; set; }
        public string competitorName { get; set; }
        public long? competitorId { get; set; }
        public string product { get; set; }
        public int? footfall { get; set; }
        public string mono { get; set; }
        public string color { get; set; }
        public string createdDate { get; set; }
        /// <summary>
        /// Each of the three records is a separate reference, and any of them can be null.
        /// </summary>
        public NewPartnerHistory newPartnerHistory { get; set; }
        public NewResellerHistory newResellerHistory { get; set; }
        public NewCustomerHistory newCustomerHistory { get; set; }
        public GetOpportunityVM getOpportunity { get; set; }
        public List<GetOpportunityVM> getOpportunityVM { get; set; }
        public List<GetOpportunityProductsVM>  getOpportunityProductsVM { get; set; }
    }
    /// <summary>
    /// createdDate is a non-nullable DateTime, so a missing value reads as DateTime.MinValue, while
    /// expectedClosureDate and updatedDate stay null.
    /// </summary>
    public class GetOpportunityVM
    {
        public long? opportunityId { get; set; }
        public string opportunityNo { get; set; }
        public long? activityId { get; set; }
        public long? outcomeId { get; set; }
        public string OpportunityStage { get; set; }
        public string OpportunityStatus { get; set; }
        public string orderType { get; set; }
        public string OppoCategory { get; set; }
        public string subject { get; set; }
        public string OpportunityType { get; set; }
        public string remarks { get; set; }
        public DateTime? expectedClosureDate { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? updatedDate { get; set; }
        /// <summary>
        /// GetOpportunityHistoryVM has no history list of its own, so history entries nest only one
        /// level deep.
        /// </summary>
        public List<GetOpportunityHistoryVM> GetOpportunityHistoryVM { get; set; }
        public List<GetOpportunityProductsVM> getOpportunityProductsVM { get; set; }
    }
    /// <summary>
    /// productId and ModelNumberId are strings here but nullable ints in AddOppotunityProductsVM,
    /// so moving values between the two needs a parse.
    /// </summary>
    public class GetOpportunityProductsVM
    {
        public string productId { get; set; }
        public string ModelNumberId { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public DateTime createdDate { get; set; }
    }

    public class NewPartnerHistory
    {
        /// <summary>
        /// tempPID is a plain int here, so a missing value reads 0, whereas ActivityOutcomeRequest
        /// holds it as int? and can keep null.
        /// </summary>
        public int tempPID { get; set; }
        public string PartnerName { get; set; }
        public string PEmail { get; set; }
        public string PPhone { get; set; }
        public string PCity { get; set; }
        public int? PType { get; set; }

        public string ProductType { get; set; }

        public string Message { get; set; }

    }
    public class NewResellerHistory
    {
        public int id { get; set; }
        public string partnerName { get; set; }
        public string name { get; set; }
        public string emalid { get; set; }
        public string mobileno { get; set; }
        public string panno { get; set; }
        public string tinno { get; set; }
        public string address { get; set; }
        public string state { get; set; }
        public string city { get; set; }
        public string remarks { get; set; }
        public string GST { get; set; }
        public long? IDC_ActivityId { get; set; }
    }

    /// <summary>
    /// Vertical_id and Segment_id are strings here, while ActivityOutcomeRequest holds VerticaltId
    /// and SegmentId as nullable ints.
    /// </summary>
    public class NewCustomerHistory
    {
        public int id { get; set; }
        public string Vertical_id { get; set; }
        public string Segment_id { get; set; }
        public string Org_Name { get; set; }
        public string Contact_Person { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string GST { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public bool? Is_Active { get; set; }
        public bool? Is_Deleted { get; set; }
        public int Created_By { get; set; }
        public DateTime? Created_Date { get; set; }
        public int? Modify_By { get; set; }
        public DateTime? Modify_Date { get; set; }
        public int? UserTypeID { get; set; }
    }
    /// <summary>
    /// Mirrors GetOpportunityVM with its fields in another order, but it has no nested history, and
    /// its product list uses GetOpportunityProductsHistoryVM.
    /// </summary>
    public class GetOpportunityHistoryVM
    {
        public long? opportunityId { get; set; }
        public long? activityId { get; set; }
        public long? outcomeId { get; set; }
        public string OpportunityStage { get; set; }
        public string OpportunityStatus { get; set; }
        public string orderType { get; set; }
        public string opportunityNo { get; set; }
        public string OppoCategory { get; set; }
        public string subject { get; set; }
        public string OpportunityType { get; set; }
        public string remarks { get; set; }
        public DateTime? expectedClosureDate { get; set; }
        public DateTime createdDate { get; set; }
        public DateTime? updatedDate { get; set; }
        public List<GetOpportunityProductsHistoryVM> getOpportunityProductHistoryVM { get; set; }
    }
    /// <summary>
    /// Has the same five fields and types as GetOpportunityProductsVM, so createdDate again reads
    /// DateTime.MinValue when absent.
    /// </summary>
    public class GetOpportunityProductsHistoryVM
    {
        public string productId { get; set; }
        public string ModelNumberId { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public DateTime createdDate { get; set; }
    }

}
