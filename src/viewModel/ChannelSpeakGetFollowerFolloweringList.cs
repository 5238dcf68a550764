/*
 * Pairs a paging input (PageIndex, PageSize, UserName, USERID and a TYPE string) with a per-user
 * contact row. An envelope lists those rows under Status, Message and AuthToken.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CSPFollowerFollowingSendParameter
    {
       /// <summary>
       /// Both paging ints default to 0 when unset, and this class sets no lower bound.
       /// </summary>
       public int PageIndex { get; set; }
        public int PageSize { get; set; }
        public string UserName { get; set; }
        public int USERID { get; set; }
        public string TYPE { get; set; }
    }

    public class CSPFollowersFollowingResult
    {
        /// <summary>
        /// SR_NO is a separate int from UserID, and nothing here ties its value to the row's
        /// position in the list.
        /// </summary>
        public int SR_NO { get; set; }
        public int UserID { get; set; }
        public string UserTYPE { get; set; }
        public string UserDescription { get; set; }
        public int PartnerID { get; set; }
        public string UserName { get; set; }
        public string DesignationName { get; set; }
        public string DepartmentName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }
        public string PROFILE_IMAGE { get; set; }
    }

    public class CSPFollowersFollowingObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CSPFollowersFollowingResult> Result { get; set; }
    }
}
