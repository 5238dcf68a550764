// Prime CRM activities, through the phone as a user would. Tests that write sign in as
// the head of the hierarchy (no other area counts his figures) and work on activities they create.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using PhoneStandIn;
using QuadaRo.Server;
using QuadaRo.Server.Data;
using Xunit;
using static QuadaRo.Tests.TestPhone;

namespace QuadaRo.Tests
{
    /// <summary>
    /// Drives the CRM activity screens through a simulated phone and checks what they show against
    /// the server's in-memory store. Each test signs in as Employee, as Senior (Employee's manager)
    /// or as Head, and moves through the app with Do commands. It then reads the returned screen
    /// text, the toasts and the type of the current page. Every read of the store's collections is
    /// made inside a lock on S.Sync. The helpers build on each other: ActivityList reaches the list
    /// page, CreateLeadVisit fills the form through FillLeadVisit and takes the new number from the
    /// last toast, and ActivityNo loads that record afterwards.
    /// </summary>
    public class ActivityTests
    {
        /// <summary>
        /// A shorthand for the shared server store, read again on each access.
        /// </summary>
        static Store S => ServerStore;

        /// <summary>
        /// Looked up by ID on every access, inside the store's lock.
        /// </summary>
        static User Senior { get { lock (S.Sync) return S.UserById(Employee.ManagerID); } }
        /// <summary>
        /// First throws when no user has UserTypeID 5 and ManagerID 0, so every test that signs in
        /// as Head would fail at that point.
        /// </summary>
        static User Head { get { lock (S.Sync) return S.Users.First(u => u.UserTypeID == 5 && u.ManagerID == 0); } }

        /// <summary>
        /// Returns null when no toast has been shown, so the callers that parse it either guard
        /// with ?? or rely on a toast being there.
        /// </summary>
        static string LastToast(Phone phone) => phone.Toasts.LastOrDefault();

        /// <summary>
        /// Throws for an unknown number. It reads the live record, so its fields show whatever the
        /// server saved after the last screen action.
        /// </summary>
        static Activity ActivityNo(string no) { lock (S.Sync) return S.Activities.First(a => a.ActivityNo == no); }

        // From the Prime CRM dashboard: the activity list through the chart page's "+".
        static string ActivityList(Phone phone)
        {
            // The order matters: the "+" button is on the activity chart page, and the popup it
            // opens holds the Activity List entry. The list screen's text is returned so callers
            // can assert on it.
            Do(phone, "tap Activity");
            Do(phone, "tap ic_addon_button.png");
            return Do(phone, "tap Activity List");
        }

        // The create page's fields for a lead visit with the partner, up to the remarks.
        static void FillLeadVisit(Phone phone, int days)
        {
            // The fields are picked in the same order the form checks them on submit.
            Do(phone, "pick ddl_activity_type Field Visit");
            Do(phone, "pick ddl_sub_activity Lead Visit with Partner");
            Do(phone, "pick ddl_partner PrintWorld Solutions");
            // The lead is chosen by its position in the list, not by name.
            Do(phone, "pick ddl_lead 1");
            // Day(days) gives the date that many days ahead, and start and end share it. With the
            // 10:30 start this makes StartDate today plus days plus 10.5 hours; for days = 4 the
            // attendee test expects Today.AddDays(4).AddHours(10.5).
            Do(phone, "date txt_start_date " + Day(days));
            Do(phone, "date txt_end_Date " + Day(days));
            Do(phone, "time txt_start_time 10:30");
            Do(phone, "time txt_end_time 11:30");
        }

        // Creates a lead visit from the list page; returns its number (from the server's toast).
        static string CreateLeadVisit(Phone phone, string remarks, int days = 3)
        {
            Do(phone, "tap Create_Activity");
            FillLeadVisit(phone, days);
            Do(phone, "type edt_remarks " + remarks);
            Do(phone, "tap Submit");
            // For the toast "Activity ACT123 created", group 1 is "ACT123". The ?? "" keeps
            // Regex.Match from throwing on a null toast, so the assert below fails with the real
            // toast as its message.
            var m = Regex.Match(LastToast(phone) ?? "", @"Activity (ACT\d+) created");
            Assert.True(m.Success, LastToast(phone));
            return m.Groups[1].Value;
        }

