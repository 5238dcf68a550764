/*
 * Holds one row of an activity list, and every member is typed as string, including ids, dates and
 * visibility flags. Any numeric or date use therefore needs the reader to parse the text first.
 */
namespace QuadaRo.viewModel
{
    public class ManageActivityListResult
    {
        public string PRName { get; set; }
        public string PRAddress { get; set; }
        public string ActivityStatus { get; set; }
        /// <summary>
        /// addContactsVM and the two AdditionalAttendees members are single strings, not
        /// collections, so any list they carry stays in text form.
        /// </summary>
        public string addContactsVM { get; set; }
        public string ParentActivityID { get; set; }
        public string endDate { get; set; }
        public string PREmailID { get; set; }
        public string leadId { get; set; }
        public string activityTypeId { get; set; }
        public string eventId { get; set; }
        public string CreatedBy { get; set; }
        public string AdditionalAttendeesVMList { get; set; }
        public string contactId { get; set; }
        public string activityNo { get; set; }
        public string AccountType { get; set; }
        public string followUpDate { get; set; }
        public string resellerId { get; set; }
        public string PRorganisationName { get; set; }
        public string AdditionalAttendeesVMNewList { get; set; }
        public string activityID { get; set; }
        public string accountId { get; set; }
        public string PRContactNo { get; set; }
        public string competitorId { get; set; }
        public string partnerId { get; set; }
        public string activityType { get; set; }
        public string category { get; set; }
        public string SubActivityName { get; set; }
        public string subActivityTypeId { get; set; }
        public string startDate { get; set; }
        public string remarks { get; set; }
        public string subActivityType { get; set; }
        public string status { get; set; }
        /// <summary>
        /// IsOpenVisible and IsCloseVisible are strings rather than bool, as are the pairs of the
        /// same name on ManageActivityandResult and ManageOpportunityResult.
        /// </summary>
        public string IsOpenVisible { get; set; }
        public string IsCloseVisible { get; set; }

    }
}
