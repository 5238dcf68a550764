// Leads through the phone, for head office, an employee, a partner and
// its sub-user. Tests that write work on leads they add to the store themselves.
using System;
using System.Collections;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
using Xamarin.Forms;
using Xunit;
using static QuadaRo.Tests.TestPhone;
using SLead = QuadaRo.Server.Data.Lead;
using SStep = QuadaRo.Server.Data.LeadStep;

namespace QuadaRo.Tests
{
    /// <summary>
    /// Each test signs in on a new phone against one server store that lasts the whole run, so the
    /// seeded leads it reads (L1002 to L1006) must keep the stage, status and owner the assertions
    /// expect.
    /// </summary>
    public class LeadTests
    {
        /// <summary>
        /// Each value is a login and a password joined by one space; SignIn splits on that space
        /// and takes the first part as login and the second as password.
        /// </summary>
        const string HeadOffice = "meera.shah@quadaro.example Meera@123", Employee = "ravi.kumar@quadaro.example Ravi@123",
            PartnerUser = "prakash@printworld.example Partner@123", SubUser = "neha@printworld.example SubUser@123";

        // Signs in as WHO, one of the "login password" pairs above.
        static Phone SignIn(string who) => TestPhone.SignIn(who.Split(' ')[0], who.Split(' ')[1]);

        /// <summary>
        /// Opens the side menu and picks its fourth row (index 3), which lands on the lead
        /// dashboard; it returns the screen text read after that pick, which callers pass to RowOf
        /// to find a lead's row.
        /// </summary>
        static string OpenLeads(Phone phone)
        {
            phone.Run("menu");
            return phone.Run("row MenuItemsListView 3");
        }

        /// <summary>
        /// FindByName gives null for an unknown name, and the `as` cast gives null for a view of
        /// another type, so a wrong name or type fails later as a NullReferenceException rather
        /// than here.
        /// </summary>
        static T View<T>(Phone phone, string name) where T : class => phone.CurrentPage.FindByName(name) as T;

        /// <summary>
        /// Reads the rows bound to a list by casting its ItemsSource to IList, so Count is the
        /// number of items loaded; it defaults to the dashboard's list.
        /// </summary>
        static IList Items(Phone phone, string list = "lvLeadDetails") => (IList)View<ListView>(phone, list).ItemsSource;

        // A lead of the partner PrintWorld, added today at the stage given, assigned to assignTo.
        static SLead AddLead(int stage, int assignTo)
        {
            // Lead_ID is chosen and the lead added under one lock on the store's Sync object, so
            // no other holder of that lock can take the same id between the two steps.
            var s = ServerStore;
            lock (s.Sync)
            {
                int id = Store.NextId(s.Leads, l => l.Lead_ID);
                var lead = new SLead
                {
                    Lead_ID = id, Lead_No = "L" + id, PartnerID = 501, CreatedBy = 201, AssignTo = assignTo, LWFProcess_ID = stage,
                    CreatedDate = DateTime.Now, Product_ID = 1, Vertical_ID = 1, StateID = 1, CityID = 1, CustomerName = "Test Customer " + id,
                    CompanyName = "Test Company " + id, Mobile = "9700000" + id, EmailID = "c" + id + "@test.example", CustomerType_ID = 1,
                };
                // Every lead gets an opening step at stage 1, by the same user (201) that
                // CreatedBy names.
                lead.Steps.Add(new SStep { Date = DateTime.Now, AssignBy = 201, LWFProcess_ID = 1 });
                // A later stage adds a second step by 102 to assignTo: AddLead(3, 101) yields
                // steps for stages 1 and 3, while AddLead(1, 0) yields only the opening step.
                if (stage > 1) lead.Steps.Add(new SStep { Date = DateTime.Now, AssignBy = 102, AssignTo = assignTo, LWFProcess_ID = stage });
                s.Leads.Add(lead);
                return lead;
            }
        }