        /// <summary>
        /// Expects the carousel to show the employee's open activity that starts closest to now.
        /// Candidates are those with Status 0 that started less than 30 days ago. An activity 2
        /// hours in the past beats one a day ahead, because only the absolute distance from
        /// DateTime.Now counts.
        /// </summary>
        [Fact]
        public void DashboardShowsTheTopActivitiesAndItsTilesAndFaqOpen()
        {
            using var phone = SignInToPrimeCrm(Employee);
            string screen = phone.Screen();
            Activity next;
            lock (S.Sync)
                next = S.Activities.Where(a => a.UserID == Employee.UserID && a.Status == 0 && a.StartDate > DateTime.Today.AddDays(-30))
                    .OrderBy(a => Math.Abs((a.StartDate - DateTime.Now).Ticks)).First();
            Assert.Contains("carousel [Carousel_Activity]", screen);
            Assert.Contains($"label \"{next.ActivityNo}\"", screen);
            Assert.Contains("label \"Opportunity\"", screen);

            Do(phone, "tap ic_faq.png");
            Assert.IsType<PrimeFAQ>(phone.CurrentPage);
            Do(phone, "back");
            // Each tile is tapped from the dashboard, and back returns there before the next one,
            // so the order of the tuples does not matter.
            foreach (var (tile, page) in new[] { ("Activity", typeof(ManageActivityListGraph)), ("Opportunity", typeof(ManageOpportunityListGraph)), ("Account", typeof(ManageAccountListGraph)), ("Contact", typeof(ManageContactList)) })
            {
                Do(phone, "tap " + tile);
                Assert.IsType(page, phone.CurrentPage);
                Do(phone, "back");
            }
        }

        /// <summary>
        /// Opens Manage Opportunity and Manage Activity from the dashboard's view-all links. It
        /// checks the row icons in each and then searches activities by company name.
        /// </summary>
        [Fact]
        public void ManageDashboardOpensOnTheTabOfTheItemAndItsFilterSearches()
        {
            // The firstId of 40000 gives the new deal an ID above 32767, which the later check on
            // its outcome page depends on.
            var deal = AccountTests.NewOpportunity(Unique("Dashboard deal"), firstId: 40000);
            string won;
            lock (S.Sync) won = S.Opportunities.First(x => x.UserID == Employee.UserID && x.Status == "Won").OpportunityNo;
            using var phone = SignInToPrimeCrm(Employee);
            string dashboard = phone.Screen();
            // Takes the zero-based index of the first dashboard row with the Opportunity label and
            // adds one for the @ suffix. For example, Opportunity on index 2 gives lab_viewAll@3.
            int opportunity = Rows(dashboard).Select((l, i) => (l, i)).First(x => x.l.Contains("label \"Opportunity\"")).i + 1;

            // Out of reach, the page says so.
            Unreachable(phone, "tap lab_viewAll@1");
            // The failed tap leaves the WentWrong text as the last toast, and back then returns to
            // the dashboard before the real tap.
            Assert.Equal(WentWrong, LastToast(phone));
            Do(phone, "back");

            // Uses the row number worked out from the dashboard text read before the failed tap.
            string screen = Do(phone, $"tap lab_viewAll@{opportunity}");
            Assert.Contains("*Manage Opportunity*", screen);
            Assert.Contains("toolbar: [ic_filltericon.png]", screen);
            // The user's won opportunity shows the cross; an open one (its ID past 32767) opens its outcome.
            Assert.Contains("ic_cross.png", RowText(screen, won));
            // RowOf finds the deal's row on this screen, so the tap reaches its own ImgCreate
            // icon.
            Do(phone, $"tap ImgCreate@{RowOf(screen, deal.OpportunityNo)}");
            Assert.IsType<OpportunityOutcome>(phone.CurrentPage);
            Do(phone, "back");
            // Two backs go from the outcome page to the opportunity list and then to the
            // dashboard, where row 1's view-all opens Manage Activity.
            Do(phone, "back");
            screen = Do(phone, "tap lab_viewAll@1");
            Assert.Contains("*Manage Activity*", screen);
            // The create icon only on the user's open activities, none on the others.
            Activity open, done;
            lock (S.Sync)
            {
                // Looks only at the employee's activities from the last month. First throws if the
                // data lacks an open one or a non-open one.
                var mine = S.Activities.Where(a => a.UserID == Employee.UserID && a.StartDate > DateTime.Now.AddMonths(-1)).ToList();
                open = mine.First(a => a.Status == 0);
                done = mine.First(a => a.Status != 0);
            }
            Assert.Contains("[ImgCreate]", RowText(screen, open.ActivityNo));
            Assert.DoesNotContain("[ImgCreate]", RowText(screen, done.ActivityNo));

            screen = Do(phone, "tap ic_filltericon.png");
            Assert.Contains($"picker [ddlEmployee] \"{Employee.UserName}\"", screen);
            string company;
            lock (S.Sync) company = S.Leads.First(l => l.Lead_ID == open.LeadID).CompanyName;
            // The company name is typed in upper case, so a match shows the search ignores case.
            Do(phone, "type edt_search " + company.ToUpperInvariant());
            screen = Do(phone, "tap btnsearch");
            // An empty Popups list shows the search raised no dialog.
            Assert.Empty(phone.Popups);
            Assert.All(Rows(screen), r => Assert.Contains(company, r));
            Assert.Contains(open.ActivityNo, screen);
        }

