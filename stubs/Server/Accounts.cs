// Stand-in for the app's API server: the paths of Prime CRM accounts, contacts and opportunities.
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public partial class Store
    {
        public List<Account> Accounts { get; set; } = new();
        public List<Contact> Contacts { get; set; } = new();
    }

    public static class AccountApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
            ActivityApi.AccountChart = AccountChart;
            app.MapPost("/API/PrimeCRM/LeadDetailsForAccount", async (HttpRequest r) => LeadForAccount(await Api.Body<LeadIdRequest>(r)));
            app.MapPost("/API/PrimeCRM/AccountCreate", async (HttpRequest r) => CreateAccount(await Api.Body<AddAccountRequest>(r)));
            app.MapPost("/API/PrimeCRM/ADDContact", async (HttpRequest r) => AddContact(await Api.Body<AddContactRequest>(r)));
            app.MapPost("/API/PrimeCRM/AccountwiseContactBind", async (HttpRequest r) => AccountContacts(await Api.Body<TransferRequest>(r)));
            app.MapPost("/API/PrimeCRM/AccountTransfer", async (HttpRequest r) => Transfer(await Api.Body<TransferRequest>(r)));
            app.MapPost("/API/PrimeCRM/ManageAccountList", async (HttpRequest r) => AccountList(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/ContactBind", async (HttpRequest r) => ContactList(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/OpportunityTypeChart", async (HttpRequest r) => OpportunityChart(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/ManageOpportunityDetails", async (HttpRequest r) => OpportunityList(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeCRM/GetOpportunityDetails", async (HttpRequest r) => OpportunityDetails(await Api.Body<OpportunityIdRequest>(r)));
            app.MapGet("/API/PrimeCRM/OpportunityStageBind", () => Api.Json(new
            {
                Status = "success",
                Message = "",
                Details = Stages.Select(x => new { StageId = x.Key, OpportunityStageStatus = x.Value }).ToList(),
            }));
            app.MapPost("/API/PrimeCRM/OpportunityStatusBind", async (HttpRequest r) => StatusesOf(await Api.Body<StageRequest>(r)));
            app.MapPost("/API/PrimeCRM/UpdateOpportunity", async (HttpRequest r) => UpdateOpportunity(await Api.Body<UpdateOpportunityRequest>(r)));
        }

        static string Text(int n) => n.ToString(CultureInfo.InvariantCulture);
        static string Text(decimal n) => n.ToString("0.##", CultureInfo.InvariantCulture);
        static bool Blank(string s) => string.IsNullOrWhiteSpace(s);

        // ---- whose records a user sees ----

        /// <summary>Head office sees every account; other employees those of their team (themselves and everyone under them).</summary>
        static HashSet<int> Owners(User u) =>
            (u.UserTypeID == 5 && u.RoleID == 22 ? S.Users : S.Team(u.UserID)).Select(x => x.UserID).ToHashSet();

        static IEnumerable<Account> AccountsOf(User u)
        {
            var owners = Owners(u);
            return S.Accounts.Where(a => owners.Contains(a.UserID));
        }

        static IEnumerable<Opportunity> OpportunitiesOf(User u, ManageActivityRequest q)
        {
            var owners = Owners(u);
            var (from, to) = Store.Window(q.StartDate, q.EndDate);
            return S.Opportunities.Where(o => owners.Contains(o.UserID) && o.StartDate >= from && o.StartDate < to && InStages(o, q.opportunityStages));
        }

        /// <summary>The filters' stage codes: 0/1 all, 2 open, 3 at Demo, 4 at Price Negotiation, 5 closed.</summary>
        static bool InStages(Opportunity o, int code) => code switch
        {
            2 => o.IsOpen,
            3 => o.IsOpen && o.StageID == 1,
            4 => o.IsOpen && o.StageID == 2,
            5 => !o.IsOpen,
            _ => true,
        };

        // ---- accounts ----

        /// <summary>A lead's customer, to prefill a new account.</summary>
        static IResult LeadForAccount(LeadIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var id = q.LeadID != 0 ? q.LeadID : q.Lead_ID;
                var l = S.Leads.FirstOrDefault(x => x.Lead_ID == id);
                if (l == null) return Api.Fail("Lead not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    Details = new
                    {
                        UserID = l.CreatedBy,
                        Segment_id = 0,
                        l.Mobile,
                        l.CompanyName,
                        l.CustomerName,
                        l.EmailID,
                        l.Vertical_ID,
                        l.StateID,
                        l.CityID,
                    },
                });
            }
        }

        /// <summary>Creates the account and, from its contact fields, its primary contact.</summary>
        static IResult CreateAccount(AddAccountRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                if (q.Segment_id <= 0 || q.Vertical_id <= 0 || Blank(q.AorganisationName) || Blank(q.AcontactName)
                    || Blank(q.AemailId) || Blank(q.AcontactNo) || q.AStateid <= 0 || q.ACityid <= 0)
                    return Api.Fail("Please fill in every required field.");
                var name = q.AorganisationName.Trim();
                if (S.Accounts.Any(a => string.Equals(a.OrganisationName, name, StringComparison.OrdinalIgnoreCase)))
                    return Api.Fail("An account named " + name + " already exists.");
                var now = DateTime.Now;
                var account = new Account
                {
                    AccountID = Store.NextId(S.Accounts, a => a.AccountID),
                    UserID = u.UserID,
                    Segment_id = q.Segment_id,
                    Other = (q.Other ?? "").Trim(),
                    Vertical_ID = q.Vertical_id,
                    OrganisationName = name,
                    ContactName = q.AcontactName.Trim(),
                    EmailID = q.AemailId.Trim(),
                    ContactNo = q.AcontactNo.Trim(),
                    Designation = q.Designation ?? "",
                    Department = q.Department ?? "",
                    GST = q.GST ?? "",
                    StateID = q.AStateid,
                    CityID = q.ACityid,
                    PartnerID = q.partnerId,
                    ResellerID = q.resellerId,
                    CreatedDate = now,
                };
                S.Accounts.Add(account);
                S.Contacts.Add(new Contact
                {
                    Contact_ID = Store.NextId(S.Contacts, c => c.Contact_ID),
                    AccountID = account.AccountID,
                    UserID = u.UserID,
                    Name = account.ContactName,
                    EmailID = account.EmailID,
                    ContactNo = account.ContactNo,
                    ContactType = "P",
                    Designation = account.Designation,
                    Department = account.Department,
                    CreatedDate = now,
                });
                return Api.Ok("Account created successfully.");
            }
        }

        /// <summary>Adds a contact to an account; a new primary one makes the old primary secondary.</summary>
        static IResult AddContact(AddContactRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.userID);
                if (u == null) return Api.Fail("User not found.");
                var account = S.Accounts.FirstOrDefault(a => a.AccountID == q.AccountId);
                if (account == null) return Api.Fail("Account not found.");
                if (Blank(q.contactName) || Blank(q.emailId) || Blank(q.contactNo))
                    return Api.Fail("Contact name, email ID and mobile number are required.");
                var primary = q.ContectType == "P";
                if (primary)
                    foreach (var c in S.Contacts.Where(c => c.AccountID == account.AccountID)) c.ContactType = "S";
                S.Contacts.Add(new Contact
                {
                    Contact_ID = Store.NextId(S.Contacts, c => c.Contact_ID),
                    AccountID = account.AccountID,
                    UserID = u.UserID,
                    Name = q.contactName.Trim(),
                    EmailID = q.emailId.Trim(),
                    ContactNo = q.contactNo.Trim(),
                    ContactType = primary ? "P" : "S",
                    Designation = q.designation ?? "",
                    Department = q.department ?? "",
                    CreatedDate = DateTime.Now,
                });
                if (primary)
                {
                    account.ContactName = q.contactName.Trim();
                    account.EmailID = q.emailId.Trim();
                    account.ContactNo = q.contactNo.Trim();
                }
                return Api.Ok("Contact added successfully.");
            }
        }

        static string ContactTypeName(Contact c) => c.ContactType == "P" ? "Primary" : "Secondary";

        /// <summary>An account's contacts, the primary one first.</summary>
        static IResult AccountContacts(TransferRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var account = S.Accounts.FirstOrDefault(a => a.AccountID == q.AccountID);
                if (account == null) return Api.Fail("Account not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    ContactDetails = S.Contacts.Where(c => c.AccountID == account.AccountID)
                        .OrderBy(c => c.ContactType == "P" ? 0 : 1).ThenBy(c => c.Contact_ID)
                        .Select(c => new
                        {
                            COrgainisation = account.OrganisationName ?? "",
                            CPerson = c.Name ?? "",
                            CEmailID = c.EmailID ?? "",
                            CMobileNo = c.ContactNo ?? "",
                            ContactType = ContactTypeName(c),
                            CDesignation = c.Designation ?? "",
                            CDepartment = c.Department ?? "",
                            Status = "Active",
                            c.Contact_ID,
                        }).ToList(),
                });
            }
        }

        /// <summary>Hands an account to a partner, or to one of the partner's resellers.</summary>
        static IResult Transfer(TransferRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                var account = AccountsOf(u).FirstOrDefault(a => a.AccountID == q.AccountID);
                if (account == null) return Api.Fail("Account not found.");
                if (account.IsTransferred) return Api.Fail("This account has already been transferred.");
                var partner = S.PartnerById(q.partnerId);
                if (partner == null) return Api.Fail("Please select a partner.");
                if (q.resellerId != 0 && ResellerName(q.partnerId, q.resellerId) == null)
                    return Api.Fail("The reseller does not belong to " + partner.PartnerName + ".");
                account.PartnerID = partner.PartnerID;
                account.ResellerID = q.resellerId;
                account.IsTransferred = true;
                account.TransferredDate = DateTime.Now;
                return Api.Ok("Account transferred to " + TransferredTo(account) + ".");
            }
        }

        static string TransferredTo(Account a) =>
            !a.IsTransferred ? "" : a.ResellerID != 0 ? ResellerName(a.PartnerID, a.ResellerID) ?? "" : S.PartnerById(a.PartnerID)?.PartnerName ?? "";

        static string SegmentOf(Account a) => (SegmentName(a.Segment_id) ?? "") + (Blank(a.Other) ? "" : " (" + a.Other + ")");

        static IResult AccountList(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AccountDetails = AccountsOf(u).OrderByDescending(a => a.AccountID).Select(a => new
                    {
                        orderAccountIDType = "A-" + Text(a.AccountID),
                        SegmentName = SegmentOf(a),
                        VerticalName = VerticalName(a.Vertical_ID) ?? "",
                        AorganisationName = a.OrganisationName ?? "",
                        AcontactName = a.ContactName ?? "",
                        AemailId = a.EmailID ?? "",
                        AcontactNo = a.ContactNo ?? "",
                        StateName = StateName(a.StateID) ?? "",
                        CityName = CityName(a.CityID) ?? "",
                        GST = a.GST ?? "",
                        partnerId = Text(a.PartnerID),
                        resellerId = Text(a.ResellerID),
                        a.AccountID,
                        TransferredTo = TransferredTo(a),
                        TransferedDate = a.TransferredDate.HasValue ? Api.Day(a.TransferredDate.Value) : "",
                        ownerCategory = !a.IsTransferred ? "" : a.ResellerID != 0 ? "Reseller" : "Partner",
                        status = a.IsTransferred ? "Transferred" : "Not Transferred",
                        IsVisable = a.IsTransferred ? "false" : "true",
                        IsTransferred = a.IsTransferred ? "true" : "false",
                    }).ToList(),
                });
            }
        }

        /// <summary>
        /// The Account chart's slices (ActivityTypeChart's AccountDetails, which holds the lock):
        /// the accounts of the user and the employees under them created in [from, to), counted
        /// by segment.
        /// </summary>
        static IEnumerable<object> AccountChart(int userId, DateTime from, DateTime to)
        {
            var u = S.UserById(userId);
            if (u == null) return new List<object>();
            return AccountsOf(u).Where(a => a.CreatedDate >= from && a.CreatedDate < to)
                .GroupBy(a => SegmentName(a.Segment_id) ?? "Other")
                .OrderBy(g => g.Key)
                .Select(g => (object)new { Label = g.Key, Count = Text(g.Count()) }).ToList();
        }

        /// <summary>The contacts of the user's accounts added in the window; STATUS counts the account's secondary contacts.</summary>
        static IResult ContactList(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var accounts = AccountsOf(u).ToDictionary(a => a.AccountID);
                var rows = S.Contacts.Where(c => accounts.ContainsKey(c.AccountID) && c.CreatedDate >= from && c.CreatedDate < to)
                    .OrderByDescending(c => c.Contact_ID)
                    .Select(c =>
                    {
                        var secondary = S.Contacts.Count(x => x.AccountID == c.AccountID && x.ContactType != "P");
                        return new
                        {
                            c.AccountID,
                            Contact_ID = Text(c.Contact_ID),
                            Org_Name = accounts[c.AccountID].OrganisationName ?? "",
                            Name = c.Name ?? "",
                            EmailID = c.EmailID ?? "",
                            ContactNo = c.ContactNo ?? "",
                            ContactType = ContactTypeName(c),
                            designation = c.Designation ?? "",
                            Department = c.Department ?? "",
                            STATUS = Text(secondary),
                            IsVisable = secondary > 0 ? "true" : "false",
                        };
                    }).ToList();
                return Api.Json(new { Status = "success", Message = "", ActivityTypeDetails = rows });
            }
        }

        // ---- opportunities ----

        /// <summary>Stages of the outcome page; 3 is the closed stage. An opportunity with none is "Open".</summary>
        static readonly Dictionary<int, string> Stages = new() { [1] = "Demo", [2] = "Price Negotiation", [3] = "Closed" };

        /// <summary>The statuses of each stage.</summary>
        static readonly (int Stage, int Id, string Name)[] Statuses =
        {
            (1, 1, "Demo Scheduled"), (1, 2, "Demo Done"),
            (2, 3, "Quotation Sent"), (2, 4, "Under Negotiation"),
            (3, 5, "Won"), (3, 6, "Lost"),
        };

        static IResult StatusesOf(StageRequest q)
        {
            if (q == null) return Api.BadRequest();
            if (q.StageId == null || !Stages.ContainsKey(q.StageId.Value)) return Api.Fail("Stage not found.");
            return Api.Json(new
            {
                Status = "success",
                Message = "",
                Details = Statuses.Where(x => x.Stage == q.StageId).Select(x => new { StatusId = x.Id, OpportunityStatus = x.Name }).ToList(),
            });
        }

        static string StageName(Opportunity o) => Stages.TryGetValue(o.StageID, out var n) ? n : "Open";
        static string StatusName(Opportunity o) => Statuses.FirstOrDefault(x => x.Id == o.StatusID).Name ?? "";
        static string OrganisationOf(Opportunity o) => S.Accounts.FirstOrDefault(a => a.AccountID == o.AccountID)?.OrganisationName ?? "";
        static string ContactOf(Opportunity o) => S.Contacts.FirstOrDefault(c => c.Contact_ID == o.ContactID)?.Name ?? "";

        /// <summary>
        /// The opportunity charts of the user's team in the window and stages asked: funnel (sum
        /// of expected values) by stage and by category, closed ones counted by status, and the
        /// open funnel and quantity by days left to the expected closure.
        /// </summary>
        static IResult OpportunityChart(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var opps = OpportunitiesOf(u, q).ToList();
                string[] buckets = { "Overdue", "0-30 Days", "31-60 Days", "61-90 Days", "Above 90 Days" };
                string Bucket(Opportunity o)
                {
                    var days = (o.ExpectedClosureDate.Date - DateTime.Today).Days;
                    return days < 0 ? buckets[0] : days <= 30 ? buckets[1] : days <= 60 ? buckets[2] : days <= 90 ? buckets[3] : buckets[4];
                }
                object Funnel(string label, IEnumerable<Opportunity> g) => new { Label = label, Count = Text(g.Sum(o => o.ExpectedValue)) };
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    OpportunityStageStatusDetails = opps.GroupBy(StageName).OrderBy(g => g.Min(o => o.StageID)).Select(g => Funnel(g.Key, g)).ToList(),
                    OpportunityStatusDetails = opps.Where(o => !o.IsOpen).GroupBy(o => o.Status).OrderBy(g => g.Key)
                        .Select(g => new { Label = g.Key, Count = Text(g.Count()) }).ToList(),
                    OpportunityCategoryDetails = opps.GroupBy(o => CategoryName(o.CategoryID) ?? "Not Set").OrderBy(g => g.Key).Select(g => Funnel(g.Key, g)).ToList(),
                    OpportunityProjectionDetails = opps.Where(o => o.IsOpen).GroupBy(Bucket).OrderBy(g => Array.IndexOf(buckets, g.Key))
                        .Select(g => new { Days = g.Key, Quantity = Text(g.Sum(o => o.Quantity)), Funnel = Text(g.Sum(o => o.ExpectedValue)) }).ToList(),
                });
            }
        }

        /// <summary>The opportunities of the user's team started in the window, in the stages asked; every value a string.</summary>
        static IResult OpportunityList(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var rows = OpportunitiesOf(u, q).OrderByDescending(o => o.OpportunityID).Select(o => new
                {
                    orderType = OrderTypeName(o.OrderTypeID) ?? "",
                    opportunityTypeId = Text(o.OpportunityTypeID),
                    endDate = o.FollowUpEnd.HasValue ? Api.Stamp(o.FollowUpEnd.Value) : "",
                    orderTypeId = Text(o.OrderTypeID),
                    activityId = Text(o.ActivityID),
                    opportunityId = Text(o.OpportunityID),
                    OppoCategory = CategoryName(o.CategoryID) ?? "",
                    opportunityIdShow = o.OpportunityNo ?? "",
                    LastUpdated = o.LastUpdated.Year > 1900 ? Api.Stamp(o.LastUpdated) : "",
                    stageId = Text(o.StageID),
                    quantity = Text(o.Quantity),
                    subjectTitle = o.Subject ?? "",
                    activityNo = S.Activities.FirstOrDefault(a => a.ActivityID == o.ActivityID)?.ActivityNo ?? "",
                    ActualCloseDate = o.ActualCloseDate.HasValue ? Api.Day(o.ActualCloseDate.Value) : "",
                    Contact = ContactOf(o),
                    followUpDate = o.FollowUpStart.HasValue ? Api.Stamp(o.FollowUpStart.Value) : "",
                    opportunityType = OpportunityTypeName(o.OpportunityTypeID) ?? "",
                    organisationName = OrganisationOf(o),
                    expectedClosureDate = o.ExpectedClosureDate.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture),
                    statusId = Text(o.StatusID),
                    OpportunityStage = StageName(o),
                    OpportunityStatus = StatusName(o),
                    expectedValue = Text(o.ExpectedValue),
                    opportunitySatge_Status = o.Status ?? "Open",
                    category = o.CustomerCategory ?? "",
                    categoryId = Text(o.CategoryID),
                    remarks = o.Remarks ?? "",
                    startDate = Api.Day(o.StartDate),
                }).ToList();
                return Api.Json(new { Status = "success", Message = "", AccountDetails = rows });
            }
        }

        static IResult OpportunityDetails(OpportunityIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var o = S.Opportunities.FirstOrDefault(x => x.OpportunityID == q.opportunityId);
                if (o == null) return Api.Fail("Opportunity not found.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    Details = new
                    {
                        o.UserID,
                        opportunityId = o.OpportunityID,
                        opportunityIdShow = o.OpportunityNo,
                        activityId = o.ActivityID,
                        stageId = o.StageID,
                        statusId = o.StatusID,
                        quantity = o.Quantity,
                        expectedValue = (int)o.ExpectedValue,
                        subjectTitle = o.Subject ?? "",
                        OpportunityStage = StageName(o),
                        OpportunityStatus = StatusName(o),
                        orderTypeId = o.OrderTypeID,
                        orderType = OrderTypeName(o.OrderTypeID) ?? "",
                        categoryId = o.CategoryID,
                        OppoCategory = CategoryName(o.CategoryID) ?? "",
                        expectedClosureDate = o.ExpectedClosureDate.Date,
                        opportunityTypeId = o.OpportunityTypeID,
                        opportunityType = OpportunityTypeName(o.OpportunityTypeID) ?? "",
                        opportunitySatge_Status = o.Status,
                        remarks = o.Remarks,
                        category = o.CustomerCategory,
                        organisationName = OrganisationOf(o),
                        Contact = ContactOf(o),
                        AddOppotunityProductsVMList = o.Products.Select((p, i) => new
                        {
                            Index = i,
                            productId = p.ProductID,
                            p.ProductDetailsId,
                            opportunityId = o.OpportunityID,
                            ModelNumberId = p.ModelID,
                            productName = ProductName(p.ProductID) ?? "",
                            modelNumberName = ModelName(p.ModelID) ?? "",
                            quantity = p.Quantity,
                            expectedValue = (int)p.ExpectedValue,
                            IsDeleted = false,
                        }).ToList(),
                    },
                });
            }
        }

        static DateTime? When(string s)
        {
            if (Blank(s)) return null;
            try { return LenientDateTimeConverter.Parse(s); } catch (System.Text.Json.JsonException) { return null; }
        }

        /// <summary>
        /// Records an outcome: stage and status (the closed stage sets Won or Lost and the actual
        /// closure date; the others put the opportunity in process with a follow-up), category,
        /// type, remarks and the product lines (new, changed, deleted); quantity and value become
        /// the products' sums.
        /// </summary>
        static IResult UpdateOpportunity(UpdateOpportunityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                var o = S.Opportunities.FirstOrDefault(x => x.OpportunityID == q.opportunityId);
                if (o == null) return Api.Fail("Opportunity not found.");
                if (!o.IsOpen) return Api.Fail("This opportunity is already closed.");
                if (q.stageId == null || !Stages.ContainsKey(q.stageId.Value)) return Api.Fail("Please select a stage.");
                var status = Statuses.FirstOrDefault(x => x.Stage == q.stageId && x.Id == q.statusId);
                if (status.Id == 0) return Api.Fail("Please select a status of the " + Stages[q.stageId.Value] + " stage.");
                if (CategoryName(q.categoryId) == null) return Api.Fail("Please select a category.");
                if (OpportunityTypeName(q.opportunityTypeId) == null) return Api.Fail("Please select a type.");
                if (Blank(q.remarks)) return Api.Fail("Please enter remarks.");
                var lines = q.AddOppotunityProductsVMList ?? new List<ProductLine>();
                if (!lines.Any(l => !l.IsDeleted)) return Api.Fail("Please add a product.");
                if (lines.Any(l => !l.IsDeleted && (ProductName(l.productId ?? 0) == null || ModelName(l.ModelNumberId ?? 0) == null || (l.quantity ?? 0) <= 0)))
                    return Api.Fail("Every product needs a product, a model and a quantity.");
                bool closing = q.stageId == 3;
                DateTime? start = null, end = null, closed = null;
                if (closing)
                {
                    closed = When(q.ActualCloseDate);
                    if (closed == null) return Api.Fail("Please select the actual closure date.");
                }
                else
                {
                    start = When(q.startDate);
                    end = When(q.endDate);
                    if (start == null || end == null) return Api.Fail("Please select the follow up dates.");
                    if (end < start) return Api.Fail("The follow up cannot end before it starts.");
                }

                foreach (var l in lines)
                {
                    var line = l.ProductDetailsId > 0 ? o.Products.FirstOrDefault(p => p.ProductDetailsId == l.ProductDetailsId) : null;
                    if (l.IsDeleted)
                    {
                        if (line != null) o.Products.Remove(line);
                        continue;
                    }
                    if (line == null)
                    {
                        line = new OpportunityProduct { ProductDetailsId = S.Opportunities.SelectMany(x => x.Products).Select(p => p.ProductDetailsId).DefaultIfEmpty(0).Max() + 1 };
                        o.Products.Add(line);
                    }
                    line.ProductID = l.productId ?? 0;
                    line.ModelID = l.ModelNumberId ?? 0;
                    line.Quantity = l.quantity ?? 0;
                    line.ExpectedValue = l.expectedValue ?? 0;
                }
                o.StageID = q.stageId.Value;
                o.StatusID = status.Id;
                o.Status = closing ? status.Name : "In Process";
                o.CategoryID = q.categoryId;
                o.OpportunityTypeID = q.opportunityTypeId;
                o.Remarks = q.remarks.Trim();
                o.Quantity = o.Products.Sum(p => p.Quantity);
                o.ExpectedValue = o.Products.Sum(p => p.ExpectedValue);
                if (closing) o.ActualCloseDate = closed;
                else
                {
                    o.ExpectedClosureDate = When(q.expectedClosureDate) ?? o.ExpectedClosureDate;
                    o.FollowUpStart = start;
                    o.FollowUpEnd = end;
                }
                o.LastUpdated = DateTime.Now;
                return Api.Ok("Opportunity " + o.OpportunityNo + " updated successfully.");
            }
        }

        // ---- names of the master data (the activities area's) ----

        static string SegmentName(int id) => S.Segments.FirstOrDefault(x => x.Segment_id == id)?.Segment_Name;
        static string VerticalName(int id) => S.Verticals.FirstOrDefault(x => x.Vertical_ID == id)?.VerticalName;
        static string StateName(int id) => S.States.FirstOrDefault(x => x.StateID == id)?.Statename;
        static string CityName(int id) => S.Cities.FirstOrDefault(x => x.CityID == id)?.CityName;
        static string ResellerName(int partnerId, int resellerId) => S.Resellers.FirstOrDefault(r => r.PartnerID == partnerId && r.ResellerID == resellerId)?.Name;
        static string ProductName(int id) => S.CatalogProducts.FirstOrDefault(x => x.ProductID == id)?.ProductName;
        static string ModelName(int id) => S.CatalogModels.FirstOrDefault(x => x.Id == id)?.Material_description;
        static string OrderTypeName(int id) => S.OrderTypes.FirstOrDefault(x => x.OrderTypeId == id)?.OrderType;
        static string CategoryName(int id) => S.OpportunityCategories.FirstOrDefault(x => x.CategoryId == id)?.Category;
        static string OpportunityTypeName(int id) => S.OpportunityTypes.FirstOrDefault(x => x.A_ID == id)?.OpportunityStatus;
    }

    // ---- request bodies, as the app's classes serialise them ----

    /// <summary>The app's Lead (LeadDetailsForAccount).</summary>
    internal class LeadIdRequest { public int Lead_ID { get; set; } public string Lead_No { get; set; } public int LeadID { get; set; } }

    /// <summary>The app's AddAccountRequest.</summary>
    internal class AddAccountRequest
    {
        public int UserID { get; set; }
        public int Segment_id { get; set; }
        public int Vertical_id { get; set; }
        public string AorganisationName { get; set; }
        public string AcontactName { get; set; }
        public string AemailId { get; set; }
        public string AcontactNo { get; set; }
        public string GST { get; set; }
        public int AStateid { get; set; }
        public int ACityid { get; set; }
        public int partnerId { get; set; }
        public int resellerId { get; set; }
        public string Designation { get; set; }
        public string Department { get; set; }
        public string Other { get; set; }
    }

    /// <summary>The app's ManageContactRequest.</summary>
    internal class AddContactRequest
    {
        public int userID { get; set; }
        public int AccountId { get; set; }
        public int ContactId { get; set; }
        public string organisationName { get; set; }
        public string emailId { get; set; }
        public string contactNo { get; set; }
        /// <summary>"P" primary, "S" secondary.</summary>
        public string ContectType { get; set; }
        public string designation { get; set; }
        public string department { get; set; }
        public int createdBy { get; set; }
        public string contactName { get; set; }
    }

    /// <summary>The app's TransferAccount (AccountTransfer, AccountwiseContactBind).</summary>
    internal class TransferRequest { public int UserID { get; set; } public int AccountID { get; set; } public int partnerId { get; set; } public int resellerId { get; set; } }

    /// <summary>The app's UserIdResult (GetOpportunityDetails).</summary>
    internal class OpportunityIdRequest { public int userId { get; set; } public int opportunityId { get; set; } }

    /// <summary>The app's Stage (OpportunityStatusBind).</summary>
    internal class StageRequest { public int? StageId { get; set; } }

    /// <summary>The app's AddOppotunityProductsVM.</summary>
    internal class ProductLine
    {
        public int Index { get; set; }
        public int? productId { get; set; }
        public long? ProductDetailsId { get; set; }
        public int? ModelNumberId { get; set; }
        public int? quantity { get; set; }
        public int? expectedValue { get; set; }
        public bool IsDeleted { get; set; }
    }

    /// <summary>The app's OpportunityRequest (the members UpdateOpportunity reads).</summary>
    internal class UpdateOpportunityRequest
    {
        public int UserID { get; set; }
        public int opportunityId { get; set; }
        public int? stageId { get; set; }
        public int? statusId { get; set; }
        public int categoryId { get; set; }
        public int opportunityTypeId { get; set; }
        public string expectedClosureDate { get; set; }
        public string remarks { get; set; }
        public List<ProductLine> AddOppotunityProductsVMList { get; set; }
        public string startDate { get; set; }
        public string endDate { get; set; }
        public string ActualCloseDate { get; set; }
    }
}