        // The role's tile captions, and each count is the length of the list its tile loads.
        [Theory]
        [InlineData(HeadOffice, "Open", "Allocation", "Excution")]
        [InlineData(Employee, "Allocation", "Excution", "Closed")]
        [InlineData(PartnerUser, "Open", "In Process", "Closed")]
        [InlineData(SubUser, "Open", "In Process", "Closed")]
        public void DashboardCountsAreTheTileLists(string who, string left, string middle, string right)
        {
            // `using var` disposes the phone when the test ends, even if an assertion fails.
            using var phone = SignIn(who);
            OpenLeads(phone);
            Assert.IsType<LeadDashBoard>(phone.CurrentPage);
            // Each tuple holds the tile's caption label, the count label that is tapped, and the
            // caption expected for the role.
            var tiles = new[] { ("lblopenho", "txtopen", left), ("lblInProcessho", "txtprocess", middle), ("lblClosedho", "txtclosed", right) };
            foreach (var (caption, count, text) in tiles)
            {
                Assert.Equal(text, View<Label>(phone, caption).Text);
                phone.Run("tap " + count);
                // Tapping a count label loads its list on the same page; if txtprocess reads "4",
                // lvLeadDetails must then hold 4 items.
                Assert.Equal(int.Parse(View<Label>(phone, count).Text), Items(phone).Count);
            }
        }

        // A row's call icon dials after the permission, its mail icon opens the mail; refused, no call.
        [Fact]
        public void CallAndMailFromARow()
        {
            using var phone = SignIn(PartnerUser);
            OpenLeads(phone);
            // The first item is read before any tap, so the expected number and address come from
            // the row that "@1" targets, since row numbers start at 1.
            var first = (viewModel.OpenInprocessClosedResult)Items(phone)[0];
            phone.Run("tap ic_callicon.png@1");
            Assert.Contains("phone dials: " + first.Mobile, phone.Events);
            phone.Run("tap ic_emailicon.png@1");
            Assert.Contains($"e-mail app opens: to {first.EmailID}, subject \"Lead Status\", body \"\"", phone.Events);
            // RefusePermissions is set inside try so that the finally block turns it back off even
            // when an assertion in between fails.
            try
            {
                phone.RefusePermissions = true;
                // With permissions refused, the call tap raises a "Need Call" alert, its OK leads
                // to "Denied", and the second OK dismisses that.
                Assert.Contains("--- alert \"Need Call\"", phone.Run("tap ic_callicon.png@1"));
                Assert.Contains("--- alert \"Denied\"", phone.Run("tap OK"));
                phone.Run("tap OK");
                // Only the first tap's dial may appear in the events; a dial after the refusal
                // would make this count 2.
                Assert.Single(phone.Events, e => e.StartsWith("phone dials"));
            }
            finally { phone.RefusePermissions = false; }
        }

        /// <summary>
        /// Fills every field of the add-lead form in this order; the email is a parameter so one
        /// test can submit an invalid address with all other fields valid.
        /// </summary>
        static void FillLeadForm(Phone phone, string email)
        {
            foreach (var line in new[] { "pick ddlcustomerType Corporate", "type txtname Rohit Sharma", "pick ddlleadsource Walk-in",
                "pick ddlproductcategory Printers", "pick ddlmodelno X300", "pick ddlvertial Healthcare", "pick ddlstate Maharashtra",
                "pick ddlcity Pune", "type txtorgnisatinname Sharma Diagnostics", "type txtemailid " + email, "type txtmobileno 9822200011" })
                phone.Run(line);
        }

        // A partner adds a lead from the lead dashboard's "+"; the thank-you page gives its number and it lists as open.
        [Fact]
        public void PartnerAddsALeadThatListsAsOpen()
        {
            using var phone = SignIn(PartnerUser);
            OpenLeads(phone);
            phone.Run("tap ic_floatbutton.png");
            // The state pick's screen must already show the choice before the form is filled, and
            // FillLeadForm picks it again.
            Assert.Contains("Maharashtra", phone.Run("pick ddlstate Maharashtra"));
            FillLeadForm(phone, "rohit@sharmadx.example");
            var screen = phone.Run("tap Submit");
            // The last lead in the server store is taken as the one just submitted.
            var lead = StubServer.Store.Leads.Last();
            Assert.IsType<ThankYouPage>(phone.CurrentPage);
            Assert.Contains("reference lead no. " + lead.Lead_No, screen);
            // A new partner lead starts at stage 1 with status 0 under partner 501, the partner
            // AddLead uses too.
            Assert.Equal((1, 0, 501, "Sharma Diagnostics"), (lead.LWFProcess_ID, lead.Status, lead.PartnerID, lead.CompanyName));

            phone.Run("tap Continue");
            // RowOf fails through RowText's assertion when the lead number is not listed, so these
            // two lines check that the dashboard's default list and the Open tile both show the
            // new lead.
            RowOf(OpenLeads(phone), lead.Lead_No);
            RowOf(phone.Run("tap txtopen"), lead.Lead_No);
        }