        [Fact]
        public void ChartsCountTheTeamsActivitiesAndFollowTheEmployeeFilter()
        {
            // Counts activities of type 1 (the Field Visit slice) by the user's team, starting
            // from 30 days ago up to but not including 61 days ahead. The chart's number must
            // equal this count.
            int Visits(int userId)
            {
                lock (S.Sync)
                {
                    var team = S.Team(userId).Select(u => u.UserID).ToHashSet();
                    return S.Activities.Count(a => team.Contains(a.UserID) && a.ActivityTypeID == 1 && a.StartDate >= DateTime.Today.AddDays(-30) && a.StartDate < DateTime.Today.AddDays(61));
                }
            }
            using var phone = SignInToPrimeCrm(Senior);
            string screen = Do(phone, "tap Activity");
            Assert.Contains("series (DoughnutSeries lable/Count):", screen);
            // Senior's chart counts Senior's team. After filtering to Employee, the same slice
            // must equal Employee's team count.
            Assert.Contains($"Field Visit {Visits(Senior.UserID)}", screen);

            Do(phone, "tap ic_filltericon.png");
            Do(phone, "pick ddlEmployee " + Employee.UserName);
            screen = Do(phone, "tap btnsearch");
            Assert.Contains($"Field Visit {Visits(Employee.UserID)}", screen);
            // Picking an AType value redraws the chart, and an "Open" slice must then appear.
            screen = Do(phone, "pick AType 3");
            Assert.Contains("Open ", screen);

            screen = Do(phone, "tap ic_addon_button.png");
            Assert.Contains("popup ManageActivityPopup", screen);
            Assert.Contains("\"Create Activity\"", screen);
            screen = Do(phone, "tap Activity Outcome");
            // The title carries the row count in parentheses, and every listed activity must be
            // Open or Scheduled.
            Assert.Matches(@"\*Activity Ouctcome \(\d+\)\*", screen);
            Assert.All(Rows(screen), r => Assert.Matches("label \"(Open|Scheduled)\"", r));
        }

        /// <summary>
        /// Filters the activity list by reseller category, then by Closed status, then by a text
        /// search, reopening the filter panel each time.
        /// </summary>
        [Fact]
        public void ListFiltersByCategoryStatusAndText()
        {
            using var phone = SignInToPrimeCrm(Senior);
            string screen = ActivityList(phone);
            Assert.Matches(@"\*Activity List \(\d+\)\*", screen);
            Assert.Contains("\"Reseller\"", screen);
            Assert.Contains("\"Partner\"", screen);

            Do(phone, "tap ic_filltericon.png");
            // The reseller radio narrows the list. NotEmpty comes first because Assert.All would
            // also pass on zero rows.
            Do(phone, "check radS on");
            screen = Do(phone, "tap btnsearch");
            Assert.NotEmpty(Rows(screen));
            Assert.All(Rows(screen), r => Assert.Contains("label \"Reseller\"", r));

            Do(phone, "tap ic_filltericon.png");
            // The radio is switched off so the category filter does not carry into the status
            // search.
            Do(phone, "check radS off");
            Do(phone, "pick dd_type Closed");
            screen = Do(phone, "tap btnsearch");
            Assert.All(Rows(screen), r => Assert.DoesNotMatch("label \"(Open|Scheduled)\"", r));

            Do(phone, "tap ic_filltericon.png");
            Do(phone, "pick dd_type All");
            // The lowercase term must match exactly one row, the company named in the assertion
            // below.
            Do(phone, "type edt_search khan");
            screen = Do(phone, "tap btnsearch");
            Assert.Single(Rows(screen));
            Assert.Contains("Khan Textiles", screen);
        }

