/*
 * Keeps the app's fixed display texts in one place: dialog buttons and messages, account kinds,
 * status names, screen titles and dashboard headings.
 */
namespace QuadaRo.viewModel
{
    public class Strings
    {
        /// <summary>
        /// These are public static fields, not const or readonly, so any code can assign a new
        /// text. Every later reader then gets the new text, because all callers share the one
        /// field.
        /// </summary>
        public static string Need_Call = "Need Call";
        public static string Need_Call_Permission = "Need Call Permission.";
        public static string OK = "OK";
        public static string Cancel = "CANCEL";
        public static string Can_not_continue_try_again = "Can not continue, try again.";
        public static string Denied = "Denied";
        /// <summary>
        /// success is lower case, and the default string equality is case-sensitive, so "Success"
        /// does not equal it.
        /// </summary>
        public static string success = "success";
        public static string Partner = "Partner";
        public static string Reseller = "Reseller";
        public static string EndCustomer = "End Customer";
        public static string All = "All";
        public static string Open = "Open";
        public static string Scheduled = "Scheduled";
        public static string Closed = "Closed";
        public static string Demo = "Demo";
        public static string Price_Negotiation = "Price Negotiation";
        public static string Expected_Closure_date = "Expected Closure Date";
        public static string Actual_Closure_date = "Actual Closure Date";
        public static string Account_list = "Account List";
        public static string Activity_list = "Activity List";
        public static string Activity_Ouctcome = "Activity Ouctcome";
        public static string Opportunity_Outcome = "Opportunity Outcome";
        public static string Opportunity_List = "Opportunity List";
        public static string Press_again_to_exit = "Press again to Exit.";
        public static string Daily_planned_Activity = "Daily Planned Activities";
        public static string Open_Opportunity = "Open Opportunities";
        public static string Weekly_Open_Closed_Activities = "Weekly Open Closed Activities";
        public static string Weekly_Closer = "Weekly Closure";
        public static string Monthly_Closer = "Monthly Closure";
        public static string Open_inprocess_lead = "Open / In Process Leads";
    }
}
