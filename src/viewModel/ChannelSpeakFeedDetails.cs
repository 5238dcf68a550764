/*
 * Defines three things: a five-field input of user, user type, partner and employee ids plus a
 * COMMAND_TYPE string; a feed row for a question with vote counts and answer text; and an envelope
 * that lists those rows. CSPuserprofilesend repeats the five input fields with the same names and
 * types.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class CSPFeedDetails
    {
        public int UserID { get; set; }
        public int UserTypeID { get; set; }
        public int PARTNERID { get; set; }
        public int Employee_ID { get; set; }
        public string COMMAND_TYPE { get; set; }
    }

    public class CSPFeedDetailsResult
    {
        public int USERID { get; set; }
        public int Q_Id { get; set; }
        public string Q_Code { get; set; }
        public int DEPARTMENT_ID { get; set; }
        public int MODULE_ID { get; set; }
        public string Q_Text { get; set; }
        public string TOTALSHAREDWITH { get; set; }
        public string Selected_Emp { get; set; }
        public string Selected_Partner { get; set; }
        public int Upvote_Count { get; set; }
        /// <summary>
        /// Downvote_Count is an int here, whereas the approval and rejection rows type it as
        /// object.
        /// </summary>
        public int Downvote_Count { get; set; }
        public DateTime Created_Date { get; set; }
        public int Q_COUNT { get; set; }
        public string Answer_Detail { get; set; }

    }

    public class CSPFeedDetailsObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<CSPFeedDetailsResult> Result { get; set; }
    }
}