        /// <summary>
        /// Creates a lead visit with two attendees as Head. It checks the new list row, and checks
        /// that the stored record keeps the remarks, the attendees and the start time.
        /// </summary>
        [Fact]
        public void ACreatedActivityIsListedAndKeepsItsAttendees()
        {
            string remarks = Unique("Demo at the partner");
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            Do(phone, "tap Create_Activity");
            FillLeadVisit(phone, 4);
            Do(phone, "tap Add_Attendees");
            // Ticks the first two attendee rows, and the save button's label counts the selection.
            Do(phone, "tap check@1");
            string screen = Do(phone, "tap check@2");
            Assert.Contains("button [btnsave] \"Add(2)\"", screen);
            screen = Do(phone, "tap btnsave");
            Assert.Contains("label [lbl_selected_attendees] \"Selected Attendees(2)\"", screen);
            Do(phone, "type edt_remarks " + remarks);
            screen = Do(phone, "tap Submit");

            // If the toast does not match, group 1 is empty and the ActivityNo lookup below
            // throws.
            string no = Regex.Match(LastToast(phone), @"Activity (ACT\d+) created successfully\.").Groups[1].Value;
            Assert.IsType<ManageActivityListGraph>(phone.CurrentPage);
            var row = RowText(screen, no);
            Assert.Contains("\"Lead Visit with Partner\"", row);
            Assert.Contains("\"Scheduled\"", row);
            Assert.Contains("[ImgCreate]", row);
            var a = ActivityNo(no);
            Assert.Equal(remarks, a.Remarks);
            Assert.Equal(2, a.Attendees.Count);
            // Four days ahead at 10:30 gives Today plus 4 days plus 10.5 hours.
            Assert.Equal(DateTime.Today.AddDays(4).AddHours(10.5), a.StartDate);
        }

        /// <summary>
        /// Submit is tapped after each step, and the toast names the first field still missing, so
        /// the expected toasts follow the form's check order.
        /// </summary>
        [Fact]
        public void CreateAsksForTheFirstMissingFieldAndSendsTheNewPartnersMobile()
        {
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            Do(phone, "tap Create_Activity");
            void Expect(string toast) { Do(phone, "tap Submit"); Assert.Equal(toast, LastToast(phone)); }

            Expect("Please Select Activity");
            Do(phone, "pick ddl_activity_type Field Visit");
            Expect("Please Select Sub Activity");
            Do(phone, "pick ddl_sub_activity Lead Visit with Partner");
            Expect("Please Select Start Date");
            Do(phone, "date txt_start_date " + Day(2));
            Expect("Please Select End Date");
            Do(phone, "date txt_end_Date " + Day(2));
            Expect("Please Select Partner");

            // With New Partner Visit the partner is no longer asked for; the details of a new
            // organisation are asked for instead.
            Do(phone, "pick ddl_sub_activity New Partner Visit");
            Expect("Please Enter Organisation");
            string firm = Unique("Sai Copiers");
            Do(phone, "type edt_organisation " + firm);
            Expect("Please Enter Contact Name");
            Do(phone, "type edt_ContactName Sai Kumar");
            Expect("Please Enter Email ID");
            Do(phone, "type edt_emailid sai@saicopiers.example");
            Expect("Please Enter Mobile No");
            // A five-digit number counts as entered but is rejected as invalid; the ten-digit one
            // below is accepted.
            Do(phone, "type edt_mobileno 98220");
            Expect("Please Enter Valid Mobile No");
            Do(phone, "type edt_mobileno 9822001122");
            Expect("Please Enter Remarks");
            Do(phone, "type edt_remarks First visit");
            Do(phone, "tap Submit");

            // Takes the first ACT number anywhere in the toast.
            string no = Regex.Match(LastToast(phone), @"(ACT\d+)").Value;
            var a = ActivityNo(no);
            Assert.Equal(firm, a.PRorganisationName);
            Assert.Equal("9822001122", a.PRContactNo);
        }

