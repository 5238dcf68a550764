/*
 * Mirrors the pending-approval question row property for property, with one difference:
 * Rejection_Remark is a string here rather than object. Because of that, and because the two types
 * share no base, one cannot be assigned to the other, and copying between them goes member by
 * member. The envelope wraps a list of rows with Status, Message and AuthToken.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CSPRejectQuestionResult
    {
        /// <summary>
        /// REJECTEDRMK and Rejection_Remark are two distinct string properties. Setting one leaves
        /// the other null.
        /// </summary>
        public string REJECTEDRMK { get; set; }
        public int Q_Id { get; set; }
        public string Q_Code { get; set; }
        public string Q_Text { get; set; }
        public int UserType_Id { get; set; }
        public int User_id { get; set; }
        public int Department_id { get; set; }
        public int Module_Id { get; set; }
        public int Q_Type { get; set; }
        public string Selected_Emp { get; set; }
        public string Selected_Partner { get; set; }
        public int Total_Selected_Partner { get; set; }
        public int Total_Selected_Emp { get; set; }
        public int Upvote_Count { get; set; }
        public object Downvote_Count { get; set; }
        public int Is_Approved { get; set; }
        public string Rejection_Remark { get; set; }
        public int Current_Status { get; set; }
        public bool Is_Active { get; set; }
        public bool Is_Deleted { get; set; }
        public DateTime Created_Date { get; set; }
        public object Modified_by { get; set; }
        public object Modified_by_UserType_Id { get; set; }
        public object Modified_Date { get; set; }
        public string TOTALSHAREDWITH { get; set; }
    }

    public class CSPRejectQuestionObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CSPRejectQuestionResult> Result { get; set; }
    }
}
