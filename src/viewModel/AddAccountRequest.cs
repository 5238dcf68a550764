/*
 * Carries the details entered for a new account as one object. User, segment, vertical, state,
 * city, partner and reseller are integer ids, and the organisation, contact, GST and role details
 * are strings.
 */
namespace QuadaRo.viewModel
{
   public class AddAccountRequest
    {
        public int UserID { get; set; }
        public int Segment_id { get; set; }
        public int Vertical_id { get; set; }
        public string AorganisationName { get; set; }
        public string AcontactName { get; set; }
        public string AemailId { get; set; }
        public string AcontactNo { get; set; }
        public string GST { get; set; }
        public int AStateid { get; set; }
        public int ACityid { get; set; }
        public int partnerId { get; set; }
        public int resellerId { get; set; }
        public string Designation { get; set; }
        public string Department { get; set; }
        public string Other { get; set; }
    }
}
