// The core jobs through the phone, as a user runs them: forgot password, the side menu, logout,
// the dashboards, the senior card, the dashboard shortcuts, push registration, the version check,
// notifications and the thank-you page. Sign-in is in SignInTests, start-up in StartUpTests.
using System;
using System.IO;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
using QuadaRo.Server.Data;
using Xunit;
using static QuadaRo.Tests.TestPhone;

namespace QuadaRo.Tests
{
    public class CoreTests
    {
        /// <summary>
        /// Every test reads the one server store that all phones in the run share, always under
        /// Store.Sync.
        /// </summary>
        static Store S => ServerStore;

        static User Seeded(Func<User, bool> which)
        {
            // Returns the first seeded user that matches the filter, taken under the lock. First
            // throws if no user matches.
            lock (S.Sync) return S.Users.First(which);
        }

        /// <summary>
        /// Users picked by field values: type 2 for the partner, type 3 for the sub-user, and type
        /// 5 with role 22 for head office.
        /// </summary>
        static User PartnerUser => Seeded(u => u.UserTypeID == 2);
        static User SubUser => Seeded(u => u.UserTypeID == 3);
        static User HeadOffice => Seeded(u => u.UserTypeID == 5 && u.RoleID == 22);

        /// <summary>
        /// Gives a new temp path on each call, so a test that restarts a phone from saved state
        /// shares that file with no other test.
        /// </summary>
        static string NewState() => Path.Combine(Path.GetTempPath(), "quadaro-test-" + Guid.NewGuid().ToString("N") + ".json");

        // A label or entry on screen with its text, as the phone prints it.
        static string Shows(string name, object text) => $"[{name}] \"{text}\"";

        // Runs a tap that opens another page, checks the page and goes back.
        static void Opens<TPage>(Phone phone, string command)
        {
            phone.Run(command);
            // The is test also accepts a subclass of TPage. The failure message names the page
            // that was shown instead.
            Assert.True(phone.CurrentPage is TPage, $"{command}: {phone.CurrentPage?.GetType().Name} instead of {typeof(TPage).Name}");
            // Back returns to the page the tap started from, so several Opens calls can follow one
            // another from the same dashboard.
            phone.Run("back");
        }

        // ---- forgot password ----

        [Fact]
        public void ForgotPasswordMailsAKnownUserAndReturnsToLogin()
        {
            var u = SubUser;
            int mails;
            // Mails already sent to this address are counted first, since other tests in the
            // shared store may have mailed it too.
            lock (S.Sync) mails = S.SentMails.Count(m => m.To == u.EmailID);
            // A phone that is started but not signed in; the forgot-password link is tapped from
            // its first page.
            using var phone = TestPhone.Start();
            phone.Run("tap Forgot Password");
            Assert.IsType<ForgetPassoword>(phone.CurrentPage);

            phone.Run("type txtUserName " + u.EmailID);
            phone.Run("tap btnlogn");

            Assert.Contains("Your password has been sent to your registered email ID.", phone.Toasts);
            Assert.IsType<Login>(phone.CurrentPage);
            // Exactly one new mail to that address, compared with the count taken before.
            lock (S.Sync) Assert.Equal(mails + 1, S.SentMails.Count(m => m.To == u.EmailID));
        }

        [Fact]
        public void ForgotPasswordRefusesAnEmptyOrUnknownEmail()
        {
            using var phone = TestPhone.Start();
            phone.Run("tap Forgot Password");

            phone.Run("tap btnlogn");
            // An empty user name gives this toast and no other.
            Assert.Equal(new[] { "Please enter UserName" }, phone.Toasts);

            phone.Run("type txtUserName nobody@nowhere.example");
            phone.Run("tap btnlogn");
            // Last is used because the list also holds the toasts of earlier taps on this phone.
            Assert.Equal("This email ID is not registered with us.", phone.Toasts.Last());
            Assert.IsType<ForgetPassoword>(phone.CurrentPage);

            phone.Run("tap Login");
            Assert.IsType<Login>(phone.CurrentPage);
        }

