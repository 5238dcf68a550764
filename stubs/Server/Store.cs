// Stand-in for the app's API server: the in-memory store, loaded from seed.json at start.
// Areas add their own record kinds (as properties of this partial class, in their own files)
// and their own seed sections. Lock Sync around every read and write.
using System.Text.Json;
using System.Text.Json.Serialization;
using QuadaRo.Server.Data;

namespace QuadaRo.Server
{
    public partial class Store
    {
        [JsonIgnore] public readonly object Sync = new object();

        /// <summary>The current app version (PrimeNotifications/CurreentAppVersion); the phone's default IScreen version.</summary>
        public string AppVersion { get; set; }

        public List<User> Users { get; set; } = new();
        public List<Partner> Partners { get; set; } = new();
        public List<Notification> Notifications { get; set; } = new();
        public List<Lead> Leads { get; set; } = new();
        public List<Activity> Activities { get; set; } = new();
        public List<Opportunity> Opportunities { get; set; } = new();
        public List<Question> Questions { get; set; } = new();
        public List<Communication> Communications { get; set; } = new();
        public List<PartnerSale> PartnerSales { get; set; } = new();
        public List<PushRegistration> PushRegistrations { get; set; } = new();
        /// <summary>Mails the server "sent" (e.g. forgotten passwords).</summary>
        public List<SentMail> SentMails { get; set; } = new();

        /// <summary>The folder of this assembly, where seed.json is copied.</summary>
        public static string BaseDirectory
        {
            get
            {
                var dir = Path.GetDirectoryName(typeof(Store).Assembly.Location);
                return string.IsNullOrEmpty(dir) ? AppContext.BaseDirectory : dir;
            }
        }

        /// <summary>Loads a fresh store from seed.json (next to the assembly unless a path is given).</summary>
        public static Store Load(string path = null)
        {
            path ??= Path.Combine(BaseDirectory, "seed.json");
            if (!File.Exists(path)) path = Path.Combine(AppContext.BaseDirectory, "seed.json");
            var store = JsonSerializer.Deserialize<Store>(File.ReadAllText(path), Api.Options);
            foreach (var u in store.Users) if (u.LID == 0) u.LID = u.UserID;
            return store;
        }

        // ---- look-ups shared by the areas ----

        public User UserById(int id) => Users.FirstOrDefault(u => u.UserID == id);

        public User UserByLogin(string login) =>
            Users.FirstOrDefault(u => string.Equals(u.LoginName, (login ?? "").Trim(), StringComparison.OrdinalIgnoreCase));

        public Partner PartnerById(int id) => Partners.FirstOrDefault(p => p.PartnerID == id);

        /// <summary>The user whose notifications, leads and senior a user sees: a sub-user (type 3) sees its partner user's.</summary>
        public User Principal(User u)
        {
            if (u != null && u.UserTypeID == 3 && int.TryParse(u.SubUserUserID, out var pid))
                return UserById(pid) ?? u;
            return u;
        }

        /// <summary>The user and everyone reporting to them, directly or not.</summary>
        public List<User> Team(int userId)
        {
            var team = new List<User>();
            var next = new Queue<int>();
            next.Enqueue(userId);
            while (next.Count > 0)
            {
                var id = next.Dequeue();
                var u = UserById(id);
                if (u == null || team.Contains(u)) continue;
                team.Add(u);
                foreach (var s in Users.Where(x => x.ManagerID == id)) next.Enqueue(s.UserID);
            }
            return team;
        }

        public int UnreadNotifications(int userId) => Notifications.Count(n => n.UserID == userId && !n.IsRead);

        /// <summary>
        /// A Prime CRM date filter as whole days [from, to): unset dates (year 1) fall back to 30
        /// days back and 60 days ahead, the window the dashboard names.
        /// </summary>
        public static (DateTime from, DateTime to) Window(DateTime start, DateTime end)
        {
            var from = start.Year < 1900 ? DateTime.Today.AddDays(-30) : start.Date;
            var to = end.Year < 1900 ? DateTime.Today.AddDays(60) : end.Date;
            return (from, to.AddDays(1));
        }

        public static int NextId<T>(IEnumerable<T> items, Func<T, int> id) => items.Select(id).DefaultIfEmpty(0).Max() + 1;

