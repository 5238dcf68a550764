/*
 * Takes a partner id and a user id. The result, DashboardEmployeeObject, holds three lead counts,
 * a list of communication rows and a list of question-and-answer rows, with Status and Message but
 * no AuthToken.
 */
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class DashboardEmployeeSendParameter
    {
        public int PartnerID { get; set; }
        public int UserID { get; set; }
    }

    /// <summary>
    /// Holds the same three int counts as LeadDetailsDasBoard, but it is a distinct type, so values
    /// are copied field by field.
    /// </summary>
    public class DashboardEmployeeLeadDetails
    {
        public int OpenLead { get; set; }
        public int InProcessLead { get; set; }
        public int CloseLead { get; set; }
    }

    public class DashboardEmployeeCommunicationDetail
    {
        public int communication_ID { get; set; }
        public string EmailSubject { get; set; }
        public string EmailText { get; set; }
        /// <summary>
        /// A single string date here, where CommunicationDetailDasBoard has two, Date and
        /// EmailDate.
        /// </summary>
        public string CreationDate { get; set; }
        public string DownloadType { get; set; }
        public string PageFile { get; set; }


    }

    public class DashboardEmployeeChannelSpeakDetail
    {
        public string UserName { get; set; }
        public string USERDESC { get; set; }
        public string Q_Text { get; set; }
        public string ANSWER { get; set; }
        public string Date { get; set; }
    }

    public class DashboardEmployeeObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public DashboardEmployeeLeadDetails LeadDetails { get; set; }
        public List<DashboardEmployeeCommunicationDetail> CommunicationDetails { get; set; }
        public List<DashboardEmployeeChannelSpeakDetail> ChannelSpeakDetails { get; set; }
    }
}
