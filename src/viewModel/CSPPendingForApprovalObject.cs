/*
 * Describes a question row with code, text, user and type ids, department and module ids, selected
 * employees and partners, counts and status flags. An envelope carries a list of these rows with
 * Status, Message and AuthToken. The row's 25 properties match CSPRejectQuestionResult by name and
 * type, except Rejection_Remark.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CSPPendingForApprovalResult
    {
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
        /// <summary>
        /// This count is stored apart from Selected_Partner, and nothing here keeps it in step with
        /// that string.
        /// </summary>
        public int Total_Selected_Partner { get; set; }
        public int Total_Selected_Emp { get; set; }
        public int Upvote_Count { get; set; }
        /// <summary>
        /// Downvote_Count is typed object while Upvote_Count is int, so numeric use needs a cast or
        /// a Convert call that copes with null.
        /// </summary>
        public object Downvote_Count { get; set; }
        public int Is_Approved { get; set; }
        public object Rejection_Remark { get; set; }
        public int Current_Status { get; set; }
        public bool Is_Active { get; set; }
        public bool Is_Deleted { get; set; }
        public DateTime Created_Date { get; set; }
        public object Modified_by { get; set; }
        public object Modified_by_UserType_Id { get; set; }
        public object Modified_Date { get; set; }
        public string TOTALSHAREDWITH { get; set; }
    }

    public class CSPPendingForApprovalObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CSPPendingForApprovalResult> Result { get; set; }
    }
}
