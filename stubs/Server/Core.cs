// Stand-in for the app's API server: the core paths (sign-in, profile, dashboards,
// notifications, push registration, app version). Request and reply names are those of the
// app's viewModel classes (Login.cs, GetProfilepic.cs, SeniorPersonDetails.cs,
// DashBoardPostData.cs, ChannelSpeakUserDashboardModel.cs, ManageActivityandOptViewModel.cs,
// ActivityResponseViewModel.cs, MangeActivityViewModel.cs, LeadModel.cs, ViewNotifications.cs).
using System.Globalization;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    /// <summary>
    /// Maps the sign-in, password-reminder, profile, senior, dashboard, CRM count,
    /// push-registration, app-version and notification routes onto handlers. Each handler reads the
    /// JSON body through Api.Body and answers Api.BadRequest when the body is null. Otherwise it
    /// takes the shared Store's Sync lock and replies with Api.Json or Api.Fail. Login checks the
    /// password as stored and hands back a fresh random token each time, while ForgetPassword only
    /// appends a message to Store.SentMails. Dashboards count leads created in the last 1200 days:
    /// head office counts every lead, other employees only their own. The only writes are upserting
    /// push registrations by user and device and marking notifications read.
    /// </summary>
    public static class CoreApi
    {
        static Store S => StubServer.Store;

        public static void Map(WebApplication app)
        {
            app.MapPost("/API/Authentication/Login", async (HttpRequest r) => Login(await Api.Body<LoginRequest>(r)));
            app.MapPost("/API/Authentication/ForgetPassword", async (HttpRequest r) => ForgetPassword(await Api.Body<ForgotPasswordRequest>(r)));
            app.MapPost("/API/PartnerDashboard/Profile", async (HttpRequest r) => Profile(await Api.Body<ProfileRequest>(r)));
            app.MapPost("/API/EmployeeDashboard/SeniourPersonDetailsBind", async (HttpRequest r) => Senior(await Api.Body<SeniorRequest>(r)));
            app.MapPost("/API/EmployeeDashboard/EmployeeHomeDashboard", async (HttpRequest r) => EmployeeDashboard(await Api.Body<EmployeeDashboardRequest>(r), false));
            app.MapPost("/API/EmployeeDashboard/HOHomeDashboard", async (HttpRequest r) => EmployeeDashboard(await Api.Body<EmployeeDashboardRequest>(r), true));
            app.MapPost("/API/PartnerDashboard/PartnerHomeDashboard", async (HttpRequest r) => PartnerDashboard(await Api.Body<PartnerDashboardRequest>(r)));
            app.MapPost("/API/PrimeCRM/DashboardCountDetails", async (HttpRequest r) => CrmCounts(await Api.Body<ManageActivityRequest>(r)));
            app.MapPost("/API/PrimeNotifications/SaveEmployeePushRegistrationDetails", async (HttpRequest r) => PushRegistration(await Api.Body<PushRegistrationRequest>(r)));
            app.MapGet("/API/PrimeNotifications/CurreentAppVersion", () => AppVersion());
            app.MapPost("/API/Authentication/UserNotification", async (HttpRequest r) => Notifications(await Api.Body<UserRequest>(r)));
            app.MapPost("/API/Authentication/UserReadNotification", async (HttpRequest r) => ReadNotification(await Api.Body<ReadNotificationRequest>(r)));
            app.MapPost("/API/Authentication/NotificationDetails", async (HttpRequest r) => NotificationDetails(await Api.Body<NotificationIdRequest>(r)));
        }

        // ---- Authentication ----

        static IResult Login(LoginRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserByLogin(q.lOGINNAME);
                if (u == null || string.IsNullOrEmpty(q.pASSWORD) || u.Password != q.pASSWORD)
                    return Api.Fail("Invalid login name or password.");
                if (!u.IsActive)
                    return Api.Fail("Your account is not active.");
                return Api.Json(new
                {
                    Status = "success",
                    Message = "Login successful.",
                    AuthToken = Guid.NewGuid().ToString("N"),
                    Result = new
                    {
                        u.LID,
                        loginname = u.LoginName,
                        password = u.Password,
                        userID = u.UserID,
                        u.UserTypeID,
                        LocationID = (object)null,
                        u.IsActive,
                        u.DepartmentID,
                        u.RoleID,
                        Deboarding_Status = 0,
                        ActionBy = 0,
                        u.PartnerID,
                        Notification = S.UnreadNotifications(S.Principal(u).UserID),
                        u.EmailID,
                        u.Phone,
                        u.UserName,
                        u.AssignModules,
                        u.SubUserPID,
                        u.SubUserUserID,
                    },
                });
            }
        }

        static IResult ForgetPassword(ForgotPasswordRequest q)
        {
            if (q == null) return Api.BadRequest();
            var email = (q.EmailID ?? "").Trim();
            if (email.Length == 0) return Api.Fail("Please enter your email ID.");
            lock (S.Sync)
            {
                var u = S.Users.FirstOrDefault(x => string.Equals(x.LoginName, email, StringComparison.OrdinalIgnoreCase)
                                                 || string.Equals(x.EmailID, email, StringComparison.OrdinalIgnoreCase));
                if (u == null) return Api.Fail("This email ID is not registered with us.");
                S.SentMails.Add(new SentMail
                {
                    To = u.EmailID ?? u.LoginName,
                    Subject = "Your login details",
                    Body = $"Dear {u.UserName}, your login name is {u.LoginName} and your password is {u.Password}.",
                    Date = DateTime.Now,
                });
                return Api.Json(new
                {
                    Status = "success",
                    Message = "Your password has been sent to your registered email ID.",
                    AuthToken = (string)null,
                    Result = new { loginname = u.LoginName, password = (string)null, u.UserName, PEMAIL = u.EmailID, u.UserID },
                });
            }
        }

        // ---- Profile and senior ----

        static IResult Profile(ProfileRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var p = u.UserTypeID == 5 ? null : S.PartnerById(u.PartnerID);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AuthToken = (string)null,
                    Result = new
                    {
                        Photo = u.Photo ?? "",
                        u.UserName,
                        Pname = p?.PartnerName ?? u.Designation ?? "",
                        IsAddLead = u.IsAddLead ? "1" : "0",
                        ProductAssign = u.ProductAssign ?? "",
                        City = p?.City ?? u.City ?? "",
                        SAPCODE = p?.SAPCODE ?? "",
                    },
                });
            }
        }

        static IResult Senior(SeniorRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.From_UserID);
                if (u == null) return Api.Fail("User not found.");
                var senior = S.UserById(S.Principal(u).ManagerID);
                if (senior == null)
                    return Api.Json(new { Status = "success", Message = "No senior person assigned.", AuthToken = (string)null, Result = (object)null });
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    AuthToken = (string)null,
                    Result = new { UserName = senior.UserName ?? "", EmailID = senior.EmailID ?? "", Phone = senior.Phone ?? "", Photo = senior.Photo ?? "" },
                });
            }
        }

        // ---- Dashboards ----

        /// <summary>Leads the dashboard tiles count: those of the last 1200 days, as the tiles' lists ask.</summary>
        static List<Lead> RecentLeads(IEnumerable<Lead> leads)
        {
            var from = DateTime.Now.AddDays(-1200);
            return leads.Where(l => l.CreatedDate >= from && l.CreatedDate <= DateTime.Now).ToList();
        }

        static IResult EmployeeDashboard(EmployeeDashboardRequest q, bool headOffice)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID != 5) return Api.Fail("Employee not found.");
                var leads = RecentLeads(headOffice ? S.Leads : S.LeadsOf(u));
                // Tiles: head office Open / Allocation / Execution, others Allocation / Execution / Closed,
                // with the status values the tiles' lists send (UsersDetail Allocation/Execution/ClosedEmployee).
                (int, string)[] tiles = headOffice
                    ? new[] { (4, "0"), (2, "0"), (3, "0") }
                    : new[] { (2, "0"), (3, "0"), (3, "2,3,4") };
                int Count((int value, string final) t) => leads.Count(l => Store.EmployeeLeadIn(l, t.value, t.final));
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadDetails = new { OpenLead = Count(tiles[0]), InProcessLead = Count(tiles[1]), CloseLead = Count(tiles[2]) },
                    CommunicationDetails = CommunicationsFor(u.UserTypeID).Select(c => new
                    {
                        c.communication_ID,
                        c.EmailSubject,
                        c.EmailText,
                        CreationDate = Api.Day(c.Date),
                        c.DownloadType,
                        c.PageFile,
                    }).ToList(),
                    ChannelSpeakDetails = ChannelSpeakCards(),
                });
            }
        }

        static IResult PartnerDashboard(PartnerDashboardRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null || u.UserTypeID == 5) return Api.Fail("Partner not found.");
                var partnerId = q.PartnerID != 0 ? q.PartnerID : u.PartnerID;
                if (partnerId != u.PartnerID || S.PartnerById(partnerId) == null) return Api.Fail("Partner not found.");
                var leads = RecentLeads(S.Leads.Where(l => l.PartnerID == partnerId));
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    LeadDetails = new
                    {
                        OpenLead = leads.Count(l => Store.PartnerLeadIn(l, "0")),
                        InProcessLead = leads.Count(l => Store.PartnerLeadIn(l, "1")),
                        CloseLead = leads.Count(l => Store.PartnerLeadIn(l, "2,3,4")),
                    },
                    BusinessTrendDetails = BusinessTrend(partnerId, q.FinancialYear),
                    CommunicationDetails = CommunicationsFor(u.UserTypeID).Select(c => new
                    {
                        c.communication_ID,
                        c.EmailSubject,
                        Date = Api.Day(c.Date),
                        EmailDate = Api.Day(c.Date),
                        c.DownloadType,
                        c.EmailText,
                        c.PageFile,
                    }).ToList(),
                    ChannelSpeakDetails = ChannelSpeakCards(),
                });
            }
        }

        /// <summary>The partner's months of a financial year "2018-2019" (April to March), in order.</summary>
        static List<object> BusinessTrend(int partnerId, string financialYear)
        {
            var list = new List<object>();
            var parts = (financialYear ?? "").Split('-');
            if (parts.Length < 1 || !int.TryParse(parts[0], out var startYear)) return list;
            for (int i = 0; i < 12; i++)
            {
                var month = new DateTime(startYear, 4, 1).AddMonths(i);
                var s = S.PartnerSales.FirstOrDefault(x => x.PartnerID == partnerId && x.Year == month.Year && x.Month == month.Month);
                if (s == null) continue;
                list.Add(new
                {
                    MonthValue = month.Month,
                    Month = month.ToString("MMM", CultureInfo.InvariantCulture),
                    YearValue = month.Year,
                    s.Budget,
                    s.Actual,
                    s.Mono,
                    s.Colors,
                    s.Cons,
                    s.Spares,
                    s.Others,
                });
            }
            return list;
        }

        /// <summary>The latest communications shared with a user type.</summary>
        static IEnumerable<Communication> CommunicationsFor(int userTypeId) =>
            S.Communications.Where(c => Store.Codes(c.SharedWith).Contains(userTypeId) && c.Date <= DateTime.Now)
                .OrderByDescending(c => c.Date).Take(5);

        /// <summary>The latest approved public questions with their latest answer.</summary>
        static List<object> ChannelSpeakCards() =>
            S.Questions.Where(q => q.Is_Approved == 1 && q.Q_Type == 1)
                .OrderByDescending(q => q.Created_Date).Take(5)
                .Select(q =>
                {
                    var asker = S.UserById(q.UserID);
                    var firm = asker == null || asker.UserTypeID == 5 ? null : S.PartnerById(asker.PartnerID);
                    return (object)new
                    {
                        UserName = asker?.UserName ?? "",
                        USERDESC = firm?.PartnerName ?? asker?.Designation ?? "",
                        Q_Text = q.Q_Text ?? "",
                        ANSWER = q.Answers.OrderByDescending(a => a.Created_Date).FirstOrDefault()?.Answer_Detail ?? "",
                        Date = Api.Day(q.Created_Date),
                    };
                }).ToList();

        /// <summary>
        /// Activity and opportunity figures of the user for the window asked (unset dates: 30 days
        /// back to 60 days ahead, as the dashboard label says); funnels are open opportunities'
        /// expected values, the team's including the user's own.
        /// </summary>
        static IResult CrmCounts(ManageActivityRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var u = S.UserById(q.UserID);
                if (u == null) return Api.Fail("User not found.");
                var (from, to) = Store.Window(q.StartDate, q.EndDate);
                var acts = S.Activities.Where(a => a.UserID == u.UserID && a.StartDate >= from && a.StartDate < to).ToList();
                bool InWindow(Opportunity o) => o.StartDate >= from && o.StartDate < to;
                var opps = S.Opportunities.Where(o => o.UserID == u.UserID && InWindow(o)).ToList();
                var team = S.Team(u.UserID).Select(x => x.UserID).ToHashSet();
                var teamFunnel = S.Opportunities.Where(o => team.Contains(o.UserID) && InWindow(o) && o.IsOpen).Sum(o => o.ExpectedValue);
                return Api.Json(new
                {
                    Status = "success",
                    Message = "",
                    DashboardCount = new[]
                    {
                        new
                        {
                            TotalActivity = acts.Count.ToString(CultureInfo.InvariantCulture),
                            TotalOpenActivity = acts.Count(a => a.Status == 0).ToString(CultureInfo.InvariantCulture),
                            TotalOpportunity = opps.Count.ToString(CultureInfo.InvariantCulture),
                            WinOpportunity = opps.Count(o => o.Status == "Won").ToString(CultureInfo.InvariantCulture),
                            TotalFunnel = opps.Where(o => o.IsOpen).Sum(o => o.ExpectedValue).ToString(CultureInfo.InvariantCulture),
                            TotalFunnelTeam = teamFunnel.ToString(CultureInfo.InvariantCulture),
                        },
                    },
                });
            }
        }

        // ---- Push registration and app version ----

        static IResult PushRegistration(PushRegistrationRequest q)
        {
            if (q == null) return Api.BadRequest();
            if (string.IsNullOrWhiteSpace(q.DeviceId) || string.IsNullOrWhiteSpace(q.PushRegistrationID))
                return Api.Fail("Device ID and push registration ID are required.");
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var reg = S.PushRegistrations.FirstOrDefault(x => x.UserID == q.UserID && x.DeviceId == q.DeviceId);
                if (reg == null) S.PushRegistrations.Add(reg = new PushRegistration { UserID = q.UserID, DeviceId = q.DeviceId });
                reg.PushRegistrationID = q.PushRegistrationID;
                reg.IsDeviceActive = q.IsDeviceActive;
                reg.PlatformName = q.PlatformName;
                reg.UpdatedDate = DateTime.Now;
                return Api.Ok(q.IsDeviceActive == 1 ? "Device registered for notifications." : "Device unregistered from notifications.");
            }
        }

        static IResult AppVersion()
        {
            lock (S.Sync) return Api.Json(new { Status = "success", Message = "", Result = S.AppVersion });
        }

        // ---- Notifications ----

        static readonly Dictionary<int, string> CategoryColors = new()
        {
            [1] = "#E53935", [2] = "#8E24AA", [3] = "#1E88E5", [4] = "#43A047", [5] = "#FB8C00",
            [6] = "#00897B", [7] = "#6D4C41", [8] = "#3949AB",
        };

        static IResult Notifications(UserRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                if (S.UserById(q.UserID) == null) return Api.Fail("User not found.");
                var mine = S.Notifications.Where(n => n.UserID == q.UserID).OrderByDescending(n => n.NotificationDate).ToList();
                return Api.Json(new
                {
                    Status = "success",
                    Message = mine.Count == 0 ? "No notifications." : "",
                    Result = mine.Select(n => new
                    {
                        n.NotificationCategoryID,
                        NotificationColor = CategoryColors.TryGetValue(n.NotificationCategoryID, out var c) ? c : "#F4511E",
                        n.UserID,
                        n.Reference_ID,
                        n.NotificationID,
                        n.NotificationText,
                        NotificationDate = Api.Stamp(n.NotificationDate),
                        Backgroundcolor = n.IsRead ? "#FFFFFF" : "#E3F2FD",
                        n.NotificationMessage,
                    }).ToList(),
                    Value = new object[0],
                });
            }
        }

        static IResult ReadNotification(ReadNotificationRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var n = S.Notifications.FirstOrDefault(x => x.NotificationID == q.NotificationID && x.UserID == q.UserID);
                if (n == null) return Api.Fail("Notification not found.");
                n.IsRead = true;
                return Api.Ok("Notification marked as read.");
            }
        }

        static IResult NotificationDetails(NotificationIdRequest q)
        {
            if (q == null) return Api.BadRequest();
            lock (S.Sync)
            {
                var n = S.Notifications.FirstOrDefault(x => x.NotificationID == q.NotificationID);
                if (n == null) return Api.Fail("No record found.");
                var owner = S.UserById(n.UserID);
                object result;
                if (n.NotificationCategoryID == 8)
                {
                    var question = S.Questions.FirstOrDefault(x => x.Q_Id == n.Reference_ID);
                    if (question == null) return Api.Fail("No record found.");
                    result = new
                    {
                        ID = question.Q_Id,
                        Name = S.UserById(question.UserID)?.UserName ?? "",
                        AssignTo = S.UserById(question.AssignTo)?.UserName ?? "",
                        Date = Api.Day(question.Created_Date),
                        Q_Text = question.Q_Text ?? "",
                        Status = question.StatusText,
                    };
                }
                else
                {
                    result = new
                    {
                        ID = n.NotificationID,
                        Name = n.NotificationText ?? "",
                        AssignTo = owner?.UserName ?? "",
                        Date = Api.Day(n.NotificationDate),
                        Q_Text = n.NotificationMessage ?? "",
                        Status = n.IsRead ? "Read" : "Unread",
                    };
                }
                return Api.Json(new { Status = "success", Message = "", AuthToken = (string)null, Result = result });
            }
        }
    }

    // ---- request bodies, as the app's classes serialise them ----

    internal class LoginRequest
    {
        public string lOGINNAME { get; set; }
        public string pASSWORD { get; set; }
        public string uSERTYPEID { get; set; }
        public string VersionID { get; set; }
        public string DeviceID { get; set; }
        public string PlateformType { get; set; }
    }

    internal class ForgotPasswordRequest { public string EmailID { get; set; } }

    internal class ProfileRequest { public int UserID { get; set; } public int UserTypeID { get; set; } }

    internal class SeniorRequest { public int From_UserID { get; set; } public int UserTypeID { get; set; } }

    internal class EmployeeDashboardRequest { public int PartnerID { get; set; } public int UserID { get; set; } }

    internal class PartnerDashboardRequest { public string FinancialYear { get; set; } public int PartnerID { get; set; } public int UserID { get; set; } }

    /// <summary>The app's ManageActivityRequest (all Prime CRM filters).</summary>
    internal class ManageActivityRequest
    {
        public int UserID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        public int opportunityStages { get; set; }
        public string Title { get; set; }
        public int ActivityID { get; set; }
        public string SearchBy { get; set; }
        public string RoleID { get; set; }
        public bool isTodayNotification { get; set; }
        public string expectedClosureDate { get; set; }
    }

    internal class PushRegistrationRequest
    {
        public int UserID { get; set; }
        public string DeviceId { get; set; }
        public string PushRegistrationID { get; set; }
        public int IsDeviceActive { get; set; }
        public string PlatformName { get; set; }
    }

    /// <summary>The app's SendDataForSearch.</summary>
    internal class UserRequest { public int UserID { get; set; } }

    /// <summary>The app's SendDataForReadNotification.</summary>
    internal class ReadNotificationRequest { public int UserID { get; set; } public int NotificationID { get; set; } }

    /// <summary>The app's ViewNotificationPostData.</summary>
    internal class NotificationIdRequest { public int NotificationID { get; set; } }
}