        // ---- side menu ----

        [Fact]
        public void MenuShowsTheProfileAndTheUnreadCount()
        {
            var u = PartnerUser;
            using var phone = SignIn(u);
            int unread;
            Partner firm;
            // The unread count and the user's firm are read together under one lock, so they match
            // the state the menu is drawn from.
            lock (S.Sync) { unread = S.UnreadNotifications(u.UserID); firm = S.PartnerById(u.PartnerID); }

            string menu = phone.Run("menu");

            Assert.Contains("UsersMaster", menu);
            Assert.Contains(Shows("lblname", u.UserName), menu);
            Assert.Contains(Shows("lblpartnerorganisation", firm.PartnerName), menu);
            Assert.Contains(Shows("lblcity", firm.City), menu);
            Assert.Contains(Shows("lblpartnersapcode", "Partner Code: " + firm.SAPCODE), menu);
            Assert.Contains(Shows("lblroduct", "Product: " + u.ProductAssign), menu);
            // The unread count is printed in the same row as the Notification entry.
            Assert.Contains($"label \"Notification\" · label \"{unread}\"", menu);
            // The user's photo path appears in the printed menu.
            Assert.Contains(u.Photo, menu);
            Opens<Channelspeakuserprofile>(phone, "tap bgimage");
        }

        [Fact]
        public void EachMenuEntryOpensItsPage()
        {
            using var phone = SignIn(TestPhone.Employee);   // all modules
            // Opens the menu before each row, because a row tap leaves the menu. Opens then checks
            // the page and goes back.
            void Entry<TPage>(int row)
            {
                phone.Run("menu");
                Opens<TPage>(phone, "row MenuItemsListView " + row);
            }
            // Menu rows 1 to 8 in order; row 9 is logout, used in the logout test.
            Entry<UsersDetail>(1);
            Entry<PrimeCRM>(2);
            Entry<LeadDashBoard>(3);
            Entry<SearchMarcom>(4);
            Entry<SchemeAdmin>(5);
            Entry<ChannelSpeak>(6);
            Entry<EventViewForEmployee>(7);
            Entry<NotificationShow>(8);
            // No entry was refused for the employee.
            Assert.Empty(phone.Toasts.Where(t => t.Contains("Permission")));
        }

        [Fact]
        public void ModulesSwitchedOffAreNotAllowed()
        {
            // The sub-user's modules are 3 (business trend) and 6 (lead); no Prime CRM for partners.
            using var phone = SignIn(SubUser);
            phone.Run("menu");
            foreach (int row in new[] { 2, 4, 7 })   // Prime CRM, Marcom, Events
            {
                // The toasts counted so far let Skip keep only the toast this row raises, which
                // must be exactly one.
                int toasts = phone.Toasts.Count();
                phone.Run("row MenuItemsListView " + row);
                Assert.Equal("Permission not Allowed.", phone.Toasts.Skip(toasts).Single());
                // A refused row leaves the menu page current, so the next row can be tapped
                // without reopening the menu.
                Assert.IsType<UsersMaster>(phone.CurrentPage);
            }
            // Row 3, the lead dashboard, falls within the sub-user's modules and opens.
            Opens<LeadDashBoard>(phone, "row MenuItemsListView 3");

            // A sub-user may not ask in Channel Speak.
            phone.Run("tap Ask");
            Assert.Equal("Permission not Allowed.", phone.Toasts.Last());
            Assert.IsType<UsersDetail>(phone.CurrentPage);
        }

        // ---- logout ----

        [Fact]
        public void LogoutReturnsToLoginAndTheNextStartShowsLogin()
        {
            string state = NewState();
            // The first phone is disposed before the second one starts on the same state file.
            using (var phone = SignIn(PartnerUser, state))
            {
                phone.Run("menu");
                // Row 9 of the menu logs out.
                phone.Run("row MenuItemsListView 9");
                Assert.IsType<Login>(phone.CurrentPage);
            }
            using var again = TestPhone.Start(state);
            // A start from the state saved after logout lands on Login, not on a dashboard.
            Assert.IsType<Login>(again.CurrentPage);
        }