        // Validation: the first missing or invalid field is named, and nothing is sent.
        [Fact]
        public void AddLeadNamesTheFirstMissingField()
        {
            using var phone = SignIn(PartnerUser);
            // The store's lead count before submitting; it must be unchanged at the end, showing
            // neither invalid submit reached the server.
            int before = StubServer.Store.Leads.Count;
            phone.Run("tap Add Lead");
            phone.Run("pick ddlcustomerType Retail");
            phone.Run("tap Submit");
            // With only the customer type picked, the name is the first field reported.
            Assert.Equal("Please enter name", phone.Toasts.Last());
            FillLeadForm(phone, "not-an-address");
            phone.Run("tap Submit");
            // The form is now complete except for the malformed address, so the email check is the
            // one that stops it; FillLeadForm also re-picks the customer type as Corporate.
            Assert.Equal("Please enter email ID", phone.Toasts.Last());
            Assert.IsType<AddLead>(phone.CurrentPage);
            Assert.Equal(before, StubServer.Store.Leads.Count);
        }

        // Head office finds a lead by its number; an employee finds none outside their own leads.
        [Fact]
        public void EmployeeSearchFindsByNumberWithinTheSearchersLeads()
        {
            using var phone = SignIn(HeadOffice);
            OpenLeads(phone);
            phone.Run("tap ic_filltericon.png");
            phone.Run("check chk off");
            phone.Run("type txtleadinfo L1003");
            var screen = phone.Run("tap Search");
            Assert.IsType<LeadSearchBind>(phone.CurrentPage);
            // The head office's search lists L1003 as row 1 and nothing else.
            Assert.Equal(1, RowOf(screen, "L1003"));
            Assert.Single(Items(phone));

            // A second phone is open at the same time; both are disposed at the end of the test.
            using var employee = SignIn(Employee);
            OpenLeads(employee);
            employee.Run("tap ic_filltericon.png");
            employee.Run("check chk off");
            employee.Run("type txtleadinfo L1005");
            employee.Run("tap Search");
            // An employee's search for a lead that is not among theirs ends in a toast and the
            // visible no-record panel rather than a list.
            Assert.Contains("Data Not Found.", employee.Toasts);
            Assert.True(View<StackLayout>(employee, "stacknorecord").IsVisible);
        }

        // A partner's search by status, then by status and vertical, lists only its leads that match.
        [Fact]
        public void PartnerSearchByStatusAndVertical()
        {
            using var phone = SignIn(PartnerUser);
            OpenLeads(phone);
            phone.Run("tap ic_filltericon.png");
            phone.Run("check chk off");
            phone.Run("pick ddlstatus Closed");
            var screen = phone.Run("tap Search");
            Assert.IsType<LeadSearchBindPartner>(phone.CurrentPage);
            RowOf(screen, "L1004");
            Assert.DoesNotContain("\"L1003\"", screen);
            // Assert.InRange is inclusive, so every row listed for Closed must have a status of 2,
            // 3 or 4.
            Assert.All(Items(phone).Cast<viewModel.LeadSearchResult>(), r => Assert.InRange(r.Status, 2, 4));

            // Going back returns to the search form, where status and vertical are picked again
            // before the second search.
            phone.Run("back");
            phone.Run("pick ddlstatus In Process");
            phone.Run("pick ddlvertical Healthcare");
            screen = phone.Run("tap Search");
            // In Process together with Healthcare narrows the partner's leads to L1002 alone.
            Assert.Equal("L1002", Assert.Single(Items(phone).Cast<viewModel.LeadSearchResult>()).Lead_No);

            phone.Run("back");
            phone.Run("type txtleadinfo L1006");
            phone.Run("tap Search");
            // A lead number outside the partner's leads gives this toast, worded differently from
            // the employee search's "Data Not Found.".
            Assert.Contains("No record found.", phone.Toasts);
        }

