/*
 * Takes a user id and a user type id, and wraps one ProfileData, not a list, under Status, Message
 * and AuthToken.
 */
namespace QuadaRo.viewModel
{
    public class ProfilePicSendData
    {
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
    }

    public class ProfileData
    {
        public string Photo { get; set; }
        public string UserName { get; set; }
        public string Pname { get; set; }
        /// <summary>
        /// IsAddLead is a string, not a bool, so any check on it compares text.
        /// </summary>
        public string IsAddLead { get; set; }
        public string ProductAssign { get; set; }
        public string City { get; set; }
        public string SAPCODE { get; set; }
    }

    public class ProfileDataObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public ProfileData Result { get; set; }
    }
}
