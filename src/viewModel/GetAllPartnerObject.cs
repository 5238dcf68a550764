/*
 * Wraps a list of AllPartner rows with Status, Message and AuthToken, and defines the partner
 * filter input. Neither class transforms or checks its values.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
   public class GetAllPartnerObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<AllPartner> Result { get; set; }
    }

    /// <summary>
    /// One partner or employee row of the Channel Speak share lists.
    /// </summary>
    public class AllPartner
    {
        public int PartnerID { get; set; }
        public string OrgName { get; set; }
        /// <summary>
        /// UserID is a string, unlike the int PartnerID beside it and the int UserID fields
        /// elsewhere, so comparing ids needs a parse.
        /// </summary>
        public string UserID { get; set; }
    }

    /// <summary>
    /// Partner filter sent to ChannelSpeak/CSPPartnerBind.
    /// </summary>
    public class PartnerSendData
    {
        /// <summary>
        /// Product is text here, whereas CSPuserprofilesend types it as int.
        /// </summary>
        public string Product { get; set; }
        public int PartnerCategoryType { get; set; }
        public string StateID { get; set; }
        public string CityID { get; set; }
        public string LocationType { get; set; }
        public string RegionID { get; set; }
        public string UserName { get; set; }
        public string UserType { get; set; }
        public string PartnerCategory { get; set; }
    }
}
