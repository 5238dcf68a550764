// Stand-in for the app's API server: the paths of events (a partner's request for a marketing
// event, reviewed step by step by employees, with the materials asked for and their dispatches).
// Request and reply names are those of the app's viewModel classes (EventPostData.cs,
// EventSearch.cs, GetEventDetailsByID.cs, Model123.cs, PREVIEWREQUEST.cs).
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    /// <summary>
    /// Serves event lists, one event's details and the reviewer's decision from StubServer.Store,
    /// always under its Sync lock. Filter narrows both lists by creation day, activity-number
    /// substring and status. Employees see events waiting for them or handed to them in a step, and
    /// partners see their firm's events. Decide lets only the employee the event is pending with
    /// act: status 3 rejects it, role 22 approves it, and any other recommendation moves it to the
    /// named active employee or else to the first active employee of the asked role. Every decision
    /// appends an EventStep, and the detail routes only read.
    /// </summary>
    public static class EventApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
            app.MapPost("/API/Event/EmployeeViewEvent", async (HttpRequest r) => EmployeeList(await Api.Body<EventListRequest>(r)));
            app.MapPost("/API/Event/PartnerViewEvent", async (HttpRequest r) => PartnerList(await Api.Body<EventListRequest>(r)));
            app.MapPost("/API/Event/EmployeeDetailsBYID", async (HttpRequest r) => EmployeeDetails(await Api.Body<EventIdRequest>(r)));
            app.MapPost("/API/Event/PartnerDetailsBYID", async (HttpRequest r) => PartnerDetails(await Api.Body<EventIdRequest>(r)));
            app.MapPost("/API/Event/SaveEventDetailsByBM", async (HttpRequest r) => Decide(await Api.Body<EventDecisionRequest>(r)));
        }

        /// <summary>Events applied for in the request's days (whole days), with the activity number
        /// typed (part of it, any case) and the status asked: -1 (and 4, the partner menu's) all,
        /// else a PartnerEvent status.</summary>
        static IEnumerable<PartnerEvent> Filter(IEnumerable<PartnerEvent> events, EventListRequest q)
        {
            var no = (q.ActivityNo ?? "").Trim();
            return events.Where(e => e.CreationDate.Date >= q.FromDate.Date && e.CreationDate.Date <= q.ToDate.Date
                                  && (no.Length == 0 || (e.ActivityNo ?? "").Contains(no, StringComparison.OrdinalIgnoreCase))
                                  && (q.Status < 0 || q.Status == 4 || e.Status == q.Status))
                         .OrderByDescending(e => e.CreationDate);
        }

        static string Name(int userId) => S.UserById(userId)?.UserName ?? "";
        static string Firm(PartnerEvent e) => S.PartnerById(e.PartnerID)?.PartnerName ?? "";
        static string Money(decimal d) => d.ToString("0.##", CultureInfo.InvariantCulture);
        static string Period(PartnerEvent e) => Api.Day(e.StartDate) + " to " + Api.Day(e.EndDate);
        /// <summary>The employee the event waits for, else the last employee who decided on it.</summary>
        static int ManagedBy(PartnerEvent e) =>
            e.AssignedTo != 0 ? e.AssignedTo : e.Steps.LastOrDefault(s => S.UserById(s.AssignBy)?.UserTypeID == 5)?.AssignBy ?? 0;
        static string When(DateTime d) => Api.Day(d) + " " + d.ToString("HH:mm", CultureInfo.InvariantCulture);

        // ---- lists ----

        /// <summary>The events an employee reviews or reviewed; "Proceed" on those waiting for them.</summary>
        static IResult EmployeeList(EventListRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                var rows = Filter(S.Events.Where(e => e.AssignedTo == u.UserID || e.Steps.Any(s => s.AssignTo == u.UserID)), q)
                    .Select(e => new
                    {
                        Id = e.EventID,
                        e.ActivityNo,
                        Activity_Process = e.ActivityName,
                        Cost_venue = Money(e.Budget),
                        POrganisationName = Firm(e),
                        CreationDates = Api.Day(e.CreationDate),
                        Material_Reqs = e.Materials.Count > 0 ? "Yes" : "No",
                        TypeEvent = e.ActivityType,
                        Text = e.PendingWith(u.UserID) ? "Proceed" : "View Details",
                    }).ToList();
                return Api.Json(new { Status = "success", Message = rows.Count == 0 ? "No Record Found" : "", AuthToken = (string)null, Result = rows });
            }
        }

        /// <summary>The events of the partner firm the user (partner or sub-user) belongs to.</summary>
        static IResult PartnerList(EventListRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID == 5 || S.PartnerById(u.PartnerID) == null) return Api.Fail("Partner not found.");
                var rows = Filter(S.Events.Where(e => e.PartnerID == u.PartnerID), q)
                    .Select(e => new
                    {
                        Id = e.EventID,
                        e.ActivityNo,
                        Req_Type = e.ReqType,
                        Activity_Process = e.ActivityName,
                        EVENT_PERIOD = Period(e),
                        Activity_address = e.Address,
                        Statename = e.State,
                        CityName = e.City,
                        Proposed_Budget = Money(e.Budget),
                        CREATED_BY = Name(e.CreatedBy),
                        UserName = Name(ManagedBy(e)),
                        REQUEST_STATUS = PartnerEvent.StatusText(e.Status),
                        Material_Req = e.Materials.Count > 0 ? "Yes" : "No",
                    }).ToList();
                return Api.Json(new { Status = "success", Message = rows.Count == 0 ? "No Record Found" : "", AuthToken = (string)null, Result = rows });
            }
        }

        // ---- one event ----

        static IResult EmployeeDetails(EventIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var e = S.Events.FirstOrDefault(x => x.EventID == q.EventID);
                if (e == null) return Api.Fail("Event not found.");
                var creator = S.UserById(e.CreatedBy);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    PREVIEWREQUEST = new
                    {
                        POrganisationName = Firm(e),
                        LeadSource = e.ActivityType ?? "",
                        Activity_Process = e.ActivityName ?? "",
                        Start_Date = Api.Day(e.StartDate),
                        ACTIVITY_PERIOD = Period(e),
                        CreationDate = Api.Day(e.CreationDate),
                        e.ActivityNo,
                        e.PartnerID,
                        req_type = e.ReqType,
                        Activity_address = e.Address ?? "",
                        Statename = e.State ?? "",
                        CityName = e.City ?? "",
                        UserName = creator?.UserName ?? "",
                        EmailID = creator?.EmailID ?? "",
                        BGT = Money(e.Budget),
                        Req_Types = e.ActivityType ?? "",
                        Request_Reason = e.Reason ?? "",
                        ApprovalDoc = "",
                        Material_Req = e.Materials.Count > 0 ? 1 : 0,
                        Phone = creator?.Phone ?? "",
                        No_Attende = e.Attendees,
                        Material_Dispatch_Address = e.DispatchAddress ?? "",
                    },
                    PREVIEWMaterialReques = e.Materials.Select(m => new
                    {
                        m.ID,
                        Product_name = m.Product,
                        model_name = m.Model,
                        specification_name = m.Specification,
                        ITEMNAME = m.Item,
                        Qty = m.Qty.ToString(CultureInfo.InvariantCulture),
                        ORDERED_QTY = m.Qty.ToString(CultureInfo.InvariantCulture),
                        HOAPPROVEQTY = m.HOApprovedQty.ToString(CultureInfo.InvariantCulture),
                    }).ToList(),
                    PREVIEWRemark = e.Steps.Where(s => !string.IsNullOrEmpty(s.Remark))
                        .Select(s => (object)new { By = Name(s.AssignBy), s.Remark, Date = When(s.Date) }).ToList(),
                    PREVIEWDeboardingStatus = 0,
                    PREVIEWEventNo = e.ActivityNo,
                });
            }
        }

        /// <summary>The event's steps (who handed it to whom, when, with which outcome) and its dispatches.</summary>
        static IResult PartnerDetails(EventIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var e = S.Events.FirstOrDefault(x => x.EventID == q.EventID);
                if (e == null) return Api.Fail("Event not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    EventDetails = e.Steps.OrderBy(s => s.Date).Select(s => new
                    {
                        id = e.EventID,
                        e.ActivityNo,
                        POrganisationName = Firm(e),
                        Proposed_Budget = Money(e.Budget),
                        ACT_START_DATE = Api.Day(e.StartDate),
                        Statename = e.State,
                        CityName = e.City,
                        ACTIVITY_EX_DATE = When(s.Date),
                        ASSIGNBY = Name(s.AssignBy),
                        ASSIGNTO = Name(s.AssignTo),
                        Activity_Process = e.ActivityName,
                        CURR_STATUS = string.IsNullOrEmpty(s.Remark) ? s.Status : s.Status + ": " + s.Remark,
                    }).ToList(),
                    CourierDetails = e.Dispatches.Select(d => new
                    {
                        A_Id = d.DispatchID,
                        Acitivity_Id = e.EventID,
                        Vendor_Id = d.VendorID,
                        POSM_Odr_Id = (object)d.OrderNo,
                        Due_Dispatch_Date = d.DueDate,
                        Dispatch_Date = Api.Day(d.DispatchDate),
                        Courier_Name = d.CourierName,
                        Courier_Doc_No = d.DocketNo,
                        Exp_Delivery_Date = d.ExpectedDelivery,
                    }).ToList(),
                });
            }
        }

        // ---- the reviewer's decision ----

        /// <summary>
        /// Status 1 recommends: head office (role 22) thereby approves the event; anyone else hands
        /// it on to the user AssignTo, or, when no such employee exists, to an employee of the role
        /// AssignToRoleId. Status 3 rejects it back to the partner. Only the employee the event is
        /// pending with may decide.
        /// </summary>
        static IResult Decide(EventDecisionRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var e = S.Events.FirstOrDefault(x => x.EventID == q.Activity_ID);
                if (e == null) return Api.Fail("Event not found.");
                var by = S.UserById(q.AssignBy);
                if (by == null || !e.PendingWith(by.UserID)) return Api.Fail("This event is not pending with you.");
                if (q.Status != 1 && q.Status != 3) return Api.Fail("Please recommend or reject the event.");
                var step = new EventStep { AssignBy = by.UserID, Date = DateTime.Now, Remark = (q.Remark ?? "").Trim() };
                string message;
                if (q.Status == 3)
                {
                    e.Status = 3;
                    e.AssignedTo = 0;
                    step.AssignTo = e.CreatedBy;
                    step.Status = "Rejected";
                    message = $"Event {e.ActivityNo} rejected.";
                }
                else if (by.RoleID == 22)
                {
                    e.Status = 2;
                    e.AssignedTo = 0;
                    step.AssignTo = e.CreatedBy;
                    step.Status = "Approved";
                    message = $"Event {e.ActivityNo} approved.";
                }
                else
                {
                    var next = S.UserById(q.AssignTo);
                    if (next == null || next.UserTypeID != 5 || !next.IsActive)
                        next = S.Users.FirstOrDefault(x => x.UserTypeID == 5 && x.IsActive && x.RoleID == q.AssignToRoleId && x.UserID != by.UserID);
                    if (next == null) return Api.Fail("No reviewer found for the next step.");
                    e.AssignedTo = next.UserID;
                    step.AssignTo = next.UserID;
                    step.Status = "Recommended";
                    message = $"Event {e.ActivityNo} recommended to {next.UserName}.";
                }
                e.Steps.Add(step);
                return Api.Json(new { Status = "success", Message = message, PREVIEWEventNo = e.ActivityNo });
            }
        }
    }

    public class EventListRequest
    {
        public int UserID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string ActivityNo { get; set; }
        public int Status { get; set; }
        public int UserType { get; set; }
    }

    public class EventIdRequest
    {
        public int EventID { get; set; }
    }

    public class EventDecisionRequest
    {
        public int Activity_ID { get; set; }
        public int AssignbyRoleID { get; set; }
        public int AssignByUserType { get; set; }
        public int AssignBy { get; set; }
        public int AssignTo { get; set; }
        public int AssignToRoleId { get; set; }
        public int Status { get; set; }
        public string Remark { get; set; }
    }

    public partial class Store
    {
        public List<PartnerEvent> Events { get; set; } = new();
    }
}