        // A row's button opens the assign page (allocation), the follow-up page (execution) or the history (closed).
        [Fact]
        public void RowButtonsOpenAssignFollowUpOrHistory()
        {
            using var phone = SignIn(Employee);
            OpenLeads(phone);
            // Each tuple names the tile to tap, a lead it lists, the button on that lead's row,
            // and the page type the button must open.
            foreach (var (tile, lead, button, page) in new[] { ("txtopen", "L1002", "Assign", typeof(LeadManagemntLeadAssignForAllocationExecution)),
                ("txtprocess", "L1003", "Follow Up", typeof(LeadFolloup)), ("txtclosed", "L1004", "More", typeof(LeadHistory)) })
            {
                var screen = phone.Run("tap " + tile);
                // The button is addressed as "NAME@ROW", with ROW taken from the tile's screen
                // text.
                phone.Run($"tap {button}@{RowOf(screen, lead)}");
                Assert.IsType(page, phone.CurrentPage);
                // Going back returns to the dashboard so the next tile can be tapped.
                phone.Run("back");
            }
        }

        // Head office assigns a new lead for execution; role and name are asked for first.
        [Fact]
        public void HeadOfficeAssignsForExecution()
        {
            // A fresh unassigned lead at stage 1, so assigning it leaves the seeded leads that
            // other tests read unchanged.
            var lead = AddLead(1, 0);
            using var phone = SignIn(HeadOffice);
            OpenLeads(phone);
            var screen = phone.Run("tap txtopen");
            // Out of reach, the page says so.
            Unreachable(phone, "tap Assign@" + RowOf(screen, lead.Lead_No));
            // The failed load ends in the generic toast, and no crash is recorded.
            Assert.Equal(WentWrong, phone.Toasts.Last());
            Assert.Empty(phone.Crashes);
            phone.Run("back");
            // The row number is read again from the Open list captured before the failed tap.
            screen = phone.Run("tap Assign@" + RowOf(screen, lead.Lead_No));
            Assert.Contains("[lblLeadNo] \"" + lead.Lead_No + "\"", screen);
            phone.Run("tap Submit");
            // Submit reports the executor role first, then the executor name, one field per
            // attempt.
            Assert.Equal("Please Select Executor Role", phone.Toasts.Last());
            phone.Run("pick ddlExecutorRole Sales Executive");
            phone.Run("tap Submit");
            Assert.Equal("Please Select Executor Name", phone.Toasts.Last());
            phone.Run("pick ddlExecutorName Ravi Kumar");
            Assert.Contains("Lead assigned successfully", phone.Run("tap Submit"));
            // Assigning for execution moves the lead to stage 3 and sets AssignTo to 101, the user
            // picked as Ravi Kumar.
            Assert.Equal((3, 101), (lead.LWFProcess_ID, lead.AssignTo));

            using var ravi = SignIn(Employee);
            OpenLeads(ravi);
            // The assignee's In Process tile then lists the lead.
            RowOf(ravi.Run("tap txtprocess"), lead.Lead_No);
        }

        // Allocation needs a region's allocator; the lead then waits in the allocator's list.
        [Fact]
        public void HeadOfficeAllocatesToARegionsAllocator()
        {
            var lead = AddLead(1, 0);
            using var phone = SignIn(HeadOffice);
            OpenLeads(phone);
            phone.Run("tap Assign@" + RowOf(phone.Run("tap txtopen"), lead.Lead_No));
            // The Allocation choice switches the assign page to the allocator fields checked
            // below.
            phone.Run("tap Allocation");
            phone.Run("tap Submit");
            Assert.Equal("Please Select Allocator Role", phone.Toasts.Last());
            phone.Run("pick ddlRegion North");
            // North has no Branch Manager, so the allocator-name picker is left with only its
            // placeholder and no items.
            Assert.Contains("[ddlAllocatorName] (--Allocator Name--), 0 items", phone.Run("pick ddlAllocatorRole Branch Manager"));
            phone.Run("pick ddlRegion West");
            // Sales Manager is picked in between so that picking Branch Manager after the region
            // change is a change of role, not a repeat of the current choice.
            phone.Run("pick ddlAllocatorRole Sales Manager");
            phone.Run("pick ddlAllocatorRole Branch Manager");
            phone.Run("pick ddlAllocatorName Anita Desai");
            Assert.Contains("Lead assigned successfully", phone.Run("tap Submit"));
            // Allocation moves the lead to stage 2 with AssignTo set to 105, the user picked as
            // Anita Desai.
            Assert.Equal((2, 105), (lead.LWFProcess_ID, lead.AssignTo));

            using var anita = SignIn("anita.desai@quadaro.example Anita@123");
            OpenLeads(anita);
            RowOf(anita.Run("tap txtopen"), lead.Lead_No);
        }

