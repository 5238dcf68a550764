/*
 * Holds relative endpoint paths as public static strings, grouped under comment headings, with no
 * methods or other state. When one of these paths is used with a client from
 * GlobalVariables.Client(), it resolves against that client's base address. For example,
 * "PrimeCRM/StateBind" is appended after the base address's "API/" segment.
 */
namespace QuadaRo.viewModel
{
    /// <summary>
    /// The fields are static but neither readonly nor const, so any code can reassign one at run
    /// time, and every later reader then sees the new path.
    /// </summary>
    class GlobalAPIURL
    {

        /// <summary>
        /// Paths have no leading slash. With one, URI resolution against the base address would
        /// drop its "API/" segment and target the host root instead.
        /// </summary>
        public static string MANAGE_ACTIVITY = "PrimeCRM/ManageActivityOpportunityDashboard";
        public static string MANAGE_EMPLOYEE = "PrimeCRM/HierarchyWiseEmployeeDetails";
        public static string MANAGE_ACTIVITY_CHART_TYPE = "PrimeCRM/ActivityTypeChart";
        public static string MANAGE_OPPORTUNITY_CHART_TYPE = "PrimeCRM/OpportunityTypeChart";
        public static string MANAGE_ACTIVITY_LIST = "PrimeCRM/ManageActivityDetails";
        public static string MANAGE_OPPORTUNITY_LIST = "PrimeCRM/ManageOpportunityDetails";
        public static string MANAGE_ACCOUNT_LIST = "PrimeCRM/ManageAccountList";
        public static string MANAGE_CONTACT_LIST = "PrimeCRM/ContactBind";
        /// <summary>
        /// Create paths are plain strings just like the read paths, and nothing here marks GET or
        /// POST, so the HTTP method is chosen wherever a path is used.
        /// </summary>
        public static string ADD_CONTACT = "PrimeCRM/ADDContact";

        // FOR CLIENT Dashboard
        public static string MANAGE_PROJECTION = "PrimeCRM/ExpectedProjectionChart";
        public static string SEGMENT_VERTICAL = "PrimeCRM/SegementVerticalBind";
        public static string STATE = "PrimeCRM/StateBind";
        public static string CITY = "PrimeCRM/CityBind";
        public static string PRIME_VALUE = "PrimeCRM/DashboardCountDetails";

        // FOR ADD ACTIVITY
        public static string ACTIVITY_TYPE = "PrimeCRM/ActivityType";
        public static string TOP_A_O = "PrimeCRM/TopManageActivityOpportunityDashboard";
        public static string SUB_ACTIVITY = "PrimeCRM/SubActivityType";
        public static string PARTNER = "PrimeCRM/PartnerBind";
        public static string LEAD = "PrimeCRM/LeadDetailsBind";
        public static string ADD_ACTIVITY = "PrimeCRM/ActitivtyCreate";
        public static string ADD_ACCOUNT = "PrimeCRM/AccountCreate";
        public static string RESELLER = "PrimeCRM/ResellerBind";
        public static string ACCOUNTLIST = "PrimeCRM/AccountBind";
        public static string CONTACTLIST = "PrimeCRM/ContactDetailsBind";
        public static string COMPETITORLIST = "PrimeCRM/FillCompetitorList";
        public static string EVENTSLIST = "PrimeCRM/FillEventsList";
        public static string ADD_COMPETITOR = "PrimeCRM/CompetitorCreate";
        public static string ADD_ATTENDEES = "PrimeCRM/AdditionalAttendeeBind";
        public static string ACTIVITY_STATUS = "PrimeCRM/OutcomeStatusBind";
        public static string ACTIVITY_OUTCOME = "PrimeCRM/ActivityOutcome";
        public static string LEADWISE_ACCOUNT_DETAILS = "PrimeCRM/LeadDetailsForAccount";
        public static string ACCOUNT_TRANSFER = "PrimeCRM/AccountTransfer";
        public static string ACCOUNT_WISE_CONTACT= "PrimeCRM/AccountwiseContactBind";
        public static string ACTIVITY_DETAILS = "PrimeCRM/AacountWiseActivityBind";
        public static string ACTIVITY_CAT_TYPE_ORDER = "PrimeCRM/OutcomeOrderTypeCategoryOpportunutyTypeBind";
        public static string PRODUCT = "PrimeCRM/ProductBind";
        public static string MODEL = "PrimeCRM/ModelBind";
        public static string ACTIVITY_HISTORY = "PrimeCRM/ActivityHistoryDetails";
        public static string UPLOAD_FILES= "PrimeCRM/ActivityOucomeUploadFiles";

        // FOR OPPORTUNITY 
           public static string OPPORTUNITY_STAGE = "PrimeCRM/OpportunityStageBind";
           public static string OPPORTUNITY_STATUS = "PrimeCRM/OpportunityStatusBind";
           public static string OPPORTUNITY_DETAILS = "PrimeCRM/GetOpportunityDetails";
           public static string OPPORTUNITY_UPDATE = "PrimeCRM/UpdateOpportunity";


        public static string PRODUCT_ROLE_WISE = "PrimeCRM/BindWorkFlowProducts";


        /// <summary>
        /// These use the PrimeNotifications prefix instead of PrimeCRM, so they resolve to a
        /// different route group under the same base address.
        /// </summary>
        public static string PUSH_REGISTRATION = "PrimeNotifications/SaveEmployeePushRegistrationDetails";

        public static string BUSINESS_REPORTS = "PrimeNotifications/SaveEmployeePushRegistrationDetails";
        public static string APP_VERSION = "PrimeNotifications/CurreentAppVersion";
    }
}
