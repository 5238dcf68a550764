/*
 * CSPuserprofilesend combines the feed id fields with nine partner filter fields.
 * CSPUserprofileobject returns a photo string, profile details, a follow pair, feed counters and a
 * list of UserList rows. CSPFollowupprofileobject reuses CSPProfileDetail and CSPFollowingDetail,
 * so a change to either of those affects both envelopes. No class validates or derives any value,
 * and every nested object and list is null until assigned.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CSPuserprofilesend
    {
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
        public int PARTNERID { get; set; }
        public int Employee_ID { get; set; }
        public string COMMAND_TYPE { get; set; }
        /// <summary>
        /// From UserName down, the nine filter fields match PartnerSendData by name. Product is an
        /// int here but a string there, so passing it on needs a ToString.
        /// </summary>
        public string UserName { get; set; }
        public string PartnerCategory { get; set; }
        public string LocationType { get; set; }
        public string RegionID { get; set; }
        public string StateID { get; set; }
        public string CityID { get; set; }
        public int  PartnerCategoryType { get; set; }
        public int Product { get; set; }
        public string UserType { get; set; }
    }

    public class CSPFollowingDetail
    {
        public int Followed_To { get; set; }
        public int Followed_By { get; set; }
    }

    public class CSPFeedDetail
    {
        public int lnkQuestions { get; set; }
        public int lnkrejquestion { get; set; }
        public int lnkApp_pending { get; set; }
        public int lnkAnwsers { get; set; }
        /// <summary>
        /// lnkFollowers and lnkFollowing are typed object, while their paired list counts are int.
        /// Reading them as numbers needs a conversion that tolerates null.
        /// </summary>
        public object lnkFollowers { get; set; }
        public int FollowersList { get; set; }
        public object lnkFollowing { get; set; }
        public int FolloweringList { get; set; }
    }

    public class CSPUserprofileobject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string PhotoBind { get; set; }
        public CSPProfileDetail ProfileDetails { get; set; }
        public CSPFollowingDetail FollowingDetails { get; set; }
        public CSPFeedDetail FeedDetails { get; set; }
        public List<UserList> UserList { get; set; }
    }

    /// <summary>
    /// Profile details of a partner or employee.
    /// </summary>
    public class CSPProfileDetail
    {
        public string OrgName { get; set; }
        public string UserName { get; set; }
        public string Phone { get; set; }
        public string PartnerCategory { get; set; }
        public string Address { get; set; }
        public string UserDescription { get; set; }
    }

    /// <summary>
    /// One row of the profile's user directory; Type 1 partners, Type 2 employees.
    /// </summary>
    public class UserList
    {
        public int Type { get; set; }
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
        public int PartnerID { get; set; }
        public string OrgName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
    }
}
