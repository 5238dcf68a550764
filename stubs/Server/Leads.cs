// Stand-in for the app's API server: the paths of leads (LeadManagement/...). A lead is added
// (stage 1, at head office), assigned for allocation (stage 2) or execution (stage 3), followed
// up and closed (won, lost or dropped) by its assignee. Request and reply names are those of the
// app's viewModel classes (LeadModel.cs, AddLead.cs, LeadAllocationExecutionViewModel.cs).
// Stages, status codes and whose leads a user sees are Store's (Store.cs), as the dashboards count them.
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public partial class Store
    {
        /// <summary>The lists the lead pages pick from (seed key "LeadMaster").</summary>
        public LeadMaster LeadMaster { get; set; } = new();
    }

    public static class LeadApi
    {
        static Store S => StubServer.Store;
        static LeadMaster M => S.LeadMaster;
        const string P = "/API/LeadManagement/";

        public static void Map(WebApplication app)
        {
            // Dashboard: three counts and the list behind each tile, by role.
            Func<Lead, bool> openAtHO = l => Store.EmployeeLeadIn(l, 4, "0"), allocation = l => Store.EmployeeLeadIn(l, 2, "0"),
                execution = l => Store.EmployeeLeadIn(l, 3, "0"), closedEmployee = l => Store.EmployeeLeadIn(l, 3, "2,3,4"),
                openPartner = l => Store.PartnerLeadIn(l, "0"), inProcessPartner = l => Store.PartnerLeadIn(l, "1"),
                closedPartner = l => Store.PartnerLeadIn(l, "2,3,4");
            app.MapPost(P + "LeadDashboardHOCount", async (HttpRequest r) => Counts(await Api.Body<UserIdRequest>(r), openAtHO, allocation, execution));
            app.MapPost(P + "LeadDashboardEmployeeCount", async (HttpRequest r) => Counts(await Api.Body<UserIdRequest>(r), allocation, execution, closedEmployee));
            app.MapPost(P + "LeadDashboardPartnerCount", async (HttpRequest r) => Counts(await Api.Body<UserIdRequest>(r), openPartner, inProcessPartner, closedPartner));
            foreach (var (path, tile) in new[] { ("BindLeadForOpenHO", openAtHO), ("BindLeadForAllocationHO", allocation), ("BindLeadForExecutionHO", execution),
                ("BindLeadForClosedEmployee", closedEmployee), ("BindLeadForOpenPartner", openPartner), ("BindLeadForInProcessPartner", inProcessPartner),
                ("BindLeadForClosedPartner", closedPartner) })
                app.MapPost(P + path, async (HttpRequest r) => TileList(await Api.Body<UserIdRequest>(r), tile));

            // Add a lead.
            app.MapGet(P + "LeadEnteryFormDetailBind", () => EntryLists());
            app.MapPost(P + "BindActivityNumber", async (HttpRequest r) => ActivityNumbers(await Api.Body<ActivityNoRequest>(r)));
            app.MapPost(P + "BindModel", async (HttpRequest r) => Models(await Api.Body<ProductRequest>(r)));
            app.MapPost(P + "BindCity", async (HttpRequest r) => Cities(await Api.Body<StateRequest>(r)));
            app.MapPost(P + "LeadEntry", async (HttpRequest r) => Entry(await Api.Body<LeadEntryRequest>(r)));

            // Searches.
            app.MapPost(P + "LeadAdvanceSearchFilterBindForEmployee", async (HttpRequest r) => EmployeeFilterLists(await Api.Body<UserIdRequest>(r)));
            app.MapPost(P + "LeadAdvanceSearchForEmployee", async (HttpRequest r) => EmployeeSearch(await Api.Body<EmployeeSearchRequest>(r)));
            app.MapGet(P + "LeadAdvanceSearchFilterBind", () => PartnerFilterLists());
            app.MapPost(P + "LeadAdvanceSearchForPartner", async (HttpRequest r) => PartnerSearch(await Api.Body<PartnerSearchRequest>(r)));

            // Assign for allocation or execution.
            app.MapPost(P + "BindingLeadDetailsAssignForAllocationExecution", async (HttpRequest r) => AssignDetails(await Api.Body<LeadIdTextRequest>(r)));
            app.MapGet(P + "ExecutorTypeRoleBind", () => Roles(M.ExecutorRoles));
            app.MapPost(P + "ExecutorNameBind", async (HttpRequest r) => ExecutorNames(await Api.Body<ExecutorNameRequest>(r)));
            app.MapGet(P + "BindingRegionAssignForAllocationExecution", () => Regions());
            app.MapGet(P + "AllocatorRoleBind", () => Roles(M.AllocatorRoles));
            app.MapPost(P + "AllocatorNameBind", async (HttpRequest r) => AllocatorNames(await Api.Body<AllocatorNameRequest>(r)));
            app.MapPost(P + "AssignLeadForAllocationExectionInsert", async (HttpRequest r) => Assign(await Api.Body<AssignRequest>(r)));

            // Follow up, close, history.
            app.MapPost(P + "LeadNextFollowupDetailsBind", async (HttpRequest r) => FollowupDetails(await Api.Body<LeadIdRequest>(r)));
            app.MapPost(P + "LeadCloseActivityProductBind", async (HttpRequest r) => FollowupLists(await Api.Body<LeadIdRequest>(r)));
            app.MapPost(P + "LeadCloseModelBind", async (HttpRequest r) => Models(await Api.Body<ProductRequest>(r)));
            app.MapPost(P + "InsertDetailsForNextFolloup", async (HttpRequest r) => SaveFollowup(await Api.Body<FollowupRequest>(r)));
            app.MapPost(P + "LeadHistory", async (HttpRequest r) => History(await Api.Body<LeadIdRequest>(r)));
        }

        // ---- names and rows ----

        /// <summary>The leads the dashboards count: those of the last 1200 days (CoreApi's window).</summary>
        static IEnumerable<Lead> Recent(IEnumerable<Lead> leads)
        {
            var from = DateTime.Now.AddDays(-1200);
            return leads.Where(l => l.CreatedDate >= from && l.CreatedDate <= DateTime.Now);
        }

        static Lead LeadById(int id) => S.Leads.FirstOrDefault(l => l.Lead_ID == id);
        static string Name(List<LeadItem> items, int id) => items.FirstOrDefault(i => i.ID == id)?.Name ?? "";
        static string UserName(int id) => id == 0 ? "Head Office" : S.UserById(id)?.UserName ?? "";
        static string RoleName(int id) => Name(M.Roles, id);
        static bool HeadOffice(User u) => u != null && u.UserTypeID == 5 && u.RoleID == 22;
        static string Stage(int process) => process == 1 ? "Open" : process == 2 ? "Allocation" : "Execution";
        static DateTime LastStep(Lead l) => l.Steps.Count > 0 ? l.Steps.Max(s => s.Date) : l.CreatedDate;
        /// <summary>The row button's caption: what the viewer does with the lead there.</summary>
        static string Caption(Lead l, User viewer) => Store.IsClosed(l) ? "More"
            : viewer.UserTypeID != 5 ? (l.LWFProcess_ID == 1 ? "View" : "Follow Up") : l.LWFProcess_ID == 3 ? "Follow Up" : "Assign";
        static string Color(Lead l) => Store.IsClosed(l) ? "#2F4461" : l.LWFProcess_ID == 1 ? "#3582DC" : "#6C8C43";

        /// <summary>A closing status: its store code, app code and name.</summary>
        static readonly (int Code, string Val, string Name)[] CloseStatuses = { (2, "W", "Win"), (3, "L", "Loss"), (4, "D", "Drop") };
        static string StatusName(Lead l) => Store.IsClosed(l) ? CloseStatuses.First(c => c.Code == l.Status).Name : "In Process";

        /// <summary>A row of the dashboard lists (OpenInprocessClosedResult).</summary>
        static object Row(Lead l, User viewer) => new
        {
            l.Lead_No, CompanyName = l.CompanyName ?? "", Mobile = l.Mobile ?? "", EmailID = l.EmailID ?? "",
            ProductName = Name(M.Products, l.Product_ID), LeadColor = Color(l), l.LWFProcess_ID, Text = Caption(l, viewer), l.Status,
            l.Lead_ID, l.Product_ID, l.StateID, AssignDate = Api.Day(LastStep(l)), Name = l.CustomerName ?? "",
        };

        /// <summary>A row of the search lists (LeadSearchResult).</summary>
        static object SearchRow(Lead l, User viewer) => new
        {
            l.AssignTo, l.Lead_ID, l.Product_ID, l.Lead_No, ProductName = Name(M.Products, l.Product_ID), CompanyName = l.CompanyName ?? "",
            ProductModel_ID = l.ProductModel_ID.ToString(CultureInfo.InvariantCulture), l.StateID,
            CompanyCustomerName = l.CompanyName + " (" + l.CustomerName + ")", CONFLICT = "N", l.LWFProcess_ID,
            ReassignLead = "", ReassignName = "", l.Status, l.CreatedDate,
            AssignByUserType = S.UserById(l.Steps.LastOrDefault()?.AssignBy ?? l.CreatedBy)?.UserTypeID ?? 0,
            l.Vertical_ID, Mobile = l.Mobile ?? "", LeadText = Caption(l, viewer), LeadColor = Color(l), AssignDate = Api.Day(LastStep(l)),
            Name = l.CustomerName ?? "", EmailID = l.EmailID ?? "",
        };

        /// <summary>The lead as the follow-up pages show it (LeadDetailforFollowUP).</summary>
        static object FollowupLead(Lead l) => new
        {
            EntryDate = Api.Day(l.CreatedDate), ProductID = l.Product_ID, ProductName = Name(M.Products, l.Product_ID),
            VerticalName = Name(M.Verticals, l.Vertical_ID), CompanyName = l.CompanyName ?? "", Mobile = l.Mobile ?? "",
            EmailID = l.EmailID ?? "", Address = "", Statename = Name(M.States, l.StateID), CityName = Name(M.Cities, l.CityID),
            l.ProductModel_ID, ModelNumber = l.ProductModel_ID == 0 ? null : Name(M.Models, l.ProductModel_ID),
            CustomerType = l.CustomerType_ID == 0 ? null : Name(M.CustomerTypes, l.CustomerType_ID), CustomerName = l.CustomerName ?? "",
            PhoneNo = l.PhoneNo ?? "", PIN = "", CustomerRemark = l.CustomerRemark ?? "", l.LWFProcess_ID, l.Lead_No,
            LeadSource = Name(M.LeadSources, l.LeadSource_ID),
            ActivityNo = S.Activities.FirstOrDefault(a => a.ActivityID == l.Activity_ID && l.Activity_ID != 0)?.ActivityNo,
        };

        static IResult NoLead() => Api.Fail("Lead not found.");

        // ---- dashboard ----

        static IResult Counts(UserIdRequest q, Func<Lead, bool> left, Func<Lead, bool> middle, Func<Lead, bool> right)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var leads = Recent(S.LeadsOf(u)).ToList();
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadCount = new { OpenLead = leads.Count(left), InProcessLead = leads.Count(middle), CloseLead = leads.Count(right) },
                    OpenLeadData = leads.Where(left).OrderByDescending(LastStep).Select(l => Row(l, u)).ToList(),
                });
            }
        }

        static IResult TileList(UserIdRequest q, Func<Lead, bool> tile)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var rows = Recent(S.LeadsOf(u)).Where(tile).OrderByDescending(LastStep).Select(l => Row(l, u)).ToList();
                return Api.Json(new { Status = rows.Count > 0 ? "success" : "failure", Message = rows.Count > 0 ? "" : "No record found.", AuthToken = (string)null, Result = rows });
            }
        }

        // ---- add a lead ----

        static IResult EntryLists()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadSourceData = M.LeadSources.Select(i => new { LeadSource_ID = i.ID, LeadSource = i.Name }).ToList(),
                    ProductCategory = Products(),
                    VerticalDetails = M.Verticals.Select(i => new
                    {
                        Vertical_ID = i.ID, VerticalName = i.Name, Role_ID = 0, Description = i.Name, IsDeleted = false, IsActive = true,
                        CreatedBy = 0, CreatedDate = new DateTime(2018, 4, 1), UpdateBy = (int?)null, UpdatedDate = (DateTime?)null,
                    }).ToList(),
                    CustomerTypeData = M.CustomerTypes.Select(i => new { CustomerTypeID = i.ID, CustomerType = i.Name }).ToList(),
                    StateData = M.States.Select(i => new { StateID = i.ID, State = i.Name }).ToList(),
                });
        }

        /// <summary>The lead source "Activity" offers the user's activities (a partner's: those with its firm).</summary>
        static IResult ActivityNumbers(ActivityNoRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var acts = Name(M.LeadSources, q.LeadSourceID) != "Activity" ? new List<Activity>()
                    : S.Activities.Where(a => u.UserTypeID == 5 ? a.UserID == u.UserID : a.PartnerID == u.PartnerID).OrderByDescending(a => a.StartDate).ToList();
                return Api.Json(new
                {
                    Status = "success",
                    Message = acts.Count == 0 ? "No activity for this lead source." : "",
                    AuthToken = (string)null,
                    Result = acts.Select(a => new
                    {
                        Id = a.ActivityID, a.ActivityNo, ProductID = 0, productname = "", LeadSourceId = q.LeadSourceID,
                        StateID = 0, Statename = "", CityID = 0, CityName = "",
                    }).ToList(),
                });
            }
        }

        static IResult Models(ProductRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var models = M.Models.Where(m => m.ParentID == q.ProductID).Select(m => new { Id = m.ID, ModelNumber = m.Name }).ToList();
                if (models.Count == 0) return Api.Fail("No model found for this product.");
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = models });
            }
        }

        static IResult Cities(StateRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AuthToken = (string)null,
                    Result = M.Cities.Where(c => c.ParentID == q.StateID).Select(c => new { CityID = c.ID, CityName = c.Name }).ToList(),
                });
        }

        static IResult Entry(LeadEntryRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.CREATEDBY);
                if (u == null) return Api.Fail("User not found.");
                if (!u.IsAddLead) return Api.Fail("You are not allowed to add leads.");
                bool Known(List<LeadItem> items, int id) => items.Any(i => i.ID == id);
                bool Missing(string s) => string.IsNullOrWhiteSpace(s);
                var problem =
                    !Known(M.CustomerTypes, q.CUSTOMERTYPE_ID) ? "Please select customer type."
                    : Missing(q.CUSTOMERNAME) ? "Please enter name."
                    : !Known(M.LeadSources, q.LEADSOURCE_ID) ? "Please select lead source."
                    : !Known(M.Products, q.PRODUCT_ID) ? "Please select product."
                    : q.PRODUCTMODEL_ID != 0 && !M.Models.Any(m => m.ID == q.PRODUCTMODEL_ID && m.ParentID == q.PRODUCT_ID) ? "Please select a model of the product."
                    : !Known(M.Verticals, q.VERTICAL_ID) ? "Please select vertical."
                    : !Known(M.States, q.STATEID) ? "Please select state."
                    : !M.Cities.Any(c => c.ID == q.CITYID && c.ParentID == q.STATEID) ? "Please select city."
                    : Missing(q.COMPANYNAME) ? "Please enter organization name."
                    : Missing(q.EMAILID) ? "Please enter email ID."
                    : Missing(q.MOBILE) ? "Please enter mobile no."
                    : null;
                if (problem != null) return Api.Fail(problem);
                var id = Store.NextId(S.Leads, l => l.Lead_ID);
                var now = DateTime.Now;
                var lead = new Lead
                {
                    Lead_ID = id, Lead_No = "L" + id, PartnerID = u.UserTypeID == 5 ? 0 : u.PartnerID, CreatedBy = u.UserID,
                    LWFProcess_ID = 1, Status = 0, CreatedDate = now, Product_ID = q.PRODUCT_ID, Vertical_ID = q.VERTICAL_ID,
                    StateID = q.STATEID, CityID = q.CITYID, CustomerName = q.CUSTOMERNAME.Trim(), CompanyName = q.COMPANYNAME.Trim(),
                    Mobile = q.MOBILE.Trim(), EmailID = q.EMAILID.Trim(), LeadSource_ID = q.LEADSOURCE_ID, Activity_ID = q.ACTIVITY_ID,
                    ProductModel_ID = q.PRODUCTMODEL_ID, CustomerType_ID = q.CUSTOMERTYPE_ID, PhoneNo = q.PHONENO ?? "", Url = q.URL ?? "",
                    CustomerRemark = q.CUSTOMERREMARK ?? "",
                };
                lead.Steps.Add(new LeadStep { Date = now, AssignBy = u.UserID, AssignTo = 0, LWFProcess_ID = 1 });
                S.Leads.Add(lead);
                return Api.Json(new { Status = "success", Message = "Lead saved successfully.", AuthToken = (string)null, Result = lead.Lead_No });
            }
        }

        // ---- searches ----

        static object Verticals() => M.Verticals.Select(i => new { Vertical_ID = i.ID, VerticalName = i.Name }).ToList();
        static object Products() => M.Products.Select(i => new { ProductID = i.ID, ProductName = i.Name }).ToList();

        /// <summary>An employee's status values (Store.StageOfStatusValue); the app sends "Closed" with "2,3,4", "Execution" with "0", others with "5".</summary>
        static readonly (int Value, string Name)[] EmployeeStatuses = { (4, "Open"), (2, "Allocation"), (3, "Execution"), (3, "Closed") };

        /// <summary>A partner's status names and the final-status codes they stand for (Store.PartnerFinalStatus).</summary>
        static readonly (int Value, string Name, string Codes)[] PartnerStatuses = { (0, "Open", "0"), (1, "In Process", "1"), (2, "Closed", "2,3,4") };

        static IResult EmployeeFilterLists(UserIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                var employees = (HeadOffice(u) ? S.Users.Where(x => x.UserTypeID == 5 && x.IsActive) : S.Team(u.UserID)).OrderBy(x => x.UserName);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    EmployeeBind = employees.Select(x => new { x.UserID, x.UserName }).ToList(),
                    PartnerBInd = S.Partners.Select(p => new
                    {
                        p.PartnerID, OrgName = p.PartnerName,
                        UserID = S.Users.FirstOrDefault(x => x.PartnerID == p.PartnerID && x.UserTypeID == 2)?.UserID.ToString(CultureInfo.InvariantCulture) ?? "",
                    }).ToList(),
                    VerticalBind = Verticals(),
                    ProductBind = Products(),
                    StatusBind = EmployeeStatuses.Select(x => new { Status_Value = x.Value, Statue_Name = x.Name }).ToList(),
                });
            }
        }

        static IResult PartnerFilterLists()
        {
            lock (S.Sync)
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    VerticalBind = Verticals(),
                    ProductBind = Products(),
                    StatusBind = PartnerStatuses.Select(x => new { Status_Value = x.Value, Statue_Name = x.Name }).ToList(),
                });
        }

        /// <summary>Created in the request's days (whole days), of its product and vertical (0 any), with its text in the lead number.</summary>
        static IEnumerable<Lead> Match(IEnumerable<Lead> leads, DateTime from, DateTime to, int product, int vertical, int state, string text)
        {
            text = (text ?? "").Trim();
            return leads.Where(l => l.CreatedDate.Date >= from.Date && l.CreatedDate.Date <= to.Date
                                 && (product == 0 || l.Product_ID == product) && (vertical == 0 || l.Vertical_ID == vertical)
                                 && (state == 0 || l.StateID == state)
                                 && (text.Length == 0 || (l.Lead_No ?? "").Contains(text, StringComparison.OrdinalIgnoreCase)));
        }

        static IResult Found(IEnumerable<Lead> leads, User viewer)
        {
            var rows = leads.OrderByDescending(l => l.CreatedDate).Select(l => SearchRow(l, viewer)).ToList();
            return Api.Json(new { Status = rows.Count > 0 ? "success" : "failure", Message = rows.Count > 0 ? "" : "No record found.", AuthToken = (string)null, Result = rows });
        }

        /// <summary>
        /// The leads of the employee picked (uid; one of the searcher's team, or anyone for head
        /// office), of the partner picked (its user's id), at the stage of Status (0 any) whose
        /// status is in FinalStatus ("5": any).
        /// </summary>
        static IResult EmployeeSearch(EmployeeSearchRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var me = S.UserById(q.EMPID);
                if (me == null || me.UserTypeID != 5) return Api.Fail("Employee not found.");
                var of = int.TryParse(q.uid, out var uid) ? S.UserById(uid) : me;
                if (of == null || (of != me && !HeadOffice(me) && !S.Team(me.UserID).Contains(of)))
                    return Api.Fail("You can search only your team's leads.");
                int partnerId = int.TryParse(q.PartnerID, out var pu) ? S.UserById(pu)?.PartnerID ?? -1 : 0;
                bool anyStatus = Store.Codes(q.FinalStatus).Contains(5);
                var leads = Match(S.LeadsOf(of), q.FromDate, q.ToDate, q.productid, q.VerticalID, 0, q.LeadNo)
                    .Where(l => partnerId == 0 || l.PartnerID == partnerId)
                    .Where(l => anyStatus ? q.Status == 0 || l.LWFProcess_ID == Store.StageOfStatusValue(q.Status) : Store.EmployeeLeadIn(l, q.Status, q.FinalStatus));
                return Found(leads, me);
            }
        }

        /// <summary>The partner's leads with the status name asked ("--ALL--": any status); the dashboard tiles send the same codes in FinalStatus.</summary>
        static IResult PartnerSearch(PartnerSearchRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID == 5) return Api.Fail("Partner not found.");
                var codes = PartnerStatuses.FirstOrDefault(s => string.Equals(s.Name, (q.Status ?? "").Trim(), StringComparison.OrdinalIgnoreCase)).Codes;
                var leads = Match(S.LeadsOf(u), q.FromDate, q.ToDate, q.productid, q.VerticalID, q.stateid, q.Leadtext)
                    .Where(l => codes == null || Store.PartnerLeadIn(l, codes));
                return Found(leads, u);
            }
        }

        // ---- assign ----

        static IResult AssignDetails(LeadIdTextRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = int.TryParse(q.LeadID, out var id) ? LeadById(id) : null;
                if (l == null) return NoLead();
                var start = LastStep(l);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AuthToken = (string)null,
                    Result = new
                    {
                        LEAD_ID = l.Lead_ID, S_DATE = Api.Day(start), E_DATE = Api.Day(start.AddDays(7)),
                        REMAIN_DATE = (int)Math.Ceiling((start.AddDays(7) - DateTime.Now).TotalDays), l.Lead_No,
                        ProductName = Name(M.Products, l.Product_ID), EntryDate = Api.Day(l.CreatedDate), Statename = Name(M.States, l.StateID),
                        Cityname = Name(M.Cities, l.CityID), CustomerRemarks = l.CustomerRemark ?? "",
                        CompanyCustomerName = l.CustomerName + " (" + l.CompanyName + ")",
                    },
                });
            }
        }

        static IResult Roles(List<int> roles)
        {
            lock (S.Sync)
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = roles.Select(r => new { RoleID = r, RoleName = RoleName(r) }).ToList() });
        }

        static IResult Regions()
        {
            lock (S.Sync)
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = M.Regions.Select(r => new { RegionID = r.ID, RegionName = r.Name }).ToList() });
        }

        /// <summary>Active users of a role who work in a region (a partner: its own user, not a sub-user).</summary>
        static IEnumerable<User> InRegion(int role, IEnumerable<LeadItem> regions) =>
            S.Users.Where(u => u.IsActive && u.RoleID == role && u.UserTypeID != 3 && regions.Any(r => r.UserIDs.Contains(u.UserID)));

        static bool Sells(User u, int productId)
        {
            var products = u.ProductAssign ?? "";
            return products.Length == 0 || products.Contains("All products", StringComparison.OrdinalIgnoreCase)
                || products.Contains(Name(M.Products, productId), StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Users of the executor role working in the lead's state's region and selling its product.</summary>
        static IResult ExecutorNames(ExecutorNameRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!M.ExecutorRoles.Contains(q.EXECUTORTypeID)) return Api.Fail("Please select executor role.");
                var regionId = M.States.FirstOrDefault(s => s.ID == q.StateID)?.ParentID ?? 0;
                var names = InRegion(q.EXECUTORTypeID, M.Regions.Where(r => r.ID == regionId)).Where(u => Sells(u, q.PRODUCTID))
                    .Select(u => new
                    {
                        u.UserID, POrganisationName = u.UserTypeID == 2 ? u.UserName + " (" + S.PartnerById(u.PartnerID)?.PartnerName + ")" : u.UserName,
                        ROLEID = u.RoleID, PRODUCTID = q.PRODUCTID.ToString(CultureInfo.InvariantCulture),
                    }).ToList();
                return Api.Json(new { Status = "success", Message = names.Count == 0 ? "No executor found." : "", AuthToken = (string)null, Result = names });
            }
        }

        /// <summary>Users of the allocator role in the region picked (sent as StateID), other than the one assigning.</summary>
        static IResult AllocatorNames(AllocatorNameRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (!M.AllocatorRoles.Contains(q.AssignToRoleId)) return Api.Fail("Please select allocator role.");
                int.TryParse(q.StateID, out var regionId);
                var names = InRegion(q.AssignToRoleId, M.Regions.Where(r => r.ID == regionId)).Where(u => u.UserID != q.AssignFromUserID && Sells(u, q.ProductId))
                    .Select(u => new { u.UserName, u.UserID, RegionID = regionId.ToString(CultureInfo.InvariantCulture) }).ToList();
                return Api.Json(new { Status = "success", Message = names.Count == 0 ? "No allocator found." : "", AuthToken = (string)null, Result = names });
            }
        }

        /// <summary>
        /// Head office assigns a new lead; the allocator it went to (or head office) assigns an
        /// allocated one. Allocation goes to an allocator role, execution to an executor role. A
        /// lead handed to a partner for execution becomes that partner's.
        /// </summary>
        static IResult Assign(AssignRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = int.TryParse(q.Lead_ID, out var id) ? LeadById(id) : null;
                if (l == null) return NoLead();
                var by = S.UserById(q.AssignBy);
                if (by == null) return Api.Fail("User not found.");
                if (Store.IsClosed(l)) return Api.Fail("This lead is already closed.");
                if (l.LWFProcess_ID == 3) return Api.Fail("This lead is already in execution.");
                if (!(HeadOffice(by) || (l.LWFProcess_ID == 2 && l.AssignTo == by.UserID)))
                    return Api.Fail("You are not allowed to assign this lead.");
                if (q.LWFProcess_ID != 2 && q.LWFProcess_ID != 3) return Api.Fail("Please choose allocation or execution.");
                var roles = q.LWFProcess_ID == 2 ? M.AllocatorRoles : M.ExecutorRoles;
                var to = S.UserById(q.AssignTo);
                if (to == null || !to.IsActive || to.UserTypeID == 3 || to.RoleID != q.AssigntoRole || !roles.Contains(to.RoleID))
                    return Api.Fail(q.LWFProcess_ID == 2 ? "Please select allocator name." : "Please select executor name.");
                l.LWFProcess_ID = q.LWFProcess_ID;
                l.AssignTo = to.UserID;
                l.Status = 0;
                if (to.UserTypeID == 2) l.PartnerID = to.PartnerID;
                l.Steps.Add(new LeadStep { Date = DateTime.Now, AssignBy = by.UserID, AssignTo = to.UserID, LWFProcess_ID = q.LWFProcess_ID, Remarks = q.Remarks ?? "" });
                return Api.Json(new { Status = "success", Message = "Lead assigned successfully.", AuthToken = (string)null, Result = l.Lead_ID });
            }
        }

        // ---- follow up and close ----

        static IResult FollowupDetails(LeadIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = LeadById(q.LeadID);
                if (l == null) return NoLead();
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadDetails = FollowupLead(l),
                    FollowupDetails = l.Followups.OrderBy(f => f.Date).Select(f => new
                    {
                        leadid = l.Lead_ID, Followupdate = Api.Day(f.NextDate), ActivityName = Name(M.FollowupActivities, f.ActivityID), f.Remark,
                    }).ToList(),
                });
            }
        }

        static IResult FollowupLists(LeadIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = LeadById(q.LeadID);
                if (l == null) return NoLead();
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    // Win first: the form takes the sold-item path for the first status.
                    LeadStatus = CloseStatuses.Select((c, i) => new { ST_Id = i + 1, Statue_Name = c.Name, Status_Value = c.Code, StatusVal = c.Val }).ToList(),
                    ActivityDetails = M.FollowupActivities.Select(a => new { a.ID, ActivityName = a.Name }).ToList(),
                    ProductDetails = M.Products.Select(p => new { Product_ID = p.ID, ProductName = p.Name }).ToList(),
                    LeadDetails = FollowupLead(l),
                });
            }
        }

        /// <summary>
        /// "P" adds a follow-up, "C" closes the lead (W won: the product, model, units and amount
        /// sold; L lost, D dropped). Only the lead's assignee, its partner or head office may.
        /// </summary>
        static IResult SaveFollowup(FollowupRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = LeadById(q.LeadID);
                if (l == null) return NoLead();
                var u = S.UserById(q.userid);
                if (u == null) return Api.Fail("User not found.");
                if (Store.IsClosed(l)) return Api.Fail("This lead is already closed.");
                if (l.LWFProcess_ID < 2) return Api.Fail("This lead is not assigned yet.");
                if (!(l.AssignTo == u.UserID || HeadOffice(u) || (u.UserTypeID != 5 && u.PartnerID == l.PartnerID)))
                    return Api.Fail("You are not allowed to follow up this lead.");
                var now = DateTime.Now;
                if (q.Lead_status == "P")
                {
                    if (!M.FollowupActivities.Any(a => a.ID == q.ActivityId)) return Api.Fail("Please select lead activity.");
                    if (string.IsNullOrWhiteSpace(q.Remark)) return Api.Fail("Please enter remark.");
                    if (q.Followupdate.Date < DateTime.Today) return Api.Fail("The follow-up date cannot be in the past.");
                    l.Followups.Add(new LeadFollowup { Date = now, UserID = u.UserID, ActivityID = q.ActivityId, NextDate = q.Followupdate.Date, Remark = q.Remark.Trim() });
                    return Api.Json(new { Status = "success", Message = "Follow up saved successfully." });
                }
                if (q.Lead_status != "C") return Api.BadRequest();
                var status = CloseStatuses.FirstOrDefault(c => c.Val == q.LeadStatus);
                if (status.Val == null) return Api.Fail("Please select lead status.");
                var closing = new LeadClosing
                {
                    Date = now, UserID = u.UserID, StatusVal = status.Val, Remark = q.Remark ?? "", Comment = q.Comment ?? "",
                    Brand_Name = q.Brand_Name ?? "", No_of_Units = "", Amount = "",
                };
                if (status.Val == "W")
                {
                    int.TryParse(q.Product_Category, out var product);
                    int.TryParse(q.Actual_Model_No, out var model);
                    if (!M.Products.Any(p => p.ID == product)) return Api.Fail("Please select category.");
                    if (!M.Models.Any(m => m.ID == model && m.ParentID == product)) return Api.Fail("Please select model.");
                    if (!int.TryParse(q.No_of_Units, NumberStyles.None, CultureInfo.InvariantCulture, out var units) || units <= 0)
                        return Api.Fail("Please enter the number of units sold.");
                    if (!decimal.TryParse(q.Amount, NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out var amount) || amount <= 0)
                        return Api.Fail("Please enter the amount.");
                    closing.ProductID = product;
                    closing.ModelID = model;
                    closing.No_of_Units = units.ToString(CultureInfo.InvariantCulture);
                    closing.Amount = amount.ToString("0.##", CultureInfo.InvariantCulture);
                    closing.Non_KM = q.Non_KM == "Y" ? q.Non_KM_Detail ?? "" : "";
                    closing.Consumable = q.Consumable == "Y" ? q.Consumable_Detail ?? "" : "";
                }
                l.Status = status.Code;
                l.Closing = closing;
                return Api.Json(new { Status = "success", Message = "Lead closed successfully." });
            }
        }

        // ---- history ----

        static IResult History(LeadIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var l = LeadById(q.LeadID);
                if (l == null) return NoLead();
                var c = l.Closing;
                var engagement = l.Followups.OrderBy(f => f.Date).Select(f => new
                {
                    Lead_status = Name(M.FollowupActivities, f.ActivityID), LeadFollowup = Api.Day(f.NextDate), Status = "In Process",
                    No_of_Units = "", Amount = "", Comment = f.Remark, LeadId = l.Lead_ID, Date = Api.Day(f.Date),
                }).ToList();
                if (c != null && Store.IsClosed(l))
                    engagement.Add(new
                    {
                        Lead_status = "Closed", LeadFollowup = "", Status = StatusName(l), c.No_of_Units, c.Amount,
                        Comment = c.Comment.Length > 0 ? c.Comment : c.Remark, LeadId = l.Lead_ID, Date = Api.Day(c.Date),
                    });
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadDetails = new
                    {
                        ProductName = Name(M.Products, l.Product_ID), VerticalName = Name(M.Verticals, l.Vertical_ID), CompanyName = l.CompanyName ?? "",
                        Mobile = l.Mobile ?? "", EmailID = l.EmailID ?? "", Address = "", Statename = Name(M.States, l.StateID), l.Lead_No,
                        CityName = Name(M.Cities, l.CityID), ModelNumber = l.ProductModel_ID == 0 ? null : Name(M.Models, l.ProductModel_ID),
                        CustomerType = l.CustomerType_ID == 0 ? null : Name(M.CustomerTypes, l.CustomerType_ID), CustomerName = l.CustomerName ?? "",
                        PhoneNo = l.PhoneNo ?? "", PIN = "", CustomerRemark = l.CustomerRemark ?? "", l.LWFProcess_ID, Url = l.Url ?? "",
                        Date = Api.Day(l.CreatedDate),
                    },
                    LeadStatusHistory = l.Steps.OrderBy(s => s.Date).Select(s => new
                    {
                        LeadProcess_ID = s.LWFProcess_ID, l.Lead_ID, ASSBY_USER = UserName(s.AssignBy), PRODUCTNAME = Name(M.Products, l.Product_ID),
                        ASSBY_ROLE = RoleName(S.UserById(s.AssignBy)?.RoleID ?? 0), ASSIGNTO = s.AssignTo,
                        ASSIGNTOUSERTYPE = S.UserById(s.AssignTo)?.UserTypeID ?? 0, ASSTO_USER = UserName(s.AssignTo),
                        ASSTO_ROLE = s.AssignTo == 0 ? RoleName(22) : RoleName(S.UserById(s.AssignTo)?.RoleID ?? 0), PRODUCT_ID = l.Product_ID,
                        CreatedDate = Api.Day(s.Date), LEAD_STATUS = Stage(s.LWFProcess_ID),
                    }).ToList(),
                    LeadCloseDate = c == null || !Store.IsClosed(l) ? null : new
                    {
                        LeadStatus = StatusName(l), c.No_of_Units, c.Amount, c.Brand_Name, c.Comment, ClosingDate = Api.Day(c.Date),
                    },
                    LeadCloseHistory = engagement,
                });
            }
        }

        // ---- request bodies, as the app's classes serialise them ----

        /// <summary>LeadDashBoardHOSend, SendDataForSearch.</summary>
        class UserIdRequest { public int UserID { get; set; } public int PartnerID { get; set; } }
        class ActivityNoRequest { public int LeadSourceID { get; set; } public int UserID { get; set; } }
        /// <summary>ModelNoSendData (ProductId), BindModelNoSendData (ProductID).</summary>
        class ProductRequest { public int ProductID { get; set; } }
        class StateRequest { public int StateID { get; set; } }
        /// <summary>LeadFolloUpSendData, LeadFolloupSendData.</summary>
        class LeadIdRequest { public int LeadID { get; set; } }
        /// <summary>LeadManagementSendParameterForAllocationExecution.</summary>
        class LeadIdTextRequest { public string LeadID { get; set; } }

        /// <summary>LeadInsertData.</summary>
        class LeadEntryRequest
        {
            public string ENTRYDATE { get; set; }
            public int CREATEDBY { get; set; }
            public int LEADSOURCE_ID { get; set; }
            public int ACTIVITY_ID { get; set; }
            public int PRODUCT_ID { get; set; }
            public int VERTICAL_ID { get; set; }
            public string COMPANYNAME { get; set; }
            public string MOBILE { get; set; }
            public string EMAILID { get; set; }
            public int STATEID { get; set; }
            public int CITYID { get; set; }
            public int PRODUCTMODEL_ID { get; set; }
            public int CUSTOMERTYPE_ID { get; set; }
            public string CUSTOMERNAME { get; set; }
            public string PHONENO { get; set; }
            public string CUSTOMERREMARK { get; set; }
            public string URL { get; set; }
        }

        /// <summary>LeadSearchDataSend.</summary>
        class EmployeeSearchRequest
        {
            public string uid { get; set; }
            public string PartnerID { get; set; }
            public int productid { get; set; }
            public string LeadNo { get; set; }
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
            public int VerticalID { get; set; }
            public int Status { get; set; }
            public string FinalStatus { get; set; }
            public int EMPID { get; set; }
        }

        /// <summary>LeadSearchDataSendPartner.</summary>
        class PartnerSearchRequest
        {
            public int UserID { get; set; }
            public int productid { get; set; }
            public int stateid { get; set; }
            public int UserType { get; set; }
            public int VerticalID { get; set; }
            public string Status { get; set; }
            public string Leadtext { get; set; }
            public string FinalStatus { get; set; }
            public DateTime FromDate { get; set; }
            public DateTime ToDate { get; set; }
        }

        /// <summary>LeadExecutorNameSendParameter.</summary>
        class ExecutorNameRequest { public int AssignForID { get; set; } public int EXECUTORTypeID { get; set; } public int PRODUCTID { get; set; } public int StateID { get; set; } }

        /// <summary>LeadAllocatorNameSend (StateID carries the region).</summary>
        class AllocatorNameRequest
        {
            public int AssignToRoleId { get; set; }
            public int ProductId { get; set; }
            public string StateID { get; set; }
            public int AssignFromUserID { get; set; }
            public int AssignFromRoleID { get; set; }
        }

        /// <summary>LeadAssignForAllocationExecuyionInsertSend.</summary>
        class AssignRequest
        {
            public int LWFProcess_ID { get; set; }
            public string Lead_ID { get; set; }
            public int AssignbyRoleID { get; set; }
            public int AssignBy { get; set; }
            public int AssignbyUserType { get; set; }
            public int AssignTo { get; set; }
            public int AssigntoRole { get; set; }
            public int Assigntousertype { get; set; }
            public string Remarks { get; set; }
        }

        /// <summary>LeadFollowUPSendData.</summary>
        class FollowupRequest
        {
            public int LeadID { get; set; }
            public string Lead_status { get; set; }
            public int ActivityId { get; set; }
            public DateTime Followupdate { get; set; }
            public string Remark { get; set; }
            public int userid { get; set; }
            public int usertype { get; set; }
            public int roleid { get; set; }
            public string LeadStatus { get; set; }
            public string No_of_Units { get; set; }
            public string Product_Category { get; set; }
            public string Actual_Model_No { get; set; }
            public string Amount { get; set; }
            public string Non_KM { get; set; }
            public string Non_KM_Detail { get; set; }
            public string Consumable { get; set; }
            public string Consumable_Detail { get; set; }
            public string Brand_Name { get; set; }
            public string Comment { get; set; }
        }
    }
}