        // ---- partner dashboard ----

        [Fact]
        public void PartnerAndSubUserDashboardsShowTheFirmsFigures()
        {
            var u = PartnerUser;
            // Joins the printed lines of the three lead labels, so two screens can be compared
            // whole without working out the figures.
            string Figures(string screen) => string.Join("|", new[] { "lblOpen", "lblInProcess", "lblClosed" }.Select(n => screen.Split('\n').First(l => l.Contains($"[{n}]"))));
            string partnerScreen;
            using (var phone = SignIn(u))
            {
                partnerScreen = phone.Screen();
                Lead[] leads;
                PartnerSale april;
                int cards;
                lock (S.Sync)
                {
                    // Leads of the firm created in the last 1200 days, the range the dashboard
                    // figures are expected to cover.
                    leads = S.Leads.Where(l => l.PartnerID == u.PartnerID && l.CreatedDate >= DateTime.Now.AddDays(-1200)).ToArray();
                    // The April 2018 sales row supplies the values expected in the chart's Apr
                    // columns.
                    april = S.PartnerSales.First(s => s.PartnerID == u.PartnerID && s.Year == 2018 && s.Month == 4);
                    // The carousel holds published type-1 questions, at most five. With 7 in the
                    // store, for example, it shows 5 items.
                    cards = Math.Min(5, S.Questions.Count(q => q.Is_Approved == 1 && q.Q_Type == 1));
                }
                // PartnerLeadIn matches a lead against stage codes given as one comma string: "0"
                // for Open, "1" for In Process and "2,3,4" for Closed.
                Assert.Contains(Shows("lblOpen", leads.Count(l => Store.PartnerLeadIn(l, "0"))), partnerScreen);
                Assert.Contains(Shows("lblInProcess", leads.Count(l => Store.PartnerLeadIn(l, "1"))), partnerScreen);
                Assert.Contains(Shows("lblClosed", leads.Count(l => Store.PartnerLeadIn(l, "2,3,4"))), partnerScreen);
                Assert.Contains($"series \"Budget\" (ColumnSeries Month/Budget): Apr {april.Budget}", partnerScreen);
                Assert.Contains($"series \"Actual\" (ColumnSeries Month/Actual): Apr {april.Actual}", partnerScreen);
                Assert.Contains($"carousel [CarouselConversion] {cards} items", partnerScreen);
                // Question text appears with its HTML tags stripped.
                Assert.DoesNotContain("<p>", partnerScreen);
                Assert.Contains("My BM", partnerScreen);
                // Modules 1,3,4,6,8: no communication (2).
                Assert.Contains("Training Videos", partnerScreen);
                Assert.DoesNotContain("CarouselCommunication", partnerScreen);
            }

            using var sub = SignIn(SubUser);   // modules 3,6: the firm's figures, no Marcom
            string subScreen = sub.Screen();
            // The sub-user's three lead figures are the same as the partner's for the same firm.
            Assert.Equal(Figures(partnerScreen), Figures(subScreen));
            Assert.Contains("Business Trend", subScreen);
            Assert.DoesNotContain("Training Videos", subScreen);
        }

        // ---- employee dashboards ----