namespace QuadaRo.Server.Data
{
    /// <summary>A partner's request for a marketing event.</summary>
    public class PartnerEvent
    {
        public int EventID { get; set; }
        public string ActivityNo { get; set; }
        public int PartnerID { get; set; }
        /// <summary>The partner user who applied.</summary>
        public int CreatedBy { get; set; }
        public DateTime CreationDate { get; set; }
        public string ActivityName { get; set; }
        /// <summary>e.g. "Seminar", "Roadshow".</summary>
        public string ActivityType { get; set; }
        public int ReqType { get; set; } = 1;
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public string Address { get; set; } = "";
        public string State { get; set; } = "";
        public string City { get; set; } = "";
        /// <summary>Cost of venue booking (the proposed budget).</summary>
        public decimal Budget { get; set; }
        public int Attendees { get; set; }
        public string Reason { get; set; } = "";
        public string DispatchAddress { get; set; } = "";
        /// <summary>0 in process, 1 executed, 2 approved, 3 rejected: the filters' picker order.</summary>
        public int Status { get; set; }
        /// <summary>The employee the event waits for (0 when no step is pending).</summary>
        public int AssignedTo { get; set; }
        public List<EventMaterial> Materials { get; set; } = new();
        public List<EventStep> Steps { get; set; } = new();
        public List<EventDispatch> Dispatches { get; set; } = new();

