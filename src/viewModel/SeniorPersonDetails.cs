/*
 * Takes a From_UserID and a UserTypeID, and wraps a single contact result (name, email, phone and
 * photo), not a list, under Status, Message and AuthToken. Result is null until set.
 */
namespace QuadaRo.viewModel
{
    public class SeniourPersonDetailsSendParamerets 
    { 
        public int From_UserID { get; set; }
        public int UserTypeID { get; set; }
    }
    
    public class SeniourPersonDetailsResult
    {
        public string UserName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
        public string Photo { get; set; }
    }

    public class SeniourPersonDetailsObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public SeniourPersonDetailsResult Result { get; set; }
    }
}
