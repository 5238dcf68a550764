// Stand-in for the app's API server: the paths of Prime CRM activities (dashboard, activity lists
// and charts, create an activity and its look-ups, record an outcome, products, account
// activities). Request and reply names are those of the app's viewModel classes
// (ManageActivityandOptViewModel.cs, ActivityResponseViewModel.cs, LeadActivityResponseModel.cs,
// ManageActivityandResult.cs, ManageActivityListResult.cs, AttendeesViewModel.cs,
// ActivityOutcomeModel.cs, ContactRespone.cs, EventResponse.cs, OrderTypeDetail.cs ...).
// Shared paths with the accounts area are listed in one place: see the note above Map.
using System.Globalization;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public partial class Store
    {
        public List<ActivityKind> ActivityTypes { get; set; } = new();
        public List<SubActivityKind> SubActivityTypes { get; set; } = new();
        public List<OutcomeStatusKind> OutcomeStatuses { get; set; } = new();
        public List<OrderKind> OrderTypes { get; set; } = new();
        public List<OpportunityCategoryKind> OpportunityCategories { get; set; } = new();
        public List<OpportunityKind> OpportunityTypes { get; set; } = new();
        public List<Reseller> Resellers { get; set; } = new();
        public List<Competitor> Competitors { get; set; } = new();
        public List<CatalogProduct> CatalogProducts { get; set; } = new();
        public List<CatalogModel> CatalogModels { get; set; } = new();
        public List<SegmentKind> Segments { get; set; } = new();
        public List<VerticalKind> Verticals { get; set; } = new();
        public List<StateKind> States { get; set; } = new();
        public List<CityKind> Cities { get; set; } = new();
        /// <summary>Files received with activity outcomes: name and size (the bytes are not kept).</summary>
        public List<StoredFile> ActivityFiles { get; set; } = new();
    }

    public static class ActivityApi
    {
        static Store S => StubServer.Store;

        /// <summary>
        /// The account chart's points for (user, from, to), set by the accounts area if it has
        /// them; ActivityTypeChart answers AccountDetails from it (empty when unset).
        /// </summary>
        public static Func<int, DateTime, DateTime, IEnumerable<object>> AccountChart;

        // Paths shared with the accounts area are mapped once: ActivityTypeChart,
        // HierarchyWiseEmployeeDetails, PartnerBind, ResellerBind, the outcome's order/category/type
        // look-up, ProductBind and ModelBind here; SegementVerticalBind, StateBind, CityBind there.
        public static void Map(WebApplication app)
        {
            app.MapPost("/API/PrimeCRM/TopManageActivityOpportunityDashboard", async (HttpRequest r) => Top(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/ManageActivityOpportunityDashboard", async (HttpRequest r) => ManageDashboard(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/HierarchyWiseEmployeeDetails", async (HttpRequest r) => Employees(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/ActivityTypeChart", async (HttpRequest r) => Chart(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/ManageActivityDetails", async (HttpRequest r) => ActivityList(await Api.Body<ManageActivityRequest>(r)));
            app.MapGet("/API/PrimeCRM/ActivityType", () => ActivityTypes());
            app.MapPost("/API/PrimeCRM/SubActivityType", async (HttpRequest r) => SubActivityTypes(await Api.Body<ActivityTypeBody>(r)));
            app.MapPost("/API/PrimeCRM/PartnerBind", async (HttpRequest r) => Partners(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/LeadDetailsBind", async (HttpRequest r) => Leads(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/ResellerBind", async (HttpRequest r) => Resellers(await Api.Body<PartnerBody>(r)));
            app.MapPost("/API/PrimeCRM/FillEventsList", async (HttpRequest r) => Events(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/AccountBind", async (HttpRequest r) => Accounts(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/ContactDetailsBind", async (HttpRequest r) => Contacts(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/FillCompetitorList", () => Competitors());
            app.MapPost("/API/PrimeCRM/CompetitorCreate", async (HttpRequest r) => AddCompetitor(await Api.Body<UserIdBody>(r)));
            app.MapPost("/API/PrimeCRM/ActitivtyCreate", async (HttpRequest r) => AddActivity(await Api.Body<AddActivityBody>(r)));
            app.MapGet("/API/PrimeCRM/AdditionalAttendeeBind", () => Attendees());
            app.MapPost("/API/PrimeCRM/OutcomeStatusBind", async (HttpRequest r) => OutcomeStatuses(await Api.Body<ManageActivityRequest>(r)));
            app.MapGet("/API/PrimeCRM/OutcomeOrderTypeCategoryOpportunutyTypeBind", () => OrderCategoryType());
            app.MapPost("/API/PrimeCRM/BindWorkFlowProducts", async (HttpRequest r) => UserProducts(await Api.Body<ManageActivityRequest>(r)));
            app.MapGet("/API/PrimeCRM/ProductBind", () => Products());
            app.MapPost("/API/PrimeCRM/ModelBind", async (HttpRequest r) => Models(await Api.Body<ProductBody>(r)));
            app.MapGet("/API/PrimeCRM/SegementVerticalBind", () => SegmentsVerticals());
            app.MapGet("/API/PrimeCRM/StateBind", () => States());
            app.MapPost("/API/PrimeCRM/CityBind", async (HttpRequest r) => Cities(await Api.Body<StateBody>(r)));
            app.MapPost("/API/PrimeCRM/ActivityOutcome", (HttpRequest r) => Outcome(r));
            app.MapPost("/API/PrimeCRM/AacountWiseActivityBind", async (HttpRequest r) => AccountActivities(await Api.Body<AccountBody>(r)));
        }

        static string Num(int n) => n.ToString(CultureInfo.InvariantCulture);

        static IResult Success(object lists) => Api.Json(lists);

        // ---- what an activity shows ----

        static string TypeName(Activity a) => S.ActivityTypes.FirstOrDefault(t => t.ActivityType_Id == a.ActivityTypeID)?.ActivityType_Name ?? "";

        static string SubTypeName(Activity a) =>
            !string.IsNullOrEmpty(a.SubActivityName) ? a.SubActivityName
            : S.SubActivityTypes.FirstOrDefault(t => t.A_ID == a.SubActivityTypeID)?.SubActivityName ?? "";

        static Account AccountOf(Activity a) => S.Accounts.FirstOrDefault(x => x.AccountID == a.AccountID && a.AccountID != 0);
        static Contact ContactOf(Activity a) => S.Contacts.FirstOrDefault(x => x.Contact_ID == a.ContactID && a.ContactID != 0);
        static Lead LeadOf(Activity a) => S.Leads.FirstOrDefault(l => l.Lead_ID == a.LeadID && a.LeadID != 0);

        /// <summary>The organisation an activity is with: its account, the new party typed, its lead's company, its reseller or partner.</summary>
        static string Organisation(Activity a) =>
            AccountOf(a)?.OrganisationName
            ?? NonEmpty(a.PRorganisationName)
            ?? LeadOf(a)?.CompanyName
            ?? S.Resellers.FirstOrDefault(r => r.ResellerID == a.ResellerID && a.ResellerID != 0)?.Name
            ?? S.PartnerById(a.PartnerID)?.PartnerName;

        static string ContactPerson(Activity a) =>
            ContactOf(a)?.Name ?? NonEmpty(a.PRName) ?? LeadOf(a)?.CustomerName;

        static string NonEmpty(string s) => string.IsNullOrWhiteSpace(s) ? null : s;

        /// <summary>1 Partner, 2 Reseller, 3 End Customer (the radio), else what the activity is with.</summary>
        static string Category(Activity a) => a.AccountType switch
        {
            1 => "Partner",
            2 => "Reseller",
            3 => "End Customer",
            _ => a.ResellerID != 0 ? "Reseller" : a.PartnerID != 0 ? "Partner" : "End Customer",
        };

        /// <summary>Open (due), Scheduled (ahead), or the outcome's status name.</summary>
        static string StatusText(Activity a) =>
            a.Status == 0 ? (a.StartDate > DateTime.Now ? "Scheduled" : "Open")
            : S.OutcomeStatuses.FirstOrDefault(o => o.StatusId == a.Status)?.Status ?? "Closed";

        static HashSet<int> TeamIds(int userId) => S.Team(userId).Select(u => u.UserID).ToHashSet();

        static bool Matches(string text, params string[] fields) =>
            string.IsNullOrWhiteSpace(text) || fields.Any(f => f != null && f.Contains(text.Trim(), StringComparison.OrdinalIgnoreCase));

        static Activity ActivityOf(Opportunity o) => S.Activities.FirstOrDefault(a => a.ActivityID == o.ActivityID);

        // ---- Dashboard: top activities and opportunities ----

        static IResult Top(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var acts = S.Activities.Where(a => a.UserID == u.UserID && a.Status == 0 && a.StartDate >= from && a.StartDate < to)
                    .OrderBy(a => Math.Abs((a.StartDate - DateTime.Now).Ticks)).Take(3)
                    .Select(a => new
                    {
                        id = a.ActivityNo,
                        Organisaton = Organisation(a) ?? "NA",
                        ContactPerson = ContactPerson(a) ?? "NA",
                        CreatedBy = u.UserName,
                        Status = 1,
                        Type = "Activity",
                        Date = Api.Day(a.StartDate),
                        isVisible = true,
                        ActivityName = SubTypeName(a),
                    });
                var opps = S.Opportunities.Where(o => o.UserID == u.UserID && o.IsOpen && o.StartDate >= from && o.StartDate < to)
                    .OrderBy(o => o.ExpectedClosureDate).Take(2)
                    .Select(o =>
                    {
                        var a = ActivityOf(o);
                        return new
                        {
                            id = o.OpportunityNo,
                            Organisaton = (a == null ? null : Organisation(a)) ?? "NA",
                            ContactPerson = (a == null ? null : ContactPerson(a)) ?? "NA",
                            CreatedBy = u.UserName,
                            Status = 2,
                            Type = "Opportunity",
                            Date = Api.Day(o.ExpectedClosureDate),
                            isVisible = false,
                            ActivityName = o.Subject ?? "",
                        };
                    });
                var top = acts.Concat(opps).ToList();
                return Api.Json(new { Status = "success", Message = top.Count == 0 ? "No activity or opportunity in this period." : "", ActivityOpportunityTop = top });
            }
        }

        // ---- Manage dashboard: activities and opportunities of the user's team ----

        static IResult ManageDashboard(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var team = TeamIds(q.UserID);
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var acts = S.Activities.Where(a => team.Contains(a.UserID) && a.StartDate >= from && a.StartDate < to)
                    .Where(a => Matches(q.SearchBy, a.ActivityNo, SubTypeName(a), TypeName(a), Organisation(a), ContactPerson(a), a.Remarks, S.UserById(a.UserID)?.UserName))
                    .Select(a => new
                    {
                        a.ActivityNo,
                        StartDate = Api.Day(a.StartDate),
                        EndDate = Api.Day(a.EndDate),
                        CreatedDate = Api.Day(a.CreatedDate),
                        Activity_ID = Num(a.ActivityID),
                        ActivityType_ID = Num(a.ActivityTypeID),
                        SubActivityType_ID = a.SubActivityTypeID == 0 ? "" : Num(a.SubActivityTypeID),
                        ActivityType = TypeName(a),
                        ActivityName = SubTypeName(a),
                        SubActivityName = SubTypeName(a),
                        Category = Category(a),
                        OrganisationName = Organisation(a),
                        ContactName = ContactPerson(a),
                        EmailId = ContactOf(a)?.EmailID ?? NonEmpty(a.PREmailID) ?? LeadOf(a)?.EmailID,
                        UserName = S.UserById(a.UserID)?.UserName ?? "",
                        Status = Num(a.Status),
                        remarks = a.Remarks ?? "",
                        CreatedBY = a.UserID,
                    }).ToList();
                var opps = S.Opportunities.Where(o => team.Contains(o.UserID) && o.StartDate >= from && o.StartDate < to)
                    .Select(o => (o, a: ActivityOf(o)))
                    .Where(x => Matches(q.SearchBy, x.o.OpportunityNo, x.o.Subject, x.a?.ActivityNo, x.a == null ? null : Organisation(x.a), x.a == null ? null : ContactPerson(x.a), S.UserById(x.o.UserID)?.UserName))
                    .Select(x => new
                    {
                        x.o.OpportunityNo,
                        Quantity = Num(x.o.Quantity),
                        ExpectedValue = x.o.ExpectedValue.ToString(CultureInfo.InvariantCulture),
                        StartDate = Api.Day(x.o.StartDate),
                        ExpectedClosureDate = Api.Day(x.o.ExpectedClosureDate),
                        ActivityNo = x.a?.ActivityNo ?? "",
                        Activity_ID = Num(x.o.ActivityID),
                        CreatedDate = Api.Day(x.o.StartDate),
                        OpportunityID = Num(x.o.OpportunityID),
                        ActivityName = x.a == null ? "" : SubTypeName(x.a),
                        OrganisationName = x.a == null ? null : Organisation(x.a),
                        ContactName = x.a == null ? null : ContactPerson(x.a),
                        UserName = S.UserById(x.o.UserID)?.UserName ?? "",
                        x.o.Status,
                        remarks = x.o.Remarks ?? "",
                        x.o.Subject,
                        CreatedBY = x.o.UserID,
                    }).ToList();
                return Api.Json(new { Status = "success", Message = "", ActivityDetails = acts, OpportunityDetails = opps });
            }
        }

        static IResult Employees(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    Result = S.Team(u.UserID).Where(x => x.UserTypeID == 5).Select(x => new { x.UserID, x.UserName }).ToList(),
                });
            }
        }

        // ---- Charts and the activity list ----

        static List<object> Points(IEnumerable<string> labels) =>
            labels.GroupBy(x => x).OrderByDescending(g => g.Count()).ThenBy(g => g.Key)
                .Select(g => (object)new { lable = g.Key, Label = g.Key, Count = Num(g.Count()) }).ToList();

        static IResult Chart(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var team = TeamIds(q.UserID);
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var acts = S.Activities.Where(a => team.Contains(a.UserID) && a.StartDate >= from && a.StartDate < to).ToList();
                var accounts = AccountChart?.Invoke(q.UserID, from, to)?.ToList() ?? new List<object>();
                return Api.Json(new
                {
                    Status = acts.Count == 0 && accounts.Count == 0 ? "failure" : "success",
                    Message = acts.Count == 0 ? "No activity in this period." : "",
                    ActivityDetails = Points(acts.Select(TypeName)),
                    SubActivityDetails = Points(acts.Select(SubTypeName)),
                    SubOutcomeDetails = Points(acts.Select(StatusText)),
                    AccountDetails = accounts,
                });
            }
        }

        static object ListRow(Activity a) => new
        {
            activityID = Num(a.ActivityID),
            activityNo = a.ActivityNo,
            category = Category(a),
            PRorganisationName = Organisation(a) ?? "NA",
            PRName = ContactPerson(a) ?? "NA",
            PREmailID = NonEmpty(a.PREmailID) ?? ContactOf(a)?.EmailID ?? "",
            PRContactNo = NonEmpty(a.PRContactNo) ?? ContactOf(a)?.ContactNo ?? "",
            PRAddress = a.PRAddress ?? "",
            activityType = TypeName(a),
            activityTypeId = Num(a.ActivityTypeID),
            subActivityType = SubTypeName(a),
            subActivityTypeId = a.SubActivityTypeID == 0 ? "" : Num(a.SubActivityTypeID),
            SubActivityName = a.SubActivityName ?? "",
            startDate = Api.Day(a.StartDate) + a.StartDate.ToString(" HH:mm", CultureInfo.InvariantCulture),
            endDate = Api.Day(a.EndDate) + a.EndDate.ToString(" HH:mm", CultureInfo.InvariantCulture),
            ActivityStatus = StatusText(a),
            status = Num(a.Status),
            partnerId = Num(a.PartnerID),
            resellerId = Num(a.ResellerID),
            accountId = Num(a.AccountID),
            contactId = Num(a.ContactID),
            leadId = Num(a.LeadID),
            eventId = Num(a.EventID),
            competitorId = Num(a.CompetitorID),
            AccountType = Num(a.AccountType),
            ParentActivityID = Num(a.ParentActivityID),
            CreatedBy = Num(a.UserID),
            remarks = a.Remarks ?? "",
        };

        static IResult ActivityList(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null)
                    return Api.Json(new { Status = "failure", Message = "User not found.", AccountDetails = new object[0] });
                var team = TeamIds(q.UserID);
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var rows = S.Activities.Where(a => team.Contains(a.UserID) && a.StartDate >= from && a.StartDate < to)
                    .OrderByDescending(a => a.ActivityNo).Select(ListRow).ToList();
                return Api.Json(new { Status = rows.Count == 0 ? "failure" : "success", Message = rows.Count == 0 ? "No activity in this period." : "", AccountDetails = rows });
            }
        }

        static IResult AccountActivities(AccountBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var rows = S.Activities.Where(a => a.AccountID == q.AccountID && q.AccountID != 0)
                    .OrderByDescending(a => a.StartDate)
                    .Select(a => new
                    {
                        Activity_No = a.ActivityNo,
                        Activity_ID = a.ActivityID,
                        ActivityName = TypeName(a),
                        SubActivityName = SubTypeName(a),
                        startDate = Api.Day(a.StartDate),
                        EndDate = Api.Day(a.EndDate),
                        OrgainisationName = Organisation(a) ?? "",
                        ContactPersonName = ContactPerson(a) ?? "",
                        CategotyFor = Category(a),
                    }).ToList();
                if (rows.Count == 0) return Api.Json(new { Status = "failure", Message = "No activity for this account.", AccountDetails = rows });
                return Api.Json(new { Status = "success", Message = "", AccountDetails = rows });
            }
        }

        // ---- Create an activity: look-ups ----

        static IResult ActivityTypes()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ActivityTypeDetails = S.ActivityTypes.Select(t => new { t.ActivityType_Id, t.ActivityType_Name, t.ActivityType_Description, ActivityTypeID = t.ActivityType_Id }).ToList(),
                });
        }

        static IResult SubActivityTypes(ActivityTypeBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!S.ActivityTypes.Any(t => t.ActivityType_Id == q.ActivityTypeID)) return Api.Fail("Activity type not found.");
                var subs = S.SubActivityTypes.Where(s => s.ActivityTypeID == q.ActivityTypeID).Select(s => new { s.A_ID, s.SubActivityName }).ToList();
                return Api.Json(new { Status = "success", Message = subs.Count == 0 ? "No sub activity for this type." : "", ActivityTypeDetails = subs });
            }
        }

        static IResult Partners(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.userId) == null) return Api.Fail("User not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ActivityTypeDetails = S.Partners.OrderBy(p => p.PartnerName).Select(p => new { p.PartnerID, p.PartnerName }).ToList(),
                });
            }
        }

        /// <summary>A partner's leads that are not closed (userId is the partner's id, userTypeId 2).</summary>
        static IResult Leads(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.PartnerById(q.userId) == null) return Api.Fail("Partner not found.");
                var leads = S.Leads.Where(l => l.PartnerID == q.userId && !Store.IsClosed(l))
                    .OrderByDescending(l => l.CreatedDate)
                    .Select(l => new { l.Lead_ID, Lead_No = l.Lead_No + " - " + l.CompanyName, LeadID = l.Lead_ID }).ToList();
                return Api.Json(new { Status = "success", Message = "", LeadDetails = leads });
            }
        }

        static IResult Resellers(PartnerBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.PartnerById(q.PartnerID) == null) return Api.Fail("Partner not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ActivityTypeDetails = S.Resellers.Where(r => r.PartnerID == q.PartnerID).OrderBy(r => r.Name).Select(r => new { id = r.ResellerID, name = r.Name }).ToList(),
                });
            }
        }

        /// <summary>
        /// Events open for an activity: a partner's (userTypeId 2, userId the partner's id) or,
        /// for an employee (5), those of every partner; rejected ones are left out.
        /// </summary>
        static IResult Events(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                IEnumerable<PartnerEvent> events;
                if (q.userTypeId == 2)
                {
                    if (S.PartnerById(q.userId) == null) return Api.Fail("Partner not found.");
                    events = S.Events.Where(e => e.PartnerID == q.userId);
                }
                else
                {
                    var u = S.UserById(q.userId);
                    if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                    events = S.Events;
                }
                var list = events.Where(e => e.Status != 3).OrderByDescending(e => e.StartDate)
                    .Select(e => new { ID = e.EventID, EventName = e.ActivityNo + " - " + e.ActivityName }).ToList();
                return Api.Json(new { Status = "success", Message = "", EventDetails = list });
            }
        }

        /// <summary>Accounts of a partner (userTypeId 2), of a reseller (5), or the employee's own end customers (0).</summary>
        static IResult Accounts(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                IEnumerable<Account> list = q.userTypeId switch
                {
                    2 => S.Accounts.Where(a => a.PartnerID == q.userId && a.ResellerID == 0),
                    5 => S.Accounts.Where(a => a.ResellerID == q.userId),
                    _ => S.Accounts.Where(a => a.UserID == q.userId && a.PartnerID == 0 && a.ResellerID == 0),
                };
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ActivityTypeDetails = list.OrderBy(a => a.OrganisationName).Select(a => new { CustomerID = a.AccountID, Customer_Name = a.OrganisationName }).ToList(),
                });
            }
        }

        static IResult Contacts(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!S.Accounts.Any(a => a.AccountID == q.accountId)) return Api.Fail("Account not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ContactsDetails = S.Contacts.Where(c => c.AccountID == q.accountId).OrderBy(c => c.Name)
                        .Select(c => new { c.Contact_ID, Contact_Name = c.Name, Account_ID = c.AccountID, c.Designation, c.UserID }).ToList(),
                });
            }
        }

        static IResult Competitors()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    CompetaitorsDetails = S.Competitors.OrderBy(c => c.Name).Select(c => new { c.CompetitorId, c.Name }).ToList(),
                });
        }

        static IResult AddCompetitor(UserIdBody q)
        {
            if (q == null) return Api.BadRequest();
            var name = (q.CompetitorName ?? "").Trim();
            if (name.Length == 0) return Api.Fail("Please enter the competitor name.");
            lock (S.Sync)
            {
                if (S.Competitors.Any(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase)))
                    return Api.Fail("Competitor " + name + " already exists.");
                S.Competitors.Add(new Competitor { CompetitorId = Store.NextId(S.Competitors, c => c.CompetitorId), Name = name });
                return Api.Ok("Competitor " + name + " added.");
            }
        }

        static IResult Attendees()
        {
            lock (S.Sync)
            {
                var list = S.Users.Where(u => u.IsActive && (u.UserTypeID == 5 || u.UserTypeID == 2 || u.UserTypeID == 3))
                    .OrderBy(u => u.UserTypeID == 5 ? 0 : 1).ThenBy(u => u.UserName)
                    .Select(u => new
                    {
                        AttendeeTypeID = u.UserTypeID == 5 ? 1 : 2,
                        Is_Checked = false,
                        AttendeeID = u.UserID,
                        AttendeeType = u.UserTypeID == 5 ? "Employee" : "Partner",
                        AttendeeName = u.UserName,
                        EmailID = u.EmailID ?? "",
                        Phone = u.Phone ?? "",
                    }).ToList();
                return Api.Json(new { Status = "success", Message = "", AdditionalAttendee = list });
            }
        }

        // ---- Create an activity ----

        static bool TryDate(string s, out DateTime d)
        {
            d = default;
            if (string.IsNullOrWhiteSpace(s)) return false;
            try { d = LenientDateTimeConverter.Parse(s); return d.Year > 1900; }
            catch (JsonException) { return false; }
        }

        static IResult AddActivity(AddActivityBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.CreatedBy ?? 0);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Only an employee can create an activity.");
                var type = S.ActivityTypes.FirstOrDefault(t => t.ActivityType_Id == (q.activityTypeId ?? 0));
                if (type == null) return Api.Fail("Please select the activity type.");
                var sub = S.SubActivityTypes.FirstOrDefault(s => s.A_ID == (q.subActivityTypeId ?? 0));
                if (q.subActivityTypeId != null && (sub == null || sub.ActivityTypeID != type.ActivityType_Id))
                    return Api.Fail("The sub activity does not belong to " + type.ActivityType_Name + ".");
                if (sub == null && string.IsNullOrWhiteSpace(q.SubActivityName)) return Api.Fail("Please select the sub activity.");
                if (!TryDate(q.startDate, out var start) || !TryDate(q.endDate, out var end)) return Api.Fail("Please give the start and end dates.");
                if (end < start) return Api.Fail("The end date and time must not be before the start.");
                if (string.IsNullOrWhiteSpace(q.remarks)) return Api.Fail("Please enter the remarks.");
                if (q.partnerId != null && S.PartnerById(q.partnerId.Value) == null) return Api.Fail("Partner not found.");
                if (q.resellerId != null && !S.Resellers.Any(r => r.ResellerID == q.resellerId && (q.partnerId == null || r.PartnerID == q.partnerId)))
                    return Api.Fail("The reseller does not belong to the partner.");
                if (q.accountId != null && !S.Accounts.Any(a => a.AccountID == q.accountId)) return Api.Fail("Account not found.");
                if (q.contactId != null && !S.Contacts.Any(c => c.Contact_ID == q.contactId && c.AccountID == (q.accountId ?? 0)))
                    return Api.Fail("The contact does not belong to the account.");
                if (q.competitorId != null && !S.Competitors.Any(c => c.CompetitorId == q.competitorId)) return Api.Fail("Competitor not found.");

                var id = Store.NextId(S.Activities, a => a.ActivityID);
                var a = new Activity
                {
                    ActivityID = id,
                    ActivityNo = "ACT" + id.ToString("D4", CultureInfo.InvariantCulture),
                    UserID = u.UserID,
                    ActivityTypeID = type.ActivityType_Id,
                    SubActivityTypeID = sub?.A_ID ?? 0,
                    SubActivityName = sub == null ? q.SubActivityName.Trim() : null,
                    PartnerID = q.partnerId ?? 0,
                    ResellerID = q.resellerId ?? 0,
                    LeadID = q.leadId ?? 0,
                    AccountID = q.accountId ?? 0,
                    ContactID = q.contactId ?? 0,
                    CompetitorID = q.competitorId ?? 0,
                    EventID = q.eventId ?? 0,
                    AccountType = q.AccountType ?? 0,
                    PRorganisationName = q.PRorganisationName,
                    PRName = q.PRName,
                    PREmailID = q.PREmailID,
                    PRContactNo = q.PRContactNo,
                    PRAddress = q.PRAddress,
                    StartDate = start,
                    EndDate = end,
                    Status = 0,
                    Remarks = q.remarks.Trim(),
                    CreatedDate = DateTime.Now,
                    Attendees = (q.AdditionalAttendeesVMNewList ?? new List<AttendeeBody>())
                        .Select(x => new ActivityAttendee { AttendeeID = x.attendeeID, AttendeeTypeID = x.attendeeTypeId, AttendeeName = x.attendeeName, EmailID = x.emailID, Phone = x.phone }).ToList(),
                };
                S.Activities.Add(a);
                return Api.Ok("Activity " + a.ActivityNo + " created successfully.");
            }
        }

        // ---- Record an outcome: look-ups ----

        static IResult OutcomeStatuses(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var a = S.Activities.FirstOrDefault(x => x.ActivityID == q.ActivityID);
                if (a == null) return Api.Fail("Activity not found.");
                if (a.Status != 0) return Api.Fail("The outcome of " + a.ActivityNo + " is already recorded.");
                var list = S.OutcomeStatuses.Where(o => o.AppliesTo(a.SubActivityTypeID)).Select(o => new { o.StatusId, o.Status }).ToList();
                return Api.Json(new { Status = "success", Message = "", OutcomeDetails = list });
            }
        }

        static IResult OrderCategoryType()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    OrderTypeDetails = S.OrderTypes.Select(o => new { o.OrderTypeId, o.OrderType }).ToList(),
                    CategoryDetails = S.OpportunityCategories.Select(c => new { c.CategoryId, c.Category }).ToList(),
                    OpportunityTypeDetails = S.OpportunityTypes.Select(t => new { t.A_ID, t.OpportunityStatus }).ToList(),
                });
        }

        /// <summary>The products a user deals in: their ProductAssign names ("All products" or head office: all).</summary>
        static IResult UserProducts(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var assigned = (u.ProductAssign ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
                bool all = u.RoleID == 22 || assigned.Any(x => x.StartsWith("All", StringComparison.OrdinalIgnoreCase));
                var list = S.CatalogProducts.Where(p => all || assigned.Contains(p.ProductName, StringComparer.OrdinalIgnoreCase))
                    .Select(p => new { p.ProductID, p.ProductName, PID = p.ProductID }).ToList();
                return Api.Json(new { Status = "success", Message = list.Count == 0 ? "No product assigned." : "", Details = list });
            }
        }

        static IResult Products()
        {
            lock (S.Sync)
                return Api.Json(new { Status = "success", Message = "", Details = S.CatalogProducts.Select(p => new { p.ProductID, p.ProductName, PID = p.ProductID }).ToList() });
        }

        static IResult Models(ProductBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!S.CatalogProducts.Any(p => p.ProductID == q.ProductID)) return Api.Fail("Product not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    Details = S.CatalogModels.Where(m => m.ProductID == q.ProductID).Select(m => new { m.Id, m.Material_description }).ToList(),
                });
            }
        }

        static IResult SegmentsVerticals()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    SegmentDetails = S.Segments.Select(x => new { x.Segment_Name, x.Segment_id }).ToList(),
                    VerticalDetails = S.Verticals.Select(x => new { x.VerticalName, x.Vertical_ID }).ToList(),
                });
        }

        static IResult States()
        {
            lock (S.Sync)
                return Api.Json(new { Status = "success", Message = "", StateDetails = S.States.OrderBy(x => x.Statename).Select(x => new { x.Statename, x.StateID }).ToList() });
        }

        static IResult Cities(StateBody q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!S.States.Any(x => x.StateID == q.StateID)) return Api.Fail("State not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    CityDetails = S.Cities.Where(x => x.StateID == q.StateID).OrderBy(x => x.CityName).Select(x => new { x.CityName, x.CityID }).ToList(),
                });
            }
        }

        // ---- Record an outcome ----

        /// <summary>
        /// Multipart: the JSON part "ActivityOutcomeVM" and the files "file0", "file1"... Closes
        /// the activity with the outcome; a follow-up makes a new (child) activity; an order
        /// outcome (3) makes an opportunity with the products; a conversion (5) adds the new
        /// partner, reseller or end-customer account.
        /// </summary>
        static async Task<IResult> Outcome(HttpRequest r)
        {
            if (!r.HasFormContentType) return Api.BadRequest();
            var form = await r.ReadFormAsync();
            ActivityOutcomeRecord q;
            try { q = JsonSerializer.Deserialize<ActivityOutcomeRecord>(form["ActivityOutcomeVM"].ToString(), Api.Options); }
            catch (JsonException) { q = null; }
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var a = S.Activities.FirstOrDefault(x => x.ActivityID == (q.activityID ?? 0));
                if (a == null) return Api.Fail("Activity not found.");
                if (a.Status != 0) return Api.Fail("The outcome of " + a.ActivityNo + " is already recorded.");
                var u = S.UserById(q.UserID);
                if (u == null || !S.Team(u.UserID).Any(x => x.UserID == a.UserID)) return Api.Fail("You cannot record the outcome of " + a.ActivityNo + ".");
                var status = S.OutcomeStatuses.FirstOrDefault(o => o.StatusId == q.outComeStatusId);
                if (status == null || !status.AppliesTo(a.SubActivityTypeID)) return Api.Fail("Please select a valid activity status.");
                if (string.IsNullOrWhiteSpace(q.remarks)) return Api.Fail("Please enter the remarks.");
                if (!TryDate(q.startDate, out var start) || !TryDate(q.endDate, out var end)) return Api.Fail("Please give the start and end dates.");
                DateTime fStart = default, fEnd = default;
                bool followUp = !string.IsNullOrWhiteSpace(q.FolloupStartDate);
                if (followUp && (!TryDate(q.FolloupStartDate, out fStart) || !TryDate(q.FolloupEndDate, out fEnd) || fEnd < fStart))
                    return Api.Fail("Please give valid follow up dates.");
                var products = (q.AddOppotunityProductsVMList ?? new List<OutcomeProductLine>()).Where(p => !p.IsDeleted).ToList();
                if (q.outComeStatusId == 3)
                {
                    if (string.IsNullOrWhiteSpace(q.subjectTitle)) return Api.Fail("Please enter the subject title.");
                    if (products.Count == 0) return Api.Fail("Please add at least one product.");
                    if (products.Any(p => !S.CatalogModels.Any(m => m.Id == p.ModelNumberId && m.ProductID == p.productId)))
                        return Api.Fail("Product or model not found.");
                }

                foreach (var f in form.Files)
                {
                    var file = new StoredFile { ActivityID = a.ActivityID, FieldName = f.Name, FileName = Path.GetFileName(f.FileName?.Trim('"') ?? f.Name), Size = f.Length, ReceivedDate = DateTime.Now };
                    S.ActivityFiles.Add(file);
                    q.Files.Add(file.FileName);
                }
                q.RecordedDate = DateTime.Now;
                q.AddOppotunityProductsVMList = products;
                a.Outcome = q;
                a.Status = status.StatusId;

                var done = new List<string> { a.ActivityNo + " closed as " + status.Status };
                if (q.outComeStatusId == 3)
                {
                    var oid = Store.NextId(S.Opportunities, o => o.OpportunityID);
                    DateTime closure = TryDate(q.expectedClosureDate, out var c) ? c : DateTime.Today.AddDays(30);
                    var o = new Opportunity
                    {
                        OpportunityID = oid,
                        OpportunityNo = "OPP" + oid.ToString("D4", CultureInfo.InvariantCulture),
                        UserID = a.UserID,
                        ActivityID = a.ActivityID,
                        AccountID = a.AccountID,
                        ContactID = a.ContactID,
                        CustomerCategory = Category(a),
                        Subject = q.subjectTitle.Trim(),
                        StartDate = DateTime.Now,
                        ExpectedClosureDate = closure,
                        Status = "Open",
                        OrderTypeID = q.orderTypeId ?? 0,
                        CategoryID = q.categoryId ?? 0,
                        OpportunityTypeID = q.opportunityTypeId ?? 0,
                        Remarks = q.remarks.Trim(),
                        FollowUpStart = followUp ? fStart : null,
                        FollowUpEnd = followUp ? fEnd : null,
                        LastUpdated = DateTime.Now,
                    };
                    var nextLine = S.Opportunities.SelectMany(x => x.Products).Select(x => x.ProductDetailsId).DefaultIfEmpty(0).Max();
                    o.Products = products.Select(p => new OpportunityProduct
                    {
                        ProductDetailsId = ++nextLine,
                        ProductID = p.productId ?? 0,
                        ModelID = p.ModelNumberId ?? 0,
                        Quantity = p.quantity ?? 0,
                        ExpectedValue = p.expectedValue ?? 0,
                    }).ToList();
                    o.Quantity = o.Products.Sum(p => p.Quantity);
                    o.ExpectedValue = o.Products.Sum(p => p.ExpectedValue);
                    S.Opportunities.Add(o);
                    done.Add("opportunity " + o.OpportunityNo + " created");
                }
                if (q.outComeStatusId == 5 && !string.IsNullOrWhiteSpace(q.OrganisationName))
                    done.Add(ConvertParty(a, q));
                if (followUp)
                {
                    var id = Store.NextId(S.Activities, x => x.ActivityID);
                    var child = new Activity
                    {
                        ActivityID = id,
                        ActivityNo = "ACT" + id.ToString("D4", CultureInfo.InvariantCulture),
                        ParentActivityID = a.ActivityID,
                        UserID = a.UserID,
                        ActivityTypeID = a.ActivityTypeID,
                        SubActivityTypeID = a.SubActivityTypeID,
                        SubActivityName = a.SubActivityName,
                        PartnerID = a.PartnerID,
                        ResellerID = a.ResellerID,
                        LeadID = a.LeadID,
                        AccountID = a.AccountID,
                        ContactID = a.ContactID,
                        AccountType = a.AccountType,
                        PRorganisationName = a.PRorganisationName,
                        PRName = a.PRName,
                        PREmailID = a.PREmailID,
                        PRContactNo = a.PRContactNo,
                        StartDate = fStart,
                        EndDate = fEnd,
                        Remarks = "Follow up of " + a.ActivityNo + ": " + q.remarks.Trim(),
                        CreatedDate = DateTime.Now,
                    };
                    S.Activities.Add(child);
                    done.Add("follow up " + child.ActivityNo + " scheduled");
                }
                return Api.Ok("Outcome saved: " + string.Join(", ", done) + ".");
            }
        }

        /// <summary>A conversion: the new partner (radio 1, or sub-activity 4), reseller (2, or 5) or end-customer account (3).</summary>
        static string ConvertParty(Activity a, ActivityOutcomeRecord q)
        {
            int kind = q.UsertypeId ?? (a.SubActivityTypeID == 4 ? 1 : a.SubActivityTypeID == 5 ? 2 : q.SegmentId != null ? 3 : q.PartnerId != null ? 2 : 1);
            var name = q.OrganisationName.Trim();
            if (kind == 2 && q.PartnerId != null && S.PartnerById(q.PartnerId.Value) != null)
            {
                S.Resellers.Add(new Reseller { ResellerID = Store.NextId(S.Resellers, r => r.ResellerID), PartnerID = q.PartnerId.Value, Name = name });
                return "reseller " + name + " added";
            }
            if (kind == 3)
            {
                var acc = new Account
                {
                    AccountID = Store.NextId(S.Accounts, x => x.AccountID),
                    UserID = a.UserID,
                    Segment_id = q.SegmentId ?? 0,
                    Vertical_ID = q.VerticaltId ?? 0,
                    OrganisationName = name,
                    ContactName = q.Name,
                    EmailID = q.EmailId,
                    ContactNo = q.Phone,
                    GST = q.GST,
                    StateID = q.StateId ?? 0,
                    CityID = q.CityId ?? 0,
                    CreatedDate = DateTime.Now,
                };
                S.Accounts.Add(acc);
                return "account " + name + " added";
            }
            S.Partners.Add(new Partner { PartnerID = Store.NextId(S.Partners, p => p.PartnerID), PartnerName = name, StateID = q.StateId ?? 0 });
            return "partner " + name + " added";
        }
    }

    // ---- request bodies, as the app's classes serialise them ----

    /// <summary>The app's UserIdResult.</summary>
    internal class UserIdBody
    {
        public int userId { get; set; }
        public string UserName { get; set; }
        public int userTypeId { get; set; }
        public int accountId { get; set; }
        public int subActivityTypeID { get; set; }
        public string CompetitorName { get; set; }
        public int opportunityId { get; set; }
    }

    /// <summary>The app's ActivityType (only ActivityTypeID is set).</summary>
    internal class ActivityTypeBody { public int ActivityTypeID { get; set; } }

    /// <summary>The app's Partenr (only PartnerID is set).</summary>
    internal class PartnerBody { public int PartnerID { get; set; } }

    /// <summary>The app's Product (only ProductID is set).</summary>
    internal class ProductBody { public int ProductID { get; set; } }

    /// <summary>The app's State (only StateID is set).</summary>
    internal class StateBody { public int StateID { get; set; } }

    /// <summary>The app's TransferAccount (only AccountID is set).</summary>
    internal class AccountBody { public int AccountID { get; set; } }

    /// <summary>The app's AdditionalAttendeesVMNewList.</summary>
    internal class AttendeeBody
    {
        public int attendeeID { get; set; }
        public int attendeeTypeId { get; set; }
        public string attendeeName { get; set; }
        public string attendeeType { get; set; }
        public string phone { get; set; }
        public string emailID { get; set; }
    }

    /// <summary>The app's AddActivityRequest (dates as "dd/MM/yyyy HH:mm" or "dd MMM yyyy HH:mm").</summary>
    internal class AddActivityBody
    {
        public int? activityTypeId { get; set; }
        public int? subActivityTypeId { get; set; }
        public string SubActivityName { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string remarks { get; set; }
        public int? partnerId { get; set; }
        public int? resellerId { get; set; }
        public int? accountId { get; set; }
        public int? AccountType { get; set; }
        public int? contactId { get; set; }
        public int? leadId { get; set; }
        public int? competitorId { get; set; }
        public int? eventId { get; set; }
        public string PRorganisationName { get; set; }
        public string PRName { get; set; }
        public string PREmailID { get; set; }
        public string PRContactNo { get; set; }
        public string PRAddress { get; set; }
        public int? CreatedBy { get; set; }
        public List<AttendeeBody> AdditionalAttendeesVMNewList { get; set; }
    }
}

