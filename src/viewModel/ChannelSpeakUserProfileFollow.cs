/*
 * Holds a three-id input, a Followed_To/Followed_By pair, a four-field follow parameter that names
 * both sides with their user types, and a profile envelope. CSPFollowupFollowingDetail duplicates
 * CSPFollowingDetail field for field, yet the envelope's FollowingDetails uses CSPFollowingDetail.
 */
namespace QuadaRo.viewModel
{
    public class CSPFollowupsend
    {
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
        public int PARTNERID { get; set; }
    }

    public class CSPFollowupFollowingDetail
    {
        public int Followed_To { get; set; }
        public int Followed_By { get; set; }
    }
public class ChannelSpeak_SendParameterFollowDetails
    {
        public int Followed_By_Id { get; set; }
        public int Followed_by_Usertype { get; set; }
        public int Followed_To_Id { get; set; }
        public int Followed_To_Usertype_Id { get; set; }
    }

    public class CSPFollowupprofileobject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string PhotoBind { get; set; }
        public CSPProfileDetail ProfileDetails { get; set; }
        public CSPFollowingDetail FollowingDetails { get; set; }
    }
}
