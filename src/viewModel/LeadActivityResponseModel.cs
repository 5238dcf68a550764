/*
 * Declares the item types used in lead, account and activity lists. These are Activity rows, small
 * id and name pairs for competitors, accounts, resellers and partners, Attendees with a per-row
 * check flag, and TopActivityOp rows. LeadAccountResponse extends CommonResonse and wraps one
 * LeadAccountDetails. TransferAccount groups a user id, an account id, a partner id and a reseller
 * id in one object. All members are auto-properties with no logic.
 */
using System;

namespace QuadaRo.viewModel
{
    /// <summary>
    /// startDate and EndDate are strings, so any sorting or comparison by date must parse them
    /// first.
    /// </summary>
    public class Activity
    {
        public string Activity_No { get; set; }
        public int Activity_ID { get; set; }
        public string ActivityName { get; set; } 
        public string SubActivityName { get; set; }
        public string startDate { get; set; }
        public string EndDate { get; set; }
        public string OrgainisationName { get; set; }
        public string ContactPersonName { get; set; } 
        public string CategotyFor { get; set; }
    }

    public class LeadAccountResponse : CommonResonse
    {
        public LeadAccountDetails Details { get; set; }
    }

    public class OutcomeStatus
    {
        public int StatusId { get; set; } 
        public string Status { get; set; } 
    }

    /// <summary>
    /// Is_Checked is per-row selection state. AttendeeTypeID and AttendeeType hold the id and the
    /// label of the attendee's type side by side.
    /// </summary>
    public class Attendees
    {
        public int AttendeeTypeID { get; set; }
        public bool Is_Checked { get; set; }
        public int AttendeeID { get; set; }
        public string AttendeeType { get; set; }
        public string AttendeeName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
    }

    public class Competitor
    {
        public int CompetitorId { get; set; }
        public string Name { get; set; }
    }

    public class AccountList
    {
        public int CustomerID { get; set; }
        public string Customer_Name { get; set; }
    }

    public class Reseller
    {
        public int id { get; set; }
        public string name { get; set; }
    }

    /// <summary>
    /// Lead_ID and LeadID are separate int members that both default to 0, so reading one says
    /// nothing about the other.
    /// </summary>
    public class Lead
    {
        public int Lead_ID { get; set; }
        public string Lead_No { get; set; }
        public int LeadID { get; set; }
    }

    public class Partenr
    {
        public int PartnerID { get; set; }
        public string PartnerName { get; set; }
    }

    public class TransferAccount
    {
        public int UserID { get; set; }
        public int AccountID { get; set; }
        public int partnerId { get; set; }
        public int resellerId { get; set; }
    }

    public class SubActivity
    {
        public int A_ID { get; set; }
        public string SubActivityName { get; set; }
    }

    /// <summary>
    /// id is a string while Status is an int. isVisible is a plain bool that a view can bind to
    /// show or hide the row.
    /// </summary>
    public class TopActivityOp
    {
        public string id { get; set; }
        public string Organisaton { get; set; }
        public string ContactPerson { get; set; }
        public string CreatedBy { get; set; }
        public int Status { get; set; }
        public string Type { get; set; }
        public string Date { get; set; }
        public bool isVisible { get; set; }
        public string ActivityName { get; set; }
    }
}