        [Fact]
        public void EmployeeDashboardShowsLeadTilesAndCrmFigures()
        {
            var u = TestPhone.Employee;
            using var phone = SignIn(u);
            string screen = phone.Screen();
            // Window with default bounds gives the date range for the CRM figures. Activities and
            // opportunities are taken from that range, with from included and to excluded.
            var (from, to) = Store.Window(default, default);
            int tile2, tile3, closed, acts, open, opps, won;
            decimal funnel;
            lock (S.Sync)
            {
                // LeadsOf gives the leads this employee may see, limited to the same 1200-day
                // range as the dashboard.
                var leads = S.LeadsOf(u).Where(l => l.CreatedDate >= DateTime.Now.AddDays(-1200)).ToList();
                // EmployeeLeadIn takes a number as well as stage codes. The three tiles use 2 with
                // "0", 3 with "0", and 3 with "2,3,4".
                tile2 = leads.Count(l => Store.EmployeeLeadIn(l, 2, "0"));
                tile3 = leads.Count(l => Store.EmployeeLeadIn(l, 3, "0"));
                closed = leads.Count(l => Store.EmployeeLeadIn(l, 3, "2,3,4"));
                var a = S.Activities.Where(x => x.UserID == u.UserID && x.StartDate >= from && x.StartDate < to).ToList();
                var o = S.Opportunities.Where(x => x.UserID == u.UserID && x.StartDate >= from && x.StartDate < to).ToList();
                (acts, open, opps, won) = (a.Count, a.Count(x => x.Status == 0), o.Count, o.Count(x => x.Status == "Won"));
                // The funnel is the expected value of open opportunities divided by 100000 and
                // rounded. For example, 2,340,000 gives 23.4, which prints as 23.
                funnel = Math.Round(o.Where(x => x.IsOpen).Sum(x => x.ExpectedValue) / 100000);
            }
            Assert.Contains(Shows("btnEmployeeopen", "Allocation"), screen);
            Assert.Contains(Shows("lblEmployeeOpen", tile2), screen);
            Assert.Contains(Shows("lblEmployeeInProcess", tile3), screen);
            Assert.Contains(Shows("lblEmployeeClosed", closed), screen);
            // The CRM labels print their figure with one space on each side.
            Assert.Contains(Shows("lbl_activity_total", $" {acts} "), screen);
            Assert.Contains(Shows("lbl_activity_open", $" {open} "), screen);
            Assert.Contains(Shows("lbl_opt_total", $" {opps} "), screen);
            Assert.Contains(Shows("lbl_opt_win", $" {won} "), screen);
            Assert.Contains(Shows("lbl_funnel", $" {funnel} "), screen);
            Assert.Contains("My SM", screen);
            // Communications shared with employees, each with its date.
            Communication latest;
            // The newest communication shared with type 5 whose date is not in the future.
            lock (S.Sync) latest = S.Communications.Where(c => c.SharedWith.Contains("5") && c.Date <= DateTime.Now).OrderByDescending(c => c.Date).First();
            // The date is formatted with Api.Day, so the expected text matches the label.
            Assert.Contains($"label \"{Api.Day(latest.Date)}\" · label \"{latest.EmailSubject}\"", screen);
        }

        [Fact]
        public void HeadOfficeDashboardCountsEveryLeadByStage()
        {
            using var phone = SignIn(HeadOffice);
            string screen = phone.Screen();
            int open, allocation;
            lock (S.Sync)
            {
                var leads = S.Leads.Where(l => l.CreatedDate >= DateTime.Now.AddDays(-1200)).ToList();
                // Head office counts every lead in the range, not a subset. Open uses 4 with "0",
                // and Allocation uses 2 with "0".
                open = leads.Count(l => Store.EmployeeLeadIn(l, 4, "0"));
                allocation = leads.Count(l => Store.EmployeeLeadIn(l, 2, "0"));
            }
            // The tiles carry captions different from the employee's: Open, Allocation and
            // Execution.
            Assert.Contains(Shows("btnEmployeeopen", "Open"), screen);
            Assert.Contains(Shows("btnEmployeeinprogress", "Allocation"), screen);
            Assert.Contains(Shows("btnEmployeeclosed", "Execution"), screen);
            Assert.Contains(Shows("lblEmployeeOpen", open), screen);
            Assert.Contains(Shows("lblEmployeeInProcess", allocation), screen);
        }

        // ---- senior contact card ----