        public bool PendingWith(int userId) => Status == 0 && AssignedTo != 0 && AssignedTo == userId;

        public static string StatusText(int status) => status switch
        {
            0 => "In Process",
            1 => "Executed",
            2 => "Approved",
            3 => "Rejected",
            _ => "",
        };
    }

    public class EventMaterial
    {
        public int ID { get; set; }
        public string Product { get; set; }
        public string Model { get; set; }
        public string Specification { get; set; }
        public string Item { get; set; }
        public int Qty { get; set; }
        public int HOApprovedQty { get; set; }
    }

    /// <summary>One step of an event's history: who handed it to whom, when, with which outcome.</summary>
    public class EventStep
    {
        public int AssignBy { get; set; }
        public int AssignTo { get; set; }
        public DateTime Date { get; set; }
        /// <summary>"Submitted", "Recommended", "Approved", "Rejected", "Executed".</summary>
        public string Status { get; set; }
        public string Remark { get; set; } = "";
    }

    public class EventDispatch
    {
        public int DispatchID { get; set; }
        public int VendorID { get; set; }
        public string OrderNo { get; set; }
        public string CourierName { get; set; }
        public string DocketNo { get; set; }
        public DateTime DueDate { get; set; }
        public DateTime DispatchDate { get; set; }
        public DateTime ExpectedDelivery { get; set; }
    }
}