        // ---- lead states, shared by the dashboards and the lead lists ----
        // LWFProcess_ID: 1 new (at head office), 2 allocation, 3 execution.
        // Status: 0 open (not closed), 2 won, 3 lost, 4 dropped.
        // A partner sees "final status" codes: 0 open (still new), 1 in process (allocated or in
        // execution), 2/3/4 closed. An employee's status value picks the stage: 2 allocation,
        // 3 execution, 4 open at head office (stage 1).

        public static bool IsClosed(Lead l) => l.Status >= 2 && l.Status <= 4;

        public static int PartnerFinalStatus(Lead l) => IsClosed(l) ? l.Status : l.LWFProcess_ID <= 1 ? 0 : 1;

        public static int StageOfStatusValue(int statusValue) => statusValue == 4 ? 1 : statusValue;

        /// <summary>"2,3,4" → {2,3,4}; empty → none.</summary>
        public static HashSet<int> Codes(string list) =>
            new((list ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(x => int.TryParse(x, out var n) ? n : -1));

        /// <summary>A partner's lead in the list "0", "1" or "2,3,4".</summary>
        public static bool PartnerLeadIn(Lead l, string finalStatus) => Codes(finalStatus).Contains(PartnerFinalStatus(l));

        /// <summary>An employee's lead at the stage of statusValue whose status (0, or its closed code) is in finalStatus.</summary>
        public static bool EmployeeLeadIn(Lead l, int statusValue, string finalStatus) =>
            l.LWFProcess_ID == StageOfStatusValue(statusValue) && Codes(finalStatus).Contains(IsClosed(l) ? l.Status : 0);

        /// <summary>The leads a user's lead figures count: head office all, other employees those assigned to them, partners their firm's.</summary>
        public IEnumerable<Lead> LeadsOf(User u)
        {
            if (u == null) return Enumerable.Empty<Lead>();
            if (u.UserTypeID == 5) return u.RoleID == 22 ? Leads : Leads.Where(l => l.AssignTo == u.UserID);
            return Leads.Where(l => l.PartnerID == u.PartnerID);
        }
    }
}

// Records of the store, apart from QuadaRo.Server so that code using both the server and the
// app's viewModel namespace meets no clashing names (the app has its own Lead, Activity, Answer).
namespace QuadaRo.Server.Data
{
    public partial class User
    {
        public int UserID { get; set; }
        public int LID { get; set; }
        public string LoginName { get; set; }
        public string Password { get; set; }
        /// <summary>2 partner, 3 partner's sub-user, 5 employee; others are refused by the app.</summary>
        public int UserTypeID { get; set; }
        /// <summary>22 head office; 21 partner.</summary>
        public int RoleID { get; set; }
        public int DepartmentID { get; set; }
        public int PartnerID { get; set; }
        public string UserName { get; set; }
        public string EmailID { get; set; }
        public string Phone { get; set; }
        /// <summary>"0" all modules, else a list: 1 Marcom, 2 Communication, 3 Business trend, 4 Events, 5 Claim, 6 Lead, 7 Reseller, 8 Price list.</summary>
        public string AssignModules { get; set; } = "0";
        public string SubUserPID { get; set; }
        public string SubUserUserID { get; set; }
        /// <summary>The senior (SM/BM) shown on the dashboard's contact card.</summary>
        public int ManagerID { get; set; }
        public string Designation { get; set; }
        public string City { get; set; }
        public string Photo { get; set; }
        public string ProductAssign { get; set; }
        public bool IsAddLead { get; set; } = true;
        public bool IsActive { get; set; } = true;
    }

    public partial class Partner
    {
        public int PartnerID { get; set; }
        public string PartnerName { get; set; }
        public string City { get; set; }
        public string SAPCODE { get; set; }
        public int StateID { get; set; }
    }

    public partial class Notification
    {
        public int NotificationID { get; set; }
        public int UserID { get; set; }
        /// <summary>1 lead, 2 event, 3 marcom, 4 channel speak, 5 scheme, 6 price list, 7 lead history, 8 question, 9 today's activities, 11 opportunities, 10/12/13/14 reminders.</summary>
        public int NotificationCategoryID { get; set; }
        public int Reference_ID { get; set; }
        public string NotificationText { get; set; }
        public string NotificationMessage { get; set; }
        public DateTime NotificationDate { get; set; }
        public bool IsRead { get; set; }
    }