        [Fact]
        public void ACompetitorAddedFromTheFormIsPickedAndOfflineIsToldOf()
        {
            string name = Unique("Vertex Print");
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            Do(phone, "tap Create_Activity");
            Do(phone, "pick ddl_activity_type Field Visit");
            Do(phone, "pick ddl_sub_activity Competition Study");
            // The create icon on this form opens the add-competitor popup.
            string screen = Do(phone, "tap ic_create_activity.png");
            Assert.Contains("popup AddCompetitorPopup", screen);
            Do(phone, "type edt_competitor " + name);
            screen = Do(phone, "tap Add");
            Assert.Equal($"Competitor {name} added.", LastToast(phone));
            // The competitor picker's line must contain the new name, which shows it was selected
            // right after being added.
            Assert.Contains(name, screen.Split('\n').First(l => l.Contains("[ddl_competitor]")));

            // Once offline, picking a sub-activity shows the connection toast instead of changing
            // the form.
            Do(phone, "offline on");
            Do(phone, "pick ddl_sub_activity Lead Visit with Partner");
            Assert.Equal("Please check internet connection.", LastToast(phone));
        }

        [Fact]
        public void AttendeesAreSearchedAndAtLeastOneIsNeeded()
        {
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            Do(phone, "tap Create_Activity");
            string screen = Do(phone, "tap Add_Attendees");
            int everyone;
            // The attendee list is expected to hold every active user whose UserTypeID is 2, 3 or
            // 5.
            lock (S.Sync) everyone = S.Users.Count(u => u.IsActive && (u.UserTypeID == 2 || u.UserTypeID == 3 || u.UserTypeID == 5));
            Assert.Contains($"list [lv_attendees] {everyone} rows", screen);

            Do(phone, "tap btnsave");
            Assert.Equal("Please select atleast one Attendee.", LastToast(phone));
            Do(phone, "tap ic_filltericon.png");
            // Searches by the lowercased first word of the employee's name and expects one row, so
            // that word must match only that user.
            Do(phone, "type edt_search " + Employee.UserName.Split(' ')[0].ToLowerInvariant());
            screen = Do(phone, "tap Search");
            Assert.Contains("list [lv_attendees] 1 rows", screen);
            Do(phone, "tap check@1");
            screen = Do(phone, "tap btnsave");
            Assert.IsType<AddActivity>(phone.CurrentPage);
            Assert.Contains("\"Selected Attendees(1)\"", screen);
            // Clearing removes the attendee label altogether rather than showing a count of zero.
            screen = Do(phone, "tap Clear_attendees");
            Assert.DoesNotContain("Selected Attendees", screen);
        }

