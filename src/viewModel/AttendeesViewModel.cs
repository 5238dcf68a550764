/*
 * Shapes an activity request: ids and date strings for the activity, text fields for one party, an
 * embedded list of attendees that each carry a check flag, and an embedded new-contact record. The
 * types hold data only.
 */
using Newtonsoft.Json;
using System.Collections.ObjectModel;

namespace QuadaRo.viewModel
{
    class AddActivity
    {
    }
    public partial class AdditionalAttendeesVMNewList
    {
        /// <summary>
        /// Is_Checked is a plain bool, so every new row starts unchecked, and attendeeID and
        /// attendeeTypeId read 0 until set.
        /// </summary>
        public int index { get; set; }
        public int attendeeID { get; set; }
        public bool Is_Checked { get; set; }
        public string attendeeType { get; set; }
        public int attendeeTypeId { get; set; }
        public string attendeeName { get; set; }
        public string phone { get; set; }
        public string emailID { get; set; }

    }
    /// <summary>
    /// ContactId, AccountId, userID and createdBy are plain ints, so an unset one is 0 rather than
    /// null; ContectType is free text.
    /// </summary>
    public class AddContactsVM
    {
        public int userID { get; set; }
        public int ContactId { get; set; }
        public int AccountId { get; set; }
        public string organisationName { get; set; }
        public string contactName { get; set; }
        public string designation { get; set; }
        public string department { get; set; }
        public string emailId { get; set; }
        public string contactNo { get; set; }
        public int createdBy { get; set; }

        public string ContectType { get; set; }
    }

    /// <summary>
    /// Every id is nullable, so any of them can be left null; status is an int? while
    /// ActivityStatus is a separate string, and nothing here ties the two together.
    /// </summary>
    public class AddActivityRequest
    {
        public string activityType { get; set; }
        public int? activityID { get; set; }
        public string activityNo { get; set; }
        public int? ParentActivityID { get; set; }
        public int? subActivityTypeId { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string followUpDate { get; set; }
        public string remarks { get; set; }
        public int? partnerId { get; set; }
        public int? resellerId { get; set; }
        public int? accountId { get; set; }
        public int? AccountType { get; set; }
        public int? contactId { get; set; }
        public int? leadId { get; set; }
        public int? status { get; set; }
        public string category { get; set; }
        public string PRorganisationName { get; set; }
        public string PRName { get; set; }
        public string PREmailID { get; set; }
        public string PRContactNo { get; set; }
        public string PRAddress { get; set; }
        public string SubActivityName { get; set; }
        public int? competitorId { get; set; }
        public int? activityTypeId { get; set; }
        public string subActivityType { get; set; }
        public int? eventId { get; set; }
        public string ActivityStatus { get; set; }
        public int? CreatedBy { get; set; }

        /// <summary>
        /// Both nested members can be null when no attendees or new contact are supplied.
        /// </summary>
        public ObservableCollection<AdditionalAttendeesVMNewList> AdditionalAttendeesVMNewList { get; set; }
        public AddContactsVM addContactsVM { get; set; }
    }

   



}
