/*
 * Holds the body that Submit serialises for the add-activity post. The nullable IDs stay null when
 * their picker has no selection, and the PR and sub-activity strings hold the page's free-text
 * entries. The two dates are strings made of the date followed by an hh:mm time. Attendees are
 * attached only when Submit's visibility and count checks pass.
 */
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    public class AddActivityRequest
    {
        public int? activityTypeId { get; set; }
        public int? subActivityTypeId { get; set; }
        public int? partnerId { get; set; }
        public int? leadId { get; set; }
        public int? resellerId { get; set; }
        public int? competitorId { get; set; }
        public int? accountId { get; set; }
        public int? contactId { get; set; }
        public int? AccountType { get; set; }
        public int? eventId { get; set; }
        public string SubActivityName { get; set; }
        public string PRorganisationName { get; set; }
        public string PRName { get; set; }
        public string PREmailID { get; set; }
        public string PRAddress { get; set; }

        public ObservableCollection<AdditionalAttendeesVMNewList> AdditionalAttendeesVMNewList { get; set; }

        public string startDate{ get; set; }
        public string endDate { get; set; }
        public int? status { get; set; }
        public string remarks { get; set; }
        public int? CreatedBy { get; set; }
    }
}