        // The follow-up page shows the lead and the follow-ups recorded.
        [Fact]
        public void FollowUpPageShowsTheLeadAndItsFollowUps()
        {
            using var phone = SignIn(Employee);
            OpenLeads(phone);
            // Taps the In Process tile, finds L1003's row on that screen, and taps that row's
            // Follow Up button.
            var screen = phone.Run("tap Follow Up@" + RowOf(phone.Run("tap txtprocess"), "L1003"));
            Assert.Contains("[lblCustomerName] \"Karan Mehta\"", screen);
            Assert.Contains("[lblcustomertype] \"Corporate\"", screen);
            // A recorded follow-up shows as one row of its activity and its remark.
            Assert.Contains("label \"Demo\" · label \"Demo done, quote requested\"", screen);
        }

        /// <summary>
        /// Opens the lead dashboard itself, then the lead's follow-up page from the In Process
        /// tile, and returns the screen of the follow-up form opened by Next Follow UP.
        /// </summary>
        static string OpenFollowUpForm(Phone phone, SLead lead)
        {
            OpenLeads(phone);
            phone.Run("tap Follow Up@" + RowOf(phone.Run("tap txtprocess"), lead.Lead_No));
            return phone.Run("tap Next Follow UP");
        }

        // The assignee records a follow-up, then closes the lead as won (units and amount required).
        [Fact]
        public void AssigneeFollowsUpThenClosesAsWon()
        {
            // A lead at stage 3 assigned to 101, so it shows in the employee's In Process list.
            var lead = AddLead(3, 101);
            using var phone = SignIn(Employee);
            Assert.Contains("[lblleadno] \"" + lead.Lead_No + "\"", OpenFollowUpForm(phone, lead));
            phone.Run("tap Submit");
            // Submit asks for the activity first and then the remark; the toast text is compared
            // exactly as the app shows it.
            Assert.Equal("Please Select Lead Activity", phone.Toasts.Last());
            phone.Run("pick ddlLeadStatusInProcess Call");
            phone.Run("tap Submit");
            Assert.Equal("Pelase Enter Remark", phone.Toasts.Last());
            phone.Run("type txtremark Asked for a demo");
            phone.Run("tap Submit");
            Assert.Equal("Follow up saved successfully.", phone.Toasts.Last());
            // The saved follow-up is the lead's only one and keeps the typed remark.
            Assert.Equal("Asked for a demo", Assert.Single(lead.Followups).Remark);

            phone.Run("tap Continue");
            OpenFollowUpForm(phone, lead);
            // Close switches the form to closing, where a lead status is required before any other
            // check.
            phone.Run("tap Close");
            phone.Run("type txtremark Order signed");
            phone.Run("tap Submit");
            Assert.Equal("Please Select Lead Status", phone.Toasts.Last());
            foreach (var line in new[] { "pick ddlleadstatusClosed Win", "pick ddlProductCategory Printers", "pick ddlModelNo X200", "type txtcomment Five printers" })
                phone.Run(line);
            phone.Run("tap Submit");
            Assert.Equal("Please enter the number of units sold.", phone.Toasts.Last());
            // The lead's status is still 0 after the units check fails, so nothing was closed.
            Assert.Equal(0, lead.Status);
            phone.Run("type txtunit 5");
            phone.Run("type txtamount 250000");
            phone.Run("tap Submit");
            Assert.Equal("Lead closed successfully.", phone.Toasts.Last());
            // A win sets status 2, and the units and amount are stored as the typed strings.
            Assert.Equal((2, "5", "250000"), (lead.Status, lead.Closing.No_of_Units, lead.Closing.Amount));

            phone.Run("tap Continue");
            OpenLeads(phone);
            RowOf(phone.Run("tap txtclosed"), lead.Lead_No);
        }