        [Fact]
        public void AnOrderOutcomeWithAProductAndFilesMakesTheOpportunity()
        {
            // The temp files get unique names so runs do not reuse them, and the photo shares the
            // PDF's base name with a .jpg extension.
            var pdf = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Unique("quote").Replace(' ', '_') + ".pdf");
            var jpg = System.IO.Path.ChangeExtension(pdf, ".jpg");
            System.IO.File.WriteAllText(pdf, "quotation");
            System.IO.File.WriteAllBytes(jpg, new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
            string subject = Unique("X500 printers");
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            // The visit is set 3 days ahead by default.
            string no = CreateLeadVisit(phone, Unique("Visit"));

            // The screen is read again because the new activity now appears in the list.
            string screen = Do(phone, $"tap ImgCreate@{RowOf(phone.Screen(), no)}");
            Assert.IsType<ActivityOutcome>(phone.CurrentPage);
            Do(phone, "pick ddl_status Order Expected");
            Do(phone, "type edt_sub_title " + subject);
            Do(phone, "pick ddl_Order_Type Direct Order");
            Do(phone, "pick ddl_opt_category Hot");
            Do(phone, "pick ddl_opt_type New Business");
            Do(phone, "date txt_closure_Date " + Day(40));
            Do(phone, "tap ic_create_activity.png");
            Do(phone, "pick ddl_product Printers");
            Do(phone, "pick ddl_model X500 Colour Printer");
            Do(phone, "type edt_exp_qty 4");
            Do(phone, "type edt_exp_value 240000");
            screen = Do(phone, "tap btnsave");
            Assert.Contains("label [lbl_selected] \"Selected Product(1)\"", screen);
            // The follow-up dates, 9 days ahead, make the server add a child activity, which the
            // last assertion looks for.
            Do(phone, "date txt_fstart_date " + Day(9));
            Do(phone, "date txt_fend_Date " + Day(9));
            Do(phone, "tap Upload");
            // Each answer is queued before its tap, so the file and photo pickers take the paths
            // in that order.
            phone.Answers.Enqueue(pdf);
            Do(phone, "tap Select File");
            phone.Answers.Enqueue(jpg);
            Do(phone, "tap Select Photo");
            screen = Do(phone, "tap btnsave");
            Assert.Contains("label [lbl_file_selected] \"Selected Files(2)\"", screen);
            Do(phone, "type edt_remarks Wants a quote for 4 units");
            screen = Do(phone, "tap Submit");

            Assert.StartsWith($"Outcome saved: {no} closed as Order Expected, opportunity OPP", LastToast(phone));
            Assert.IsType<ManageActivityListGraph>(phone.CurrentPage);
            Assert.Contains("label \"Order Expected\"", RowText(screen, no));
            Assert.DoesNotContain("[ImgCreate]", RowText(screen, no));
            var a = ActivityNo(no);
            // A saved Order Expected outcome leaves Status at 3.
            Assert.Equal(3, a.Status);
            // The photo is expected before the PDF, the reverse of the order they were picked in.
            Assert.Equal(new[] { System.IO.Path.GetFileName(jpg), System.IO.Path.GetFileName(pdf) }, a.Outcome.Files);
            Opportunity o;
            // Single requires exactly one opportunity linked to this activity.
            lock (S.Sync) o = S.Opportunities.Single(x => x.ActivityID == a.ActivityID);
            Assert.Equal(subject, o.Subject);
            Assert.Equal(DateTime.Today.AddDays(40), o.ExpectedClosureDate.Date);
            Assert.Equal(4, o.Quantity);
            Assert.Equal(240000m, o.ExpectedValue);
            Assert.Equal(12, Assert.Single(o.Products).ModelID);
            // The follow-up activity points back through ParentActivityID and starts on the
            // follow-up date.
            lock (S.Sync) Assert.Contains(S.Activities, x => x.ParentActivityID == a.ActivityID && x.StartDate.Date == DateTime.Today.AddDays(9));
        }

        /// <summary>
        /// Walks the outcome form's checks in order, then deletes the only product so submitting
        /// asks for one again.
        /// </summary>
        [Fact]
        public void OutcomeAsksForTheFirstMissingFieldAndProductsCanBeDropped()
        {
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            string no = CreateLeadVisit(phone, Unique("Visit"));
            Do(phone, $"tap ImgCreate@{RowOf(phone.Screen(), no)}");
            void Expect(string toast) { Do(phone, "tap Submit"); Assert.Equal(toast, LastToast(phone)); }

            Expect("Please Select Activity Status");
            Do(phone, "pick ddl_status Order Expected");
            Expect("Please Enter Sub Activity");
            Do(phone, "type edt_sub_title Copiers");
            Expect("Please Select Order Type");
            Do(phone, "pick ddl_Order_Type Tender");
            Expect("Please Select Opportunity Category");
            Do(phone, "pick ddl_opt_category Warm");
            Expect("Please Select Opportunity Type");
            Do(phone, "pick ddl_opt_type Upgrade");
            Expect("Please Add Product");

            Do(phone, "tap ic_create_activity.png");
            // The product popup has its own save button and its own field checks.
            void ExpectOnProduct(string toast) { Do(phone, "tap btnsave"); Assert.Equal(toast, LastToast(phone)); }
            ExpectOnProduct("Please Select Product");
            Do(phone, "pick ddl_product Copiers");
            ExpectOnProduct("Please Select Model");
            Do(phone, "pick ddl_model C300 Copier");
            ExpectOnProduct("Please Enter Expected Quantity");
            Do(phone, "type edt_exp_qty 2");
            ExpectOnProduct("Please Enter Expected Value");
            Do(phone, "type edt_exp_value 90000");
            Do(phone, "tap btnsave");

            Expect("Please Select Follow up Start Date");
            Do(phone, "date txt_fstart_date " + Day(6));
            Expect("Please Select Follow up End Date");
            Do(phone, "date txt_fend_Date " + Day(6));
            Expect("Please Enter Remarks");

            // Tapping the selected-products label lists them, and DELETE removes the one shown.
            string screen = Do(phone, "tap Selected Product(1)");
            Assert.Contains("C300 Copier", screen);
            Do(phone, "tap DELETE");
            Assert.Equal("Successfully Deleted", LastToast(phone));
            Assert.IsType<ActivityOutcome>(phone.CurrentPage);
            Do(phone, "type edt_remarks Tender next month");
            // Even with remarks filled in, the product check fails again, showing the delete took
            // the product out of the form.
            Expect("Please Add Product");
            // No submit succeeded, so the activity is still open.
            Assert.Equal(0, ActivityNo(no).Status);
        }

