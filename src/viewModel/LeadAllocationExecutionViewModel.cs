/*
 * Declares the request and result shapes for lead allocation. LeadAllocatorNameSend holds a target
 * role, a product, a state and the assigning user and role. LeadAllocatorNameObject returns
 * matching users as LeadAllocatorNameResult rows. LeadAssignForAllocationExecuyionInsertSend
 * describes one assignment, from one user and role to another, with a date range and remarks, and
 * LeadAllocationExecutionResult returns an int Result. Each wrapper repeats Status, Message and
 * AuthToken itself rather than extending CommonResonse.
 */
using System;
using System.Collections.Generic;

namespace QuadaRo.viewModel
{
    public class LeadAllocatorRoleObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<LeadAllocatorRoleResult> Result { get; set; }
    }

     public class LeadAllocatorNameSend
    {
        public int AssignToRoleId { get; set; }
        public int ProductId{ get; set; }
        public string StateID { get; set; }
        public int AssignFromUserID { get; set; }
        public int AssignFromRoleID { get; set; }
    }

    public class LeadAllocatorNameResult
    {
        public string UserName { get; set; }
        public int UserID { get; set; }
        public string RegionID { get; set; }
    }

    public class LeadAllocatorNameObject
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public List<LeadAllocatorNameResult> Result { get; set; }
    }

    /// <summary>
    /// Lead_ID is a string, unlike the int ids beside it. From_date and To_date are non-nullable,
    /// so they hold DateTime.MinValue unless set.
    /// </summary>
    public class LeadAssignForAllocationExecuyionInsertSend
    {
        public int LWFProcess_ID { get; set; }
        public string Lead_ID { get; set; }
        public int AssignbyRoleID { get; set; }
        public int AssignBy { get; set; }
        public int AssignbyUserType { get; set; }
        public int Status { get; set; }
        public int AssignTo { get; set; }
        public int AssigntoRole { get; set; }
        public int Assigntousertype { get; set; }
        public int Statusup { get; set; }
        public int CreatedBy { get; set; }
        public DateTime From_date { get; set; }
        public DateTime To_date { get; set; }
        public string Remarks { get; set; }
    }

    public class LeadAllocationExecutionResult
    {
        public string Status { get; set; }
        public string Message { get; set; }
        public string AuthToken { get; set; }
        public int Result { get; set; }
    }
}