        [Fact]
        public void SeniorCardCallsAndMailsTheManager()
        {
            var u = TestPhone.Employee;
            // The card shows the user's manager, found by ManagerID.
            var senior = Seeded(x => x.UserID == u.ManagerID);
            using (var phone = SignIn(u))
            {
                string screen = phone.Screen();
                Assert.Contains(Shows("lnkUserName", senior.UserName), screen);
                Assert.Contains(senior.Photo, screen);

                phone.Run("tap LabelPhone");
                // The dialled number is recorded in the phone's Events.
                Assert.Contains("phone dials: " + senior.Phone, phone.Events);
                phone.Run("tap lblEmailID");
                // The mail event must start with the manager's address; the text after it is not
                // checked.
                Assert.Contains(phone.Events, e => e.StartsWith("e-mail app opens: to " + senior.EmailID));
            }

            // Head office has its senior too.
            var ho = HeadOffice;
            var hoSenior = Seeded(x => x.UserID == ho.ManagerID);
            using var hoPhone = SignIn(ho);
            // The head office card shows its own manager the same way.
            Assert.Contains(Shows("lnkUserName", hoSenior.UserName), hoPhone.Screen());
        }

        [Fact]
        public void RefusedPhonePermissionShowsDenied()
        {
            using var phone = SignIn(TestPhone.Employee);
            // From here on the phone refuses permission requests. The finally block sets the flag
            // back even when an assertion fails.
            phone.RefusePermissions = true;
            try
            {
                // A refused call permission first raises a Need Call alert, and OK then leads to a
                // Denied alert.
                Assert.Contains("--- alert \"Need Call\" ---", phone.Run("tap LabelPhone"));
                Assert.Contains("--- alert \"Denied\" ---", phone.Run("tap OK"));
                phone.Run("tap OK");
                // No dial event was recorded.
                Assert.DoesNotContain(phone.Events, e => e.StartsWith("phone dials"));
            }
            finally { phone.RefusePermissions = false; }
        }

        // ---- dashboard shortcuts ----

        [Fact]
        public void PartnerDashboardShortcutsOpenTheirPages()
        {
            using var phone = SignIn(PartnerUser);
            Opens<SearchMarcom>(phone, "tap Marcom");
            Opens<PriceListViewAdmin>(phone, "tap Price List");
            Opens<TrainingVideosList>(phone, "tap Training Videos");
            // View All appears more than once on the dashboard, so the number after # picks which
            // one is tapped.
            Opens<SearchMarcom>(phone, "tap View All#1");
            Opens<AddLead>(phone, "tap Add Lead");
            Opens<LeadDashBoard>(phone, "tap View All#2");
            Opens<LeadSearchBindPartner>(phone, "tap Open");
            Opens<LeadSearchBindPartner>(phone, "tap In Process");
            Opens<LeadSearchBindPartner>(phone, "tap Closed");
            Opens<AskQuestionsCS>(phone, "tap Ask");
            Opens<ChannelSpeak>(phone, "tap View All#4");
            Opens<ChannelSpeak>(phone, "tap (");   // a conversation card
            Opens<NotificationShow>(phone, "tap stc_notification");
            // The search term is typed first, and tapping the search field then opens the list of
            // results.
            phone.Run("type txtsearchproduct toner");
            Opens<SearchMarcomList>(phone, "tap txtsearchproduct");
        }