namespace QuadaRo.Server.Data
{

    /// <summary>A customer account (AddAccount); its first contact is created with it as the primary one.</summary>
    public partial class Account
    {
        public int AccountID { get; set; }
        /// <summary>The employee who created it (its owner until transferred).</summary>
        public int UserID { get; set; }
        public int Segment_id { get; set; }
        /// <summary>The segment typed when Segment_id is "Other".</summary>
        public string Other { get; set; }
        public int Vertical_ID { get; set; }
        public string OrganisationName { get; set; }
        public string ContactName { get; set; }
        public string EmailID { get; set; }
        public string ContactNo { get; set; }
        public string Designation { get; set; }
        public string Department { get; set; }
        public string GST { get; set; }
        public int StateID { get; set; }
        public int CityID { get; set; }
        /// <summary>The partner (and reseller) the account belongs to: set at creation from AddActivity, or by a transfer.</summary>
        public int PartnerID { get; set; }
        public int ResellerID { get; set; }
        public int LeadID { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsTransferred { get; set; }
        public DateTime? TransferredDate { get; set; }
    }

    /// <summary>A contact person of an account; ContactType "P" primary or "S" secondary.</summary>
    public partial class Contact
    {
        public int Contact_ID { get; set; }
        public int AccountID { get; set; }
        public int UserID { get; set; }
        public string Name { get; set; }
        public string EmailID { get; set; }
        public string ContactNo { get; set; }
        public string ContactType { get; set; } = "S";
        public string Designation { get; set; }
        public string Department { get; set; }
        public DateTime CreatedDate { get; set; }
    }
    /// <summary>
    /// What an opportunity carries besides Store.cs's members: its account and contact, the
    /// customer category ("Partner", "Reseller" or "End Customer"), the picks of the outcome
    /// pages (order type, category, opportunity type, stage and status ids), and its products.
    /// </summary>
    public partial class Opportunity
    {
        public int AccountID { get; set; }
        public int ContactID { get; set; }
        public string CustomerCategory { get; set; } = "End Customer";
        public int OrderTypeID { get; set; }
        public int CategoryID { get; set; }
        public int OpportunityTypeID { get; set; }
        /// <summary>0 none yet (Open); see OpportunityStage (3 is the closed stage).</summary>
        public int StageID { get; set; }
        public int StatusID { get; set; }
        public string Remarks { get; set; }
        public DateTime? ActualCloseDate { get; set; }
        public DateTime? FollowUpStart { get; set; }
        public DateTime? FollowUpEnd { get; set; }
        public DateTime LastUpdated { get; set; }
        public List<OpportunityProduct> Products { get; set; } = new();
    }

    /// <summary>A product line of an opportunity.</summary>
    public class OpportunityProduct
    {
        public int ProductDetailsId { get; set; }
        public int ProductID { get; set; }
        public int ModelID { get; set; }
        public int Quantity { get; set; }
        public decimal ExpectedValue { get; set; }
    }
}
