/*
 * Holds the question-and-answer data: a send object with filters and a question id, and envelopes
 * that return either a list of questions with answers or one question with its answers. It also
 * holds the question and answer records and the send and result shapes for posting an answer. The
 * two answer records carry the same fields with different types.
 */
using System;
using Newtonsoft.Json;
using System.Collections.Generic;


namespace QuadaRo.viewModel
{
    class ChannelSpeakViewModel
    {
    }
    /// <summary>
    /// StartDate and EndDate are strings and OrderType is free text, so their formats rest on the
    /// code that fills them; Q_ID is an int and reads 0 when unset.
    /// </summary>
    public class ChannelSpeakSend
    {
        public int User_Id { get; set; }
        public int DEPARTMENT_ID { get; set; }
        public int MODULE_ID { get; set; }
        public string Q_Text { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string OrderType { get; set; }
        public int Q_ID { get; set; }

    }

    public class QuestionDetailsBind
    {
        public int Userid { get; set; }
        public string UserName { get; set; }
        public string USERDESC { get; set; }
        public int Q_Id { get; set; }
        public string Q_Code { get; set; }
        public int DEPARTMENT_ID { get; set; }
        public int MODULE_ID { get; set; }
        public string Q_Text { get; set; }
        public string TOTALSHAREDWITH { get; set; }
        public int Upvote_Count { get; set; }
        public int Downvote_Count { get; set; }
        public DateTime Created_Date { get; set; }
        /// <summary>
        /// Typed as object, so its runtime type must be checked before use.
        /// </summary>
        public object POrganisationName { get; set; }
        public int Q_Type { get; set; }
        public int Q_COUNT { get; set; }
        /// <summary>
        /// Holds a single embedded Answer, while the envelopes carry all answers in their
        /// AnswareBind lists.
        /// </summary>
        public Answer Answer { get; set; }


    }

    public class ChannelSpeakObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public List<QuestionDetailsBind> QuestionDetailsBind { get; set; }
        public List<AnswareBind> AnswareBind { get; set; }
    }
    public class ChannelSpeakAnswerObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public QuestionDetailsBind QuestionBind { get; set; }
        public List<AnswareBind> AnswareBind { get; set; }
    }
    public class Answer
    {
        public int SR { get; set; }

        public int Q_Id { get; set; }

        public int Upvote_Count { get; set; }

        public int Downvote_Count { get; set; }

        public int A_Id { get; set; }

        public string Answer_Detail { get; set; }

        public string  Created_Date { get; set; }

        public int? User_Id { get; set; }

        public string USERNAME { get; set; }

        public string USERTYPE { get; set; }
    }

    /// <summary>
    /// Has the same fields as Answer, but Upvote_Count, Downvote_Count and User_Id are strings
    /// here, so turning them into numbers needs a parse that can fail on non-numeric text.
    /// </summary>
    public class AnswareBind
    {
        public int SR { get; set; }

        public int Q_Id { get; set; }

        public string Upvote_Count { get; set; }

        public string Downvote_Count { get; set; }

        public int A_Id { get; set; }

        public string Answer_Detail { get; set; }

        public string Created_Date { get; set; }

        public string User_Id { get; set; }

        public string USERNAME { get; set; }

        public string USERTYPE { get; set; }
    }
    public class ChannelSpeakAnswerSend
    {
        public int UserID { get; set; }
        public int UserType_Id { get; set; }
        public int Q_Id { get; set; }
        public string Answer_Detail { get; set; }

    }
    /// <summary>
    /// Result is a single int and reads 0 when absent.
    /// </summary>
    public class ChannelAnswerObject
    {
        public string Status { get; set; }

        public string Message { get; set; }


        public int Result { get; set; }
    }
}