namespace QuadaRo.Server.Data
{
    public partial class Lead
    {
        public int LeadSource_ID { get; set; }
        public int Activity_ID { get; set; }
        public int ProductModel_ID { get; set; }
        public int CustomerType_ID { get; set; }
        public string PhoneNo { get; set; }
        public string Url { get; set; }
        public string CustomerRemark { get; set; }
        /// <summary>Its creation (stage 1, to head office) and each assignment, in order.</summary>
        public List<LeadStep> Steps { get; set; } = new();
        public List<LeadFollowup> Followups { get; set; } = new();
        /// <summary>Set when the lead is closed (Status 2, 3 or 4).</summary>
        public LeadClosing Closing { get; set; }
    }

    public class LeadStep
    {
        public DateTime Date { get; set; }
        public int AssignBy { get; set; }
        /// <summary>0: head office.</summary>
        public int AssignTo { get; set; }
        public int LWFProcess_ID { get; set; }
        public string Remarks { get; set; } = "";
    }

    public class LeadFollowup
    {
        public DateTime Date { get; set; }
        public int UserID { get; set; }
        public int ActivityID { get; set; }
        public DateTime NextDate { get; set; }
        public string Remark { get; set; }
    }

    public class LeadClosing
    {
        public DateTime Date { get; set; }
        public int UserID { get; set; }
        /// <summary>W won, L lost, D dropped.</summary>
        public string StatusVal { get; set; }
        public int ProductID { get; set; }
        public int ModelID { get; set; }
        public string No_of_Units { get; set; } = "";
        public string Amount { get; set; } = "";
        public string Brand_Name { get; set; } = "";
        public string Comment { get; set; } = "";
        public string Remark { get; set; } = "";
        public string Non_KM { get; set; } = "";
        public string Consumable { get; set; } = "";
    }

    /// <summary>The lists the lead pages pick from.</summary>
    public class LeadMaster
    {
        public List<LeadItem> LeadSources { get; set; } = new();
        public List<LeadItem> CustomerTypes { get; set; } = new();
        public List<LeadItem> Products { get; set; } = new();
        /// <summary>ParentID: the product.</summary>
        public List<LeadItem> Models { get; set; } = new();
        public List<LeadItem> Verticals { get; set; } = new();
        /// <summary>UserIDs: the employees and partners working in the region.</summary>
        public List<LeadItem> Regions { get; set; } = new();
        /// <summary>ParentID: the region.</summary>
        public List<LeadItem> States { get; set; } = new();
        /// <summary>ParentID: the state.</summary>
        public List<LeadItem> Cities { get; set; } = new();
        public List<LeadItem> Roles { get; set; } = new();
        public List<int> ExecutorRoles { get; set; } = new();
        public List<int> AllocatorRoles { get; set; } = new();
        public List<LeadItem> FollowupActivities { get; set; } = new();
    }

    public class LeadItem
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public int ParentID { get; set; }
        public List<int> UserIDs { get; set; } = new();
    }
}
