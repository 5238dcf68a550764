/*
 * Defines two classes with the same 22 properties, identical in name, type and order. They cover
 * organisation, lead source, activity, dates, address, contact, budget, request type and reason,
 * approval document, material and attendee fields. The classes share no base type or interface, so
 * one cannot be assigned to the other, and copying means setting each property. A property added
 * to one has to be added to the other by hand to keep them aligned.
 */
namespace QuadaRo.viewModel
{
  public class PREVIEWREQUEST
    {
        public string POrganisationName { get; set; }
        public string LeadSource { get; set; }
        public string Activity_Process { get; set; }
        /// <summary>
        /// Start_Date, CreationDate and the other date fields are strings, so this class neither
        /// parses nor orders them.
        /// </summary>
        public string Start_Date { get; set; }
        public string ACTIVITY_PERIOD { get; set; }
        public string CreationDate { get; set; }
        public string ActivityNo { get; set; }
        public int PartnerID { get; set; }
        /// <summary>
        /// req_type is an int while Req_Types is a string. They are set separately, and nothing
        /// here derives one from the other.
        /// </summary>
        public int req_type { get; set; }
        public string Activity_address { get; set; }
        public string Statename { get; set; }
        public string CityName { get; set; }
        public string UserName { get; set; }
        public string EmailID { get; set; }
        public string BGT { get; set; }
        public string Req_Types { get; set; }
        public string Request_Reason { get; set; }
        public string ApprovalDoc { get; set; }
        public int Material_Req { get; set; }
        public string Phone { get; set; }
        public int No_Attende { get; set; }
        public string Material_Dispatch_Address { get; set; }
    }

    public class PREVIEWActivity
    {
        public string POrganisationName { get; set; }
        public string LeadSource { get; set; }
        public string Activity_Process { get; set; }
        public string Start_Date { get; set; }
        public string ACTIVITY_PERIOD { get; set; }
        public string CreationDate { get; set; }
        public string ActivityNo { get; set; }
        public int PartnerID { get; set; }
        public int req_type { get; set; }
        public string Activity_address { get; set; }
        public string Statename { get; set; }
        public string CityName { get; set; }
        public string UserName { get; set; }
        public string EmailID { get; set; }
        public string BGT { get; set; }
        public string Req_Types { get; set; }
        public string Request_Reason { get; set; }
        public string ApprovalDoc { get; set; }
        public int Material_Req { get; set; }
        public string Phone { get; set; }
        public int No_Attende { get; set; }
        public string Material_Dispatch_Address { get; set; }
    }
}