namespace QuadaRo.Server.Data
{
    public partial class Activity
    {
        public int ParentActivityID { get; set; }
        /// <summary>The sub activity typed when the type has no list (types 3 and 7).</summary>
        public string SubActivityName { get; set; }
        /// <summary>The radio: 1 partner, 2 reseller, 3 end customer (0 none).</summary>
        public int AccountType { get; set; }
        public int ResellerID { get; set; }
        public int AccountID { get; set; }
        public int ContactID { get; set; }
        public int CompetitorID { get; set; }
        public int EventID { get; set; }
        /// <summary>A new party met (organisation, contact, e-mail, mobile, address).</summary>
        public string PRorganisationName { get; set; }
        public string PRName { get; set; }
        public string PREmailID { get; set; }
        public string PRContactNo { get; set; }
        public string PRAddress { get; set; }
        public DateTime CreatedDate { get; set; }
        public List<ActivityAttendee> Attendees { get; set; } = new();
        public ActivityOutcomeRecord Outcome { get; set; }
    }

    /// <summary>A product line of an outcome (the app's AddOppotunityProductsVM).</summary>
    public class OutcomeProductLine
    {
        public int Index { get; set; }
        public int? productId { get; set; }
        public string productName { get; set; }
        public int? ModelNumberId { get; set; }
        public string modelNumberName { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public bool IsDeleted { get; set; }
    }