        // A lead lost to a competitor; its history shows the assignments, the follow-up and the close.
        [Fact]
        public void LostLeadsHistoryShowsEachStep()
        {
            var lead = AddLead(3, 101);
            using var phone = SignIn(Employee);
            OpenFollowUpForm(phone, lead);
            phone.Run("pick ddlLeadStatusInProcess Visit");
            phone.Run("type txtremark Met the buyer");
            phone.Run("tap Submit");
            phone.Run("tap Continue");
            OpenFollowUpForm(phone, lead);
            // Closing as Loss takes a competitor brand and a comment instead of units and an
            // amount.
            foreach (var line in new[] { "tap Close", "type txtremark Budget cut", "pick ddlleadstatusClosed Loss", "type txtbrand Rival Corp", "type txtcomment Cheaper offer", "tap Submit" })
                phone.Run(line);
            // A loss sets status 3.
            Assert.Equal(3, lead.Status);

            phone.Run("tap Continue");
            OpenLeads(phone);
            var screen = phone.Run("tap More@" + RowOf(phone.Run("tap txtclosed"), lead.Lead_No));
            Assert.IsType<LeadHistory>(phone.CurrentPage);
            Assert.Contains("label [lblleadstatusdata] \"Loss\"\nlabel [lblcommentdata] \"Cheaper offer\"\nlabel [lblcompetitordata] \"Rival Corp\"", screen);
            // Each follow-up row shows its activity, fixed captions, the day it was made, the
            // stage and the remark; the day text comes from Api.Day for today.
            Assert.Contains("label \"Visit\" · label \"Lead Status: \" · label \"Comment: \" · label \"" + Api.Day(DateTime.Now) + "\" · label \"In Process\" · label \"Met the buyer\"", screen);
            Assert.Contains("label \"Closed\" · label \"Lead Status: \" · label \"Comment: \" · label \"" + Api.Day(DateTime.Now) + "\" · label \"Loss\" · label \"Cheaper offer\"", screen);
            // The assignment rows show who assigned, to whom and the stage: the opening step, then
            // the execution step.
            Assert.Contains("label \"Prakash Jain\" · label \"Head Office\" · label \"Open\"", screen);
            Assert.Contains("label \"Meera Shah\" · label \"Ravi Kumar\" · label \"Execution\"", screen);
        }

        // A category-7 notification opens the lead's history.
        [Fact]
        public void NotificationOpensTheHistory()
        {
            using var phone = SignIn(Employee);
            phone.Run("menu");
            // The ninth side-menu row opens the notifications, which are tapped by their text.
            phone.Run("row MenuItemsListView 8");
            var screen = phone.Run("tap Lead L1004 closed as won");
            Assert.IsType<LeadHistory>(phone.CurrentPage);
            Assert.Contains("label [lblleadno] \"L1004\"", screen);
            // The history of the seeded won lead shows its status, its units and its amount on
            // consecutive labels.
            Assert.Contains("label [lblleadstatusdata] \"Win\"\nlabel [lblunitdata] \"2\"\nlabel [lblamountdata] \"180000\"", screen);
            Assert.Contains("label \"Visit\" · label \"Lead Status: \" · label \"Comment: \"", screen);
            Assert.Contains("label \"Anita Desai\" · label \"Ravi Kumar\" · label \"Execution\"", screen);
        }

        // The sub-user sees the firm's leads but its "+" is refused.
        [Fact]
        public void SubUserMayNotAddALeadFromTheDashboard()
        {
            using var phone = SignIn(SubUser);
            OpenLeads(phone);
            phone.Run("tap ic_floatbutton.png");
            // The toast appears and the page stays the dashboard, so no add form was opened.
            Assert.Equal("Permission not Allowed.", phone.Toasts.Last());
            Assert.IsType<LeadDashBoard>(phone.CurrentPage);
        }
    }
}