        [Fact]
        public void EmployeeDashboardShortcutsOpenTheirPages()
        {
            using var phone = SignIn(TestPhone.Employee);
            // All three lead tiles open the same lead search page.
            Opens<LeadSearchBind>(phone, "tap btnEmployeeopen");
            Opens<LeadSearchBind>(phone, "tap btnEmployeeinprogress");
            Opens<LeadSearchBind>(phone, "tap btnEmployeeclosed");
            Opens<PrimeCRM>(phone, "tap View All#3");
            Opens<ManageActivityListGraph>(phone, "tap Activities:");
            Opens<ManageOpportunityListGraph>(phone, "tap Opportunities:");
            Opens<CommunicationAdmin>(phone, "tap View All#5");
            // Read more opens the full text of the latest communication shared with employees.
            phone.Run("tap Read more...");
            Assert.IsType<CommunicationTextView>(phone.CurrentPage);
            Communication latest;
            lock (S.Sync) latest = S.Communications.Where(c => c.SharedWith.Contains("5") && c.Date <= DateTime.Now).OrderByDescending(c => c.Date).First();
            Assert.Contains(latest.EmailSubject, phone.Screen());
        }

        // ---- push registration ----

        [Fact]
        public void DashboardRegistersThePushTokenForUserAndDevice()
        {
            var u = PartnerUser;
            // Taken before sign-in, so the registration written during sign-in must carry a time
            // no earlier than this.
            var before = DateTime.Now;
            using var phone = SignIn(u);
            PushRegistration reg;
            // Single fails if this user and device pair has more than one row, although other
            // tests sign the same user in on the same device too.
            lock (S.Sync) reg = S.PushRegistrations.Single(r => r.UserID == u.UserID && r.DeviceId == Plugin.DeviceInfo.CrossDeviceInfo.Current.Id);
            // The stored registration id is the push plugin's current token.
            Assert.Equal(Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Token, reg.PushRegistrationID);
            Assert.Equal(1, reg.IsDeviceActive);
            Assert.Equal("Android", reg.PlatformName);
            Assert.True(reg.UpdatedDate >= before);
        }

        // ---- app version check ----

        [Fact]
        public void AnOlderAppIsAskedToUpdate()
        {
            string state = NewState(), api;
            // A first sign-in saves state to the file and gives the server address, so the second
            // phone can reuse both.
            using (var first = SignIn(TestPhone.Employee, state))
                api = first.BaseAddress;

            // Starts a phone reporting app version 1.0 against the same server and state, so it
            // signs in straight from the saved state.
            using var old = Phone.Start(api, state, "1.0");
            // The update popup is the only popup shown. After OK, the signed-in dashboard is
            // current.
            Assert.IsType<AppVersionPopup>(old.Popups.Single());
            Assert.Contains("A new version of the app is available.", old.Screen());
            old.Run("tap OK");
            Assert.Empty(old.Popups);
            Assert.IsType<UsersDetail>(old.CurrentPage);
        }

        // ---- notifications ----

        [Fact]
        public void ReadingANotificationOpensItsPageAndLowersTheCount()
        {
            var u = PartnerUser;
            string state = NewState();
            Notification n;
            int unread;
            using (var phone = SignIn(u, state))
            {
                lock (S.Sync)
                {
                    // An unread category-6 notification of this user; reading it opens the price
                    // list.
                    n = S.Notifications.First(x => x.UserID == u.UserID && x.NotificationCategoryID == 6 && !x.IsRead);
                    unread = S.UnreadNotifications(u.UserID);
                }
                phone.Run("menu");
                string list = phone.Run("row MenuItemsListView 8");
                Assert.Contains($"NotificationShow \"Notification ({unread})\"", list);
                // The list holds every notification of the user, whether read or not.
                lock (S.Sync) Assert.Contains($"[LVOldNotification] {S.Notifications.Count(x => x.UserID == u.UserID)} rows", list);

                phone.Run("tap " + n.NotificationText);
                Assert.IsType<PriceListViewAdmin>(phone.CurrentPage);
                // The tap marks the stored notification as read.
                lock (S.Sync) Assert.True(n.IsRead);
            }
            using var again = TestPhone.Start(state);   // signs in from the splash
            // The dashboard count after restarting is one lower than before the notification was
            // read.
            Assert.Contains(Shows("lbl_notification", unread - 1), again.Screen());
        }