    public class ActivityKind
    {
        public int ActivityType_Id { get; set; }
        public string ActivityType_Name { get; set; }
        public string ActivityType_Description { get; set; }
    }

    public class SubActivityKind
    {
        public int A_ID { get; set; }
        public int ActivityTypeID { get; set; }
        public string SubActivityName { get; set; }
    }

    /// <summary>An outcome status: 1 completed, 2 cancelled, 3 order expected (opportunity), 4 follow up, 5 converted, 6 not interested.</summary>
    public class OutcomeStatusKind
    {
        public int StatusId { get; set; }
        public string Status { get; set; }
        /// <summary>The sub activities it applies to, e.g. "1,2,3" (0: none typed); empty: all.</summary>
        public string SubActivityTypes { get; set; } = "";

        public bool AppliesTo(int subActivityTypeId) =>
            string.IsNullOrWhiteSpace(SubActivityTypes) || QuadaRo.Server.Store.Codes(SubActivityTypes).Contains(subActivityTypeId);
    }

    public class OrderKind { public int OrderTypeId { get; set; } public string OrderType { get; set; } }

    public class OpportunityCategoryKind { public int CategoryId { get; set; } public string Category { get; set; } }

    public class OpportunityKind { public int A_ID { get; set; } public string OpportunityStatus { get; set; } }

