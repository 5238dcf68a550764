/*
 * Describes a dashboard input of financial year, partner id and user id. The output object holds
 * three lead counts plus lists of monthly business trend rows, communication rows and
 * question-and-answer rows. DasBoardObject has Status and Message but no AuthToken, and each list
 * is null until set.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class DashBoardPostData
    {
        /// <summary>
        /// FinancialYear is text rather than a number or a date, and nothing here parses or checks
        /// its format.
        /// </summary>
        public string FinancialYear { get; set; }
        public int PartnerID { get; set; }
        public int UserID { get; set; }
    }
    
    public class LeadDetailsDasBoard
    {
        public int OpenLead { get; set; }
        public int InProcessLead { get; set; }
        public int CloseLead { get; set; }
    }

    public class BusinessTrendDetailDasBoard
    {
        /// <summary>
        /// MonthValue and Month are set independently. Nothing derives the name from the number or
        /// checks YearValue.
        /// </summary>
        public int MonthValue { get; set; }
        public string Month { get; set; }
        public int YearValue { get; set; }
        /// <summary>
        /// Budget, Actual and the five category amounts are separate doubles. No member here sums
        /// the categories or compares them with Actual.
        /// </summary>
        public double Budget { get; set; }
        public double Actual { get; set; }
        public double Mono { get; set; }
        public double Colors { get; set; }
        public double Cons { get; set; }
        public double Spares { get; set; }
        public double Others { get; set; }
    }

    public class CommunicationDetailDasBoard
    {
        public int communication_ID { get; set; }
        public string EmailSubject { get; set; }
        public string Date { get; set; }
        public string EmailDate { get; set; }
        public string DownloadType { get; set; }
        public string EmailText { get; set; }
        public string PageFile { get; set; }
    }

    public class ChannelSpeakDetailDasBoard
    {
        public string UserName { get; set; }
        public string USERDESC { get; set; }
        public string Q_Text { get; set; }
        public string ANSWER { get; set; }
        public string Date { get; set; }
    }

    public class DasBoardObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public LeadDetailsDasBoard LeadDetails { get; set; }
        public List<BusinessTrendDetailDasBoard> BusinessTrendDetails { get; set; }
        public List<CommunicationDetailDasBoard> CommunicationDetails { get; set; }
        public List<ChannelSpeakDetailDasBoard> ChannelSpeakDetails { get; set; }
    }
}