    public partial class Lead
    {
        public int Lead_ID { get; set; }
        public string Lead_No { get; set; }
        public int PartnerID { get; set; }
        public int CreatedBy { get; set; }
        public int AssignTo { get; set; }
        public int LWFProcess_ID { get; set; } = 1;
        public int Status { get; set; }
        public DateTime CreatedDate { get; set; }
        public int Product_ID { get; set; }
        public int Vertical_ID { get; set; }
        public int StateID { get; set; }
        public int CityID { get; set; }
        public string CustomerName { get; set; }
        public string CompanyName { get; set; }
        public string Mobile { get; set; }
        public string EmailID { get; set; }
    }

    public partial class Activity
    {
        public int ActivityID { get; set; }
        public string ActivityNo { get; set; }
        public int UserID { get; set; }
        public int ActivityTypeID { get; set; }
        public int SubActivityTypeID { get; set; }
        public int PartnerID { get; set; }
        public int LeadID { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }
        /// <summary>0 open (no outcome yet), else the outcome status id.</summary>
        public int Status { get; set; }
        public string Remarks { get; set; }
    }

    public partial class Opportunity
    {
        public int OpportunityID { get; set; }
        public string OpportunityNo { get; set; }
        public int UserID { get; set; }
        public int ActivityID { get; set; }
        public string Subject { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime ExpectedClosureDate { get; set; }
        /// <summary>"Open", "In Process", "Won" or "Lost".</summary>
        public string Status { get; set; } = "Open";
        public int Quantity { get; set; }
        public decimal ExpectedValue { get; set; }

        [JsonIgnore] public bool IsOpen => Status == "Open" || Status == "In Process";
    }

    public partial class Question
    {
        public int Q_Id { get; set; }
        /// <summary>Starts with "Q": the app's thank-you page reads "2", "L" and "F" as other things.</summary>
        public string Q_Code { get; set; }
        public int UserID { get; set; }
        public string Q_Text { get; set; }
        /// <summary>1 public, 2 private.</summary>
        public int Q_Type { get; set; } = 1;
        /// <summary>0 pending, 1 approved, 2 rejected.</summary>
        public int Is_Approved { get; set; }
        /// <summary>The employee asked to answer it.</summary>
        public int AssignTo { get; set; }
        public DateTime Created_Date { get; set; }
        public int Upvote_Count { get; set; }
        public int Downvote_Count { get; set; }
        public List<Answer> Answers { get; set; } = new();

        [JsonIgnore] public string StatusText => Is_Approved == 1 ? "Approved" : Is_Approved == 2 ? "Rejected" : "Pending for approval";
    }

    public partial class Answer
    {
        public int A_Id { get; set; }
        public int UserID { get; set; }
        public string Answer_Detail { get; set; }
        public DateTime Created_Date { get; set; }
    }

    public partial class Communication
    {
        public int communication_ID { get; set; }
        public string EmailSubject { get; set; }
        public string EmailText { get; set; }
        public DateTime Date { get; set; }
        /// <summary>"Yes": the text is shown as HTML; otherwise PageFile is an address.</summary>
        public string DownloadType { get; set; } = "Yes";
        public string PageFile { get; set; } = "";
        /// <summary>User types it is shared with, e.g. "2,3,5".</summary>
        public string SharedWith { get; set; } = "2,3,5";
    }

    /// <summary>A partner's budget and actual sales of one month (business trend).</summary>
    public partial class PartnerSale
    {
        public int PartnerID { get; set; }
        public int Year { get; set; }
        public int Month { get; set; }
        public double Budget { get; set; }
        public double Mono { get; set; }
        public double Colors { get; set; }
        public double Cons { get; set; }
        public double Spares { get; set; }
        public double Others { get; set; }

        [JsonIgnore] public double Actual => Mono + Colors + Cons + Spares + Others;
    }

    public class PushRegistration
    {
        public int UserID { get; set; }
        public string DeviceId { get; set; }
        public string PushRegistrationID { get; set; }
        public int IsDeviceActive { get; set; }
        public string PlatformName { get; set; }
        public DateTime UpdatedDate { get; set; }
    }

    public class SentMail
    {
        public string To { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public DateTime Date { get; set; }
    }
}