    public class Reseller
    {
        public int ResellerID { get; set; }
        public int PartnerID { get; set; }
        public string Name { get; set; }
    }

    public class Competitor { public int CompetitorId { get; set; } public string Name { get; set; } }

    public class CatalogProduct { public int ProductID { get; set; } public string ProductName { get; set; } }

    public class CatalogModel
    {
        public int Id { get; set; }
        public int ProductID { get; set; }
        public string Material_description { get; set; }
    }

    public class SegmentKind { public int Segment_id { get; set; } public string Segment_Name { get; set; } }

    public class VerticalKind { public int Vertical_ID { get; set; } public string VerticalName { get; set; } }

    public class StateKind { public int StateID { get; set; } public string Statename { get; set; } }

    public class CityKind { public int CityID { get; set; } public int StateID { get; set; } public string CityName { get; set; } }

    public class ActivityAttendee
    {
        public int AttendeeID { get; set; }
        public int AttendeeTypeID { get; set; }
        public string AttendeeName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
    }

    public class StoredFile
    {
        public int ActivityID { get; set; }
        public string FieldName { get; set; }
        public string FileName { get; set; }
        public long Size { get; set; }
        public DateTime ReceivedDate { get; set; }
    }

    /// <summary>An activity's outcome: the app's ActivityOutcomeRequest as sent, with the names of the files received.</summary>
    public class ActivityOutcomeRecord
    {
        public long outComeStatusId { get; set; }
        public int UserID { get; set; }
        public long? activityID { get; set; }
        public long? activityTypeId { get; set; }
        public long? subActivityTypeId { get; set; }
        public long? competitorId { get; set; }
        public string CompetitorName { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string subjectTitle { get; set; }
        public int? orderTypeId { get; set; }
        public int? categoryId { get; set; }
        public string expectedClosureDate { get; set; }
        public int? opportunityTypeId { get; set; }
        public int? UsertypeId { get; set; }
        public string FolloupStartDate { get; set; }
        public string FolloupEndDate { get; set; }
        public string OrganisationName { get; set; }
        public string Name { get; set; }
        public string EmailId { get; set; }
        public string Phone { get; set; }
        public int? StateId { get; set; }
        public int? CityId { get; set; }
        public int? PartnerId { get; set; }
        public string GST { get; set; }
        public int? ProductId { get; set; }
        public string Proprietor { get; set; }
        public string PAN { get; set; }
        public string TIN { get; set; }
        public int? SegmentId { get; set; }
        public int? VerticaltId { get; set; }
        public int? ResellerId { get; set; }
        public string Address { get; set; }
        public int? footFall { get; set; }
        public string Mono { get; set; }
        public string Color { get; set; }
        public string remarks { get; set; }
        public List<OutcomeProductLine> AddOppotunityProductsVMList { get; set; }
        public List<string> Files { get; set; } = new();
        public DateTime RecordedDate { get; set; }
    }
}