        /// <summary>
        /// Creates an account and contact straight in the store for Head, books a customer visit on
        /// them, then finds it in the account's activity list and searches that list.
        /// </summary>
        [Fact]
        public void AnAccountsActivitiesAreListedAndSearched()
        {
            Account account;
            lock (S.Sync)
            {
                // IDs come from Store.NextId, and both records are added under the lock so the
                // server sees them whole.
                account = new Account { AccountID = Store.NextId(S.Accounts, x => x.AccountID), UserID = Head.UserID, Segment_id = 1, Vertical_ID = 1, OrganisationName = Unique("Patel Print House"), ContactName = "Nilesh Patel", CreatedDate = DateTime.Now };
                S.Accounts.Add(account);
                S.Contacts.Add(new Contact { Contact_ID = Store.NextId(S.Contacts, c => c.Contact_ID), AccountID = account.AccountID, UserID = Head.UserID, Name = "Nilesh Patel", ContactType = "P", CreatedDate = DateTime.Now });
            }
            using var phone = SignInToPrimeCrm(Head);
            ActivityList(phone);
            Do(phone, "tap Create_Activity");
            Do(phone, "pick ddl_activity_type Field Visit");
            Do(phone, "pick ddl_sub_activity Customer Visit");
            // The customer radio switches the form to account and contact pickers.
            Do(phone, "check radC on");
            Do(phone, "pick ddl_account " + account.OrganisationName);
            Do(phone, "pick ddl_contact Nilesh Patel");
            Do(phone, "date txt_start_date " + Day(5));
            Do(phone, "date txt_end_Date " + Day(5));
            Do(phone, "type edt_remarks Annual contract review");
            Do(phone, "tap Submit");
            string no = Regex.Match(LastToast(phone), @"(ACT\d+)").Value;
            Assert.Equal(account.AccountID, ActivityNo(no).AccountID);

            // Back returns to the dashboard so the Account tile leads to the account list.
            Do(phone, "back");
            Do(phone, "tap Account");
            Do(phone, "tap ic_addon_button.png");
            string screen = Do(phone, "tap Account List");
            // Activity Details on the account's own row opens that account's activity list.
            screen = Do(phone, $"tap Activity Details@{RowOf(screen, account.OrganisationName)}");
            Assert.IsType<AccountWiseActivityList>(phone.CurrentPage);
            var row = RowText(screen, no);
            Assert.Contains("\"End Customer\"", row);
            Assert.Contains("\"Nilesh Patel\"", row);
            Assert.Contains("\"Customer Visit\"", row);

            Do(phone, "tap ic_filltericon.png");
            Do(phone, "type edt_search nilesh");
            screen = Do(phone, "tap btnsearch");
            Assert.Contains(no, screen);
            Do(phone, "tap ic_filltericon.png");
            Do(phone, "type edt_search nobody");
            screen = Do(phone, "tap btnsearch");
            // A search with no match shows this toast and an empty list.
            Assert.Equal("No Record found", LastToast(phone));
            Assert.Contains("0 rows", screen);
        }

        [Fact]
        public void AnActivitysNumberShowsItsHistoryPage()
        {
            using var phone = SignInToPrimeCrm(Senior);
            string screen = ActivityList(phone);
            // Takes the ACT number of the first row, whose label can be tapped.
            var first = Regex.Match(Rows(screen)[0], "label \"(ACT\\d+)\" \\(tap\\)").Groups[1].Value;
            screen = Do(phone, "tap " + first);
            Assert.IsType<ActivityHistoryWebView>(phone.CurrentPage);
            // The web view's address ends with the activity's numeric ActivityID, not its ACT
            // number.
            Assert.Contains("web [Webview] https://crm.example/Activity/GetActivityCompleteHistoryForMobile/" + ActivityNo(first).ActivityID, screen);
        }
    }
}
