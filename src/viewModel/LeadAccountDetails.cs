/*
 * Holds a lead's contact and location data: text for contact details, integer ids for user,
 * segment, vertical, state and city.
 */
namespace QuadaRo.viewModel
{
    public class LeadAccountDetails
    {
        public int UserID { get; set; }
        public int Segment_id { get; set; }
        public int Vertical_id { get; set; }
        public string Mobile { get; set; }
        public string CompanyName { get; set; }
        public string CustomerName { get; set; }
        public string EmailID { get; set; }
        /// <summary>
        /// Vertical_ID and Vertical_id differ only in letter case, so they are two separate
        /// properties holding separate values.
        /// </summary>
        public int Vertical_ID { get; set; }
        public int StateID { get; set; }
        public int CityID { get; set; }
    }
}