        [Fact]
        public void QuestionNotificationShowsTheQuestion()
        {
            var u = TestPhone.Employee;
            using var phone = SignIn(u);
            Notification n;
            Question q;
            lock (S.Sync)
            {
                // A category-8 notification whose Reference_ID is a question id.
                n = S.Notifications.First(x => x.UserID == u.UserID && x.NotificationCategoryID == 8);
                q = S.Questions.First(x => x.Q_Id == n.Reference_ID);
            }
            phone.Run("tap stc_notification");
            string screen = phone.Run("tap " + n.NotificationText);

            Assert.IsType<NotificationView>(phone.CurrentPage);
            Assert.Contains(Shows("lblQuestionid", q.Q_Id), screen);
            Assert.Contains(Shows("lbldate", Api.Day(q.Created_Date)), screen);
            Assert.Contains(Shows("lblQuestion", q.Q_Text), screen);
            // The status label shows the question's StatusText from the store.
            Assert.Contains(Shows("lblStatus", q.StatusText), screen);
        }

        [Fact]
        public void ReminderPopupsProceedOnlyOnTheirDay()
        {
            var u = TestPhone.Employee;
            // Returns the text of the user's first notification of a given category, taken under
            // the lock.
            string Text(int category) { lock (S.Sync) return S.Notifications.First(x => x.UserID == u.UserID && x.NotificationCategoryID == category).NotificationText; }
            using (var phone = SignIn(u))
            {
                phone.Run("tap stc_notification");
                string today = phone.Run("tap " + Text(9));   // today's activities, dated today
                Assert.IsType<NotificationPopup>(phone.Popups.Single());
                Assert.Contains(Shows("btn_proceed", "Proceed"), today);
                phone.Run("tap Proceed");
                Assert.Empty(phone.Popups);
                Assert.IsType<ManageActivityListGraph>(phone.CurrentPage);
                phone.Run("back");

                phone.Run("tap " + Text(11));   // an opportunity closing today
                phone.Run("tap Proceed");
                Assert.IsType<OpportunityList>(phone.CurrentPage);
            }

            // The partner's reminder is days old: no Proceed.
            var p = PartnerUser;
            using var partner = SignIn(p);
            string old;
            // A category-12 notification of the partner.
            lock (S.Sync) old = S.Notifications.First(x => x.UserID == p.UserID && x.NotificationCategoryID == 12).NotificationText;
            partner.Run("tap stc_notification");
            string popup = partner.Run("tap " + old);
            Assert.Contains("popup NotificationPopup", popup);
            // The popup opens without a Proceed button, and back closes it.
            Assert.DoesNotContain("Proceed", popup);
            partner.Run("back");
            Assert.Empty(partner.Popups);
        }

        // ---- thank-you page ----

        [Fact]
        public void ThankYouAfterAQuestionLeadsBackToTheDashboard()
        {
            var u = TestPhone.Employee;
            using var phone = SignIn(u);
            // A random suffix keeps the text unique, since the question is looked up by text with
            // Single in a store shared across tests.
            string text = "Does the X300 take the TN-200 toner? " + Guid.NewGuid().ToString("N").Substring(0, 6);
            phone.Run("tap Ask");
            phone.Run("pick ddlDept 1");
            phone.Run("pick ddlArea 1");
            phone.Run("type txtQuestion " + text);
            // The submit button is tapped by its name, btnSubmit.
            string screen = phone.Run("tap btnSubmit");

            Assert.IsType<ThankYouPage>(phone.CurrentPage);
            string code;
            lock (S.Sync) code = S.Questions.Single(q => q.UserID == u.UserID && q.Q_Text == text).Q_Code;
            // The thank-you label ends with the code the server stored for the question.
            Assert.Contains(Shows("lblcontent", "Your question has been sent for moderation, your question no. is " + code), screen);

            phone.Run("tap Continue");
            Assert.IsType<UsersDetail>(phone.CurrentPage);
            // The phone recorded no crash during the whole flow.
            Assert.Empty(phone.Crashes);
        }
    }
}
