// Prime CRM accounts, contacts and opportunities, through the phone as a user would.
using System;
using System.Globalization;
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
    /// Each test signs in to Prime CRM on its own phone against the one shared server, adds the
    /// rows it needs straight into the shared store S under S.Sync, and checks the screen text,
    /// toasts, current page and afterwards the store itself. Names go through Unique, and the tests
    /// then find rows by that name with RowOf and RowText rather than by a fixed position, because
    /// the shared store holds other tests' rows as well.
    /// </summary>
    public class AccountTests
    {
        // The store of the shared server (TestPhone.Employee starts it).
        static Store S => ServerStore;

        // An account of the user's, its ID at least firstId.
        static Account NewAccount(string name, int userId, int firstId = 1)
        {
            // Holding Sync keeps the NextId calls and both Adds together as one step against any
            // other code that also locks Sync, so two callers cannot be handed the same ID between
            // reading it and adding the row.
            lock (S.Sync)
            {
                // The ID is the larger of firstId and NextId's value: with firstId 40000 and
                // NextId giving 57 the account gets 40000, and with the default 1 it gets 57.
                // Segment_id 1 is the segment the chart test counts as Corporate, and CreatedDate
                // now keeps the account inside that count's 30-day window.
                var a = new Account
                {
                    AccountID = Math.Max(firstId, Store.NextId(S.Accounts, x => x.AccountID)), UserID = userId, Segment_id = 1, Vertical_ID = 1,
                    OrganisationName = name, ContactName = "Asha " + name, EmailID = "asha@example.com", ContactNo = "9000000001",
                    StateID = 1, CityID = 1, CreatedDate = DateTime.Now,
                };
                // The account goes in before its contact, whose AccountID points back at it.
                S.Accounts.Add(a);
                // ContactType "P" makes this the primary contact, copied from the account's
                // contact fields. A later test expects it to show as Secondary once a new primary
                // is added.
                S.Contacts.Add(new Contact { Contact_ID = Store.NextId(S.Contacts, c => c.Contact_ID), AccountID = a.AccountID, UserID = userId,
                    Name = a.ContactName, EmailID = a.EmailID, ContactNo = a.ContactNo, ContactType = "P", CreatedDate = DateTime.Now });
                return a;
            }
        }

        // Opens the account list: the chart page's "+" and its "Account List".
        static string AccountList(Phone phone)
        {
            // These taps open the Account tab, then the chart page's "+", then its menu entry. The
            // screen returned from the last tap is what callers parse for the list count and rows.
            Do(phone, "tap Account");
            Do(phone, "tap ic_addon_button.png");
            return Do(phone, "tap Account List");
        }

        [Fact]
        public void AccountChartCountsAccountsBySegmentAndTheFilterPicksAnEmployee()
        {
            // The signed-in user is the employee's manager, so the manager's team is expected to
            // cover more accounts than the employee's.
            var senior = S.UserById(Employee.ManagerID);
            // Adds a recent Corporate account owned by the manager and not by the employee, so the
            // manager's count ends up strictly above the employee's, as the final assertion
            // requires.
            NewAccount(Unique("Senior's Firm"), senior.UserID);
            // Works out the expected chart figure from the store: accounts owned by anyone in the
            // user's team, in segment 1, created within the last 30 days. It is recomputed at each
            // assertion, so rows added meanwhile are included.
            int Corporate(int userId)
            {
                lock (S.Sync)
                {
                    // A set of the team's user IDs makes each per-account membership check a
                    // single lookup.
                    var team = S.Team(userId).Select(u => u.UserID).ToHashSet();
                    return S.Accounts.Count(a => team.Contains(a.UserID) && a.Segment_id == 1 && a.CreatedDate > DateTime.Now.AddDays(-30));
                }
            }
            using var phone = SignInToPrimeCrm(senior);

            string screen = Do(phone, "tap Account");
            // The chart shows each segment as its label followed by its count, for example
            // "Corporate 7".
            Assert.Contains($"Corporate {Corporate(senior.UserID)}", screen);

            Do(phone, "tap FilterView");
            // Picking an employee in the filter narrows the chart to that employee's team. The
            // counts are only refreshed once Search is tapped.
            Do(phone, "pick ddlEmployee " + Employee.UserName);
            screen = Do(phone, "tap Search");
            Assert.Contains($"Corporate {Corporate(Employee.UserID)}", screen);
            Assert.True(Corporate(Employee.UserID) < Corporate(senior.UserID));
        }

        [Fact]
        public void AnAddedAccountTopsTheListAndItsPrimaryContactIsListed()
        {
            string name = Unique("Sharma Stores");
            using var phone = SignInToPrimeCrm(Employee);
            string screen = AccountList(phone);
            // Reads N from the heading "Account List (N)". If the heading is missing, int.Parse
            // throws and the test fails at this point.
            int count = int.Parse(Regex.Match(screen, @"Account List \((\d+)\)").Groups[1].Value);

            Do(phone, "tap ic_addon_button.png#2");
            Assert.IsType<AddAccount>(phone.CurrentPage);
            // Choosing Other makes the form require edt_othersegment, and the row later shows both
            // together as "Other (Retail chain)".
            Do(phone, "pick ddl_segment Other");
            Do(phone, "type edt_othersegment Retail chain");
            Do(phone, "pick ddl_vertical Retail");
            Do(phone, "type edt_organisation " + name);
            Do(phone, "type edt_ContactName Pooja Sharma");
            Do(phone, "type edt_emailid pooja@sharmastores.example");
            Do(phone, "type edt_mobileno 9833300001");
            Do(phone, "pick ddl_state Karnataka");
            Do(phone, "pick ddl_city Bengaluru");
            // A successful submit goes back to the list, so this screen is the refreshed list
            // page.
            screen = Do(phone, "tap Submit");

            Assert.Equal("Account created successfully.", phone.Toasts.Last());
            Assert.IsType<ManageAccountListGraph>(phone.CurrentPage);
            // The heading count rises by exactly one for the single account just added.
            Assert.Contains($"Account List ({count + 1})", screen);
            string row = RowText(screen, name);
            // The new account is the first row, numbered "1.".
            Assert.StartsWith("  1.", row);
            // The row shows the segment with its other-text, the contact, the state and city, and
            // both row icons, add contact and transfer.
            foreach (var shown in new[] { "Other (Retail chain)", "Pooja Sharma", "Karnataka", "Bengaluru", "ic_createaccount.png", "ic_transferaccount.png" })
                Assert.Contains(shown, row);
            // A fresh account has not been transferred, so no "Transferred To" label appears yet.
            Assert.DoesNotContain("Transferred To", row);

            // Row 1 is the new account, so its Contact Details is opened.
            screen = Do(phone, "tap Contact Details@1");
            Assert.Contains("\"Pooja Sharma\"", screen);
            // The contact created along with the account is listed as Primary.
            Assert.Contains("\"Primary\"", screen);
        }

        [Fact]
        public void AnAccountAndContactAddedFromAddActivityFillItsPickers()
        {
            string name = Unique("Patil Movers");
            using var phone = SignInToPrimeCrm(Employee);
            Do(phone, "tap Activity");
            Do(phone, "tap ic_addon_button.png");
            Do(phone, "tap Create Activity");
            Do(phone, "pick ddl_activity_type Field Visit");
            Do(phone, "pick ddl_sub_activity Customer Visit");
            Do(phone, "check radC on");
            // From the activity form this icon opens the account form. On Submit the app comes
            // back to AddActivity, which the assertion below checks.
            Do(phone, "tap ic_create_activity.png");
            Do(phone, "pick ddl_segment Corporate");
            Do(phone, "pick ddl_vertical Logistics");
            Do(phone, "type edt_organisation " + name);
            Do(phone, "type edt_ContactName Ajay Patil");
            Do(phone, "type edt_emailid ajay@patilmovers.example");
            Do(phone, "type edt_mobileno 9844400001");
            Do(phone, "pick ddl_state Maharashtra");
            Do(phone, "pick ddl_city Pune");
            Do(phone, "tap Submit");
            Assert.IsType<AddActivity>(phone.CurrentPage);

            // Picking the new account fills the contact picker with its single contact, shown with
            // its placeholder and item count.
            string screen = Do(phone, "pick ddl_account " + name);
            Assert.Contains("picker [ddl_contact] (--Select Contact--), 1 items: 1 Ajay Patil", screen);
            // The second ic_create_activity.png on the page opens the form for adding a contact to
            // the picked account.
            Do(phone, "tap ic_create_activity.png#2");
            Do(phone, "type edt_ContactName Sneha Patil");
            Do(phone, "type edt_emailid sneha@patilmovers.example");
            Do(phone, "type edt_mobileno 9844400002");
            Do(phone, "tap Submit");
            Assert.Equal("Contact added successfully.", phone.Toasts.Last());
            // Picking the account again reloads its contacts, which now include the one just
            // added.
            Assert.Contains("Sneha Patil", Do(phone, "pick ddl_account " + name));
        }

        [Fact]
        public void AnActivitysLeadPrefillsTheNewAccountsContact()
        {
            Lead lead;
            string partner;
            lock (S.Sync)
            {
                // Takes the first lead that is not closed and has a partner, so it appears in the
                // lead picker once that partner is chosen.
                lead = S.Leads.First(l => !Store.IsClosed(l) && l.PartnerID > 0);
                partner = S.PartnerById(lead.PartnerID).PartnerName;
            }
            using var phone = SignInToPrimeCrm(Employee);
            Do(phone, "tap Activity");
            Do(phone, "tap ic_addon_button.png");
            Do(phone, "tap Create Activity");
            Do(phone, "pick ddl_activity_type Field Visit");
            Do(phone, "pick ddl_sub_activity Customer Visit");
            Do(phone, "check radP on");
            Do(phone, "pick ddl_partner " + partner);
            // Lead picker entries read as the lead number, " - ", and the company name.
            Do(phone, $"pick ddl_lead {lead.Lead_No} - {lead.CompanyName}");
            // With a lead chosen, the add-account icon opens a form already filled from that lead.
            string screen = Do(phone, "tap ic_create_activity.png");

            Assert.IsType<AddAccount>(phone.CurrentPage);
            Assert.Contains($"entry [edt_ContactName] \"{lead.CustomerName}\"", screen);
            Assert.Contains($"entry [edt_emailid] \"{lead.EmailID}\"", screen);
            Assert.Contains($"entry [edt_mobileno] \"{lead.Mobile}\"", screen);
            // The state and city pickers show names, so the expected text looks the lead's IDs up
            // in the store's lists.
            Assert.Contains($"picker [ddl_state] \"{S.States.First(x => x.StateID == lead.StateID).Statename}\"", screen);
            Assert.Contains($"picker [ddl_city] \"{S.Cities.First(x => x.CityID == lead.CityID).CityName}\"", screen);
        }

        [Fact]
        public void AddAccountAsksForEachRequiredFieldInOrder()
        {
            using var phone = SignInToPrimeCrm(Employee);
            AccountList(phone);
            Do(phone, "tap ic_addon_button.png#2");

            (string command, string toast)[] steps =
            {
                ("pick ddl_segment Other", "Please Select Segment"),
                ("type edt_othersegment Chain", "Please Enter Other Segment"),
                ("pick ddl_vertical Retail", "Please Select Vertical"),
                ("type edt_organisation Chain Mart", "Please Enter Organisation"),
                ("type edt_ContactName Ravi", "Please Enter Contact Name"),
                ("type edt_emailid ravi@example.com", "Please Enter Email ID"),
                ("type edt_mobileno 9833300002", "Please Enter Mobile No"),
                ("pick ddl_state Maharashtra", "Please Select State"),
                ("pick ddl_city Pune", "Please Select City"),
            };
            AsksInOrder(phone, "Submit", steps);
            // Five digits leave the mobile number too short. On this form that gives the same
            // toast as an empty number, and the page stays on AddAccount.
            Do(phone, "type edt_mobileno 98333");
            Do(phone, "tap Submit");
            Assert.Equal("Please Enter Mobile No", phone.Toasts.Last());
            Assert.IsType<AddAccount>(phone.CurrentPage);
        }

        [Fact]
        public void AContactAddedToAnAccountShowsInItsContactsAndAPrimaryOneReplacesTheOld()
        {
            // The account starts with one primary contact, whose name is kept to check its type
            // after a new primary is added.
            var account = NewAccount(Unique("Contact Test Co"), Employee.UserID);
            string first = account.ContactName;
            using var phone = SignInToPrimeCrm(Employee);
            string screen = AccountList(phone);
            int row = RowOf(screen, account.OrganisationName);
            // The add-contact icon on the account's row opens a page headed with the organisation
            // name, which the next assertion checks.
            Do(phone, $"tap ic_createaccount.png@{row}");
            Assert.Contains($"\"{account.OrganisationName}\"", phone.Screen());

            (string command, string toast)[] steps =
            {
                ("type edt_ContactName Deepa Nair", "Please Enter Contact Name"),
                ("type edt_emailid deepa@", "Please Enter Email ID"),
                ("type edt_emailid deepa@example.com", "Please Enter Valid Email ID"),
                ("type edt_mobileno 98222", "Please Enter Mobile No"),
                ("type edt_mobileno 9822200022", "Please Enter Valid Mobile No"),
            };
            AsksInOrder(phone, "Submit", steps);
            // Ticking primary makes the new contact replace the old one as the account's primary.
            Do(phone, "check chk_primary on");
            screen = Do(phone, "tap Submit");
            Assert.Equal("Contact added successfully.", phone.Toasts.Last());
            // The list row shows the account's primary contact, now the new one.
            Assert.Contains("Deepa Nair", RowText(screen, account.OrganisationName));

            // The list was reloaded after the submit, so the row is found again on the new screen.
            screen = Do(phone, $"tap Contact Details@{RowOf(screen, account.OrganisationName)}");
            Assert.Contains("\"Primary\"", RowText(screen, "Deepa Nair"));
            Assert.Contains("\"9822200022\"", RowText(screen, "Deepa Nair"));
            // The contact that used to be primary is still listed, now as Secondary.
            Assert.Contains("\"Secondary\"", RowText(screen, first));
        }

        [Fact]
        public void ATransferAsksForPartnerAndResellerThenTheListShowsIt()
        {
            // An ID past 32767 opens the transfer as well.
            var account = NewAccount(Unique("Transfer Co"), Employee.UserID, firstId: 40000);
            string partner, reseller;
            lock (S.Sync)
            {
                // Uses the first reseller and looks up that reseller's own partner, so the
                // reseller appears in the picker once the partner is chosen.
                var r = S.Resellers.First();
                reseller = r.Name;
                partner = S.PartnerById(r.PartnerID).PartnerName;
            }
            using var phone = SignInToPrimeCrm(Employee);
            string screen = AccountList(phone);
            Do(phone, $"tap ic_transferaccount.png@{RowOf(screen, account.OrganisationName)}");

            // Saving with nothing chosen stops at the partner check.
            Do(phone, "tap Save");
            Assert.Equal("Please Select Partner", phone.Toasts.Last());
            // After radS is checked and a partner picked, the next save asks for a reseller.
            Do(phone, "check radS on");
            Do(phone, "pick ddl_partner " + partner);
            Do(phone, "tap Save");
            Assert.Equal("Please Select Reseller", phone.Toasts.Last());
            Do(phone, "pick ddl_reseller " + reseller);
            screen = Do(phone, "tap Save");

            Assert.Equal($"Account transferred to {reseller}.", phone.Toasts.Last());
            // A successful transfer gives only the toast and no popup.
            Assert.Empty(phone.Popups);
            string row = RowText(screen, account.OrganisationName);
            // The transferred row shows the reseller it went to, the Reseller category and the
            // Transferred status, and no longer offers the transfer icon.
            Assert.Contains($"\"Transferred To :\" · label \"{reseller}\"", row);
            Assert.Contains("\"Category :\" · label \"Reseller\" · label \"Status :\" · label \"Transferred\"", row);
            Assert.DoesNotContain("ic_transferaccount.png", row);
            // The store records the transfer flag along with the partner and reseller IDs.
            lock (S.Sync) Assert.True(account.IsTransferred && account.PartnerID > 0 && account.ResellerID > 0);
        }

        [Fact]
        public void AnAccountsContactsAreSearchedCalledAndMailed()
        {
            var account = NewAccount(Unique("Search Co"), Employee.UserID);
            // Adds a secondary contact ("S") next to the primary that NewAccount created, so the
            // account has two contacts.
            lock (S.Sync)
                S.Contacts.Add(new Contact { Contact_ID = Store.NextId(S.Contacts, c => c.Contact_ID), AccountID = account.AccountID,
                    UserID = Employee.UserID, Name = "Kiran Bose", EmailID = "kiran@example.com", ContactNo = "9000000002", ContactType = "S", CreatedDate = DateTime.Now });
            using var phone = SignInToPrimeCrm(Employee);
            string screen = AccountList(phone);
            screen = Do(phone, $"tap Contact Details@{RowOf(screen, account.OrganisationName)}");
            Assert.Contains("list [lvManage] 2 rows", screen);

            Do(phone, "tap ic_filltericon.png");
            // The lowercase "kiran" finds "Kiran Bose", so the match ignores case.
            Do(phone, "type edt_search kiran");
            screen = Do(phone, "tap Search");
            Assert.Contains("list [lvManage] 1 rows", screen);
            Assert.Contains("\"Secondary\"", screen);

            // The call and email icons act on row 1, the one remaining match. The phone records
            // the dial and the mail in Events.
            Do(phone, "tap ic_callicon.png@1");
            Do(phone, "tap ic_emailicon.png@1");
            Assert.Contains("phone dials: 9000000002", phone.Events);
            Assert.Contains(phone.Events, e => e.Contains("to kiran@example.com, subject \"Account\""));

            Do(phone, "tap ic_filltericon.png");
            Do(phone, "type edt_search nobody");
            Do(phone, "tap Search");
            // A search with no match shows the "No Record found" toast.
            Assert.Equal("No Record found", phone.Toasts.Last());
        }

        [Fact]
        public void ACallWithThePhonePermissionRefusedIsDenied()
        {
            using var phone = SignInToPrimeCrm(Employee);
            AccountList(phone);
            // Permissions are refused only after the list is open, so signing in and navigating
            // are unaffected and only the call asks.
            phone.RefusePermissions = true;
            string screen = Do(phone, "tap ic_callicon.png@1");
            // An explanation dialog may come first. If it does, OK is tapped to reach the final
            // refusal message.
            if (screen.Contains("Need Call Permission."))
                screen = Do(phone, "tap OK");
            Assert.Contains("Can not continue, try again.", screen);
            // With the permission refused, no dial is recorded.
            Assert.DoesNotContain(phone.Events, e => e.StartsWith("phone dials"));
        }

        [Fact]
        public void ManageContactsListsPrimariesAndTheSecondariesOfAnAccount()
        {
            var account = NewAccount(Unique("Secondary Co"), Employee.UserID);
            using var phone = SignInToPrimeCrm(Employee);
            string screen = Do(phone, "tap Contact");
            // A new account has only its primary contact, so its row offers no "Secondary Contact
            // Details".
            Assert.DoesNotContain("Secondary Contact Details", RowText(screen, account.OrganisationName));

            Do(phone, $"tap ic_createaccount.png@{RowOf(screen, account.OrganisationName)}");
            Do(phone, "type edt_ContactName Meena Iyer");
            Do(phone, "type edt_emailid meena@example.com");
            Do(phone, "type edt_mobileno 9000000003");
            screen = Do(phone, "tap Submit");
            Assert.Equal("Contact added successfully.", phone.Toasts.Last());
            // This page lists primary contacts only, so the new secondary one is not shown even
            // after it is added.
            Assert.DoesNotContain("\"Meena Iyer\"", screen);

            // The row now has a secondary contact, so the link appears and lists exactly that one
            // contact.
            screen = Do(phone, $"tap Secondary Contact Details@{RowOf(screen, account.OrganisationName)}");
            Assert.Contains("list [lvManage] 1 rows", screen);
            Assert.Contains("\"Meena Iyer\"", screen);
            Do(phone, "tap ic_filltericon.png");
            Do(phone, "type edt_search iyer");
            Assert.Contains("\"Meena Iyer\"", Do(phone, "tap Search"));

            Do(phone, "back");
            Do(phone, "tap ic_filltericon.png");
            // Searching by organisation name narrows the list to this account's single row.
            Do(phone, "type edt_search " + account.OrganisationName);
            screen = Do(phone, "tap Search");
            Assert.Contains("list [lvManage] 1 rows", screen);
            Do(phone, "tap ic_filltericon.png");
            // Day(n) is n days after today, as the follow-up date check further down shows, so a
            // range from day 2 to day 5 leaves out the account created now and no rows match.
            Do(phone, "date txtFromDate " + Day(2));
            Do(phone, "date txtToDate " + Day(5));
            screen = Do(phone, "tap Search");
            Assert.Contains("list [lvManage] 0 rows", screen);
            Assert.Equal("No Record found", phone.Toasts.Last());
        }

        // An open opportunity of the employee's, its ID at least firstId.
        internal static Opportunity NewOpportunity(string subject, int categoryId = 1, int firstId = 1)
        {
            lock (S.Sync)
            {
                int id = Math.Max(firstId, Store.NextId(S.Opportunities, o => o.OpportunityID));
                var o = new Opportunity
                {
                    OpportunityID = id, OpportunityNo = "OPP" + id.ToString("D4", CultureInfo.InvariantCulture), UserID = Employee.UserID,
                    AccountID = 1, ContactID = 1, CustomerCategory = "End Customer", Subject = subject, StartDate = DateTime.Now.AddDays(-1),
                    ExpectedClosureDate = DateTime.Today.AddDays(20), Status = "Open", OrderTypeID = 1, CategoryID = categoryId,
                    OpportunityTypeID = categoryId, Remarks = "First meeting went well", Quantity = 4, ExpectedValue = 400000,
                };
                // With categoryId 0 the opportunity also gets no product and no type, so the
                // outcome form has to ask for all of them.
                if (categoryId > 0)
                    o.Products.Add(new OpportunityProduct { ProductDetailsId = 900 + id, ProductID = 1, ModelID = 11, Quantity = 4, ExpectedValue = 400000 });
                S.Opportunities.Add(o);
                return o;
            }
        }

        [Fact]
        public void OpportunityChartsShowFunnelsInLacsAndTheFilterKeepsTheChosenStage()
        {
            using var phone = SignInToPrimeCrm(Employee);
            string screen = Do(phone, "tap Opportunity");
            decimal open, closed;
            lock (S.Sync)
            {
                var team = S.Team(Employee.UserID).Select(u => u.UserID).ToHashSet();
                var mine = S.Opportunities.Where(o => team.Contains(o.UserID) && o.StartDate > DateTime.Now.AddDays(-30)).ToList();
                // Chart values are in lacs: the stage's total ExpectedValue divided by 100000 and
                // rounded. A total of 650000 gives 6.5, which decimal Math.Round takes to the even
                // 6.
                open = Math.Round(mine.Where(o => o.StageID == 0).Sum(o => o.ExpectedValue) / 100000);
                closed = Math.Round(mine.Where(o => o.StageID == 3).Sum(o => o.ExpectedValue) / 100000);
            }
            Assert.Contains($"Open {open}", screen);
            Assert.Contains("Opportunity Closure", screen);

            // The list filter's stage (Closed) is the chart filter's preselected stage.
            Do(phone, "tap ic_addon_button.png");
            Do(phone, "tap Opportunity List");
            Do(phone, "tap ic_filltericon.png");
            Do(phone, "pick dd_type Closed");
            Do(phone, "tap Search");
            Do(phone, "back");
            Do(phone, "tap ic_filltericon.png");
            Do(phone, "pick ddlEmployee " + Employee.UserName);
            screen = Do(phone, "tap Search");
            // The trailing "\n" makes the whole number match, so an expected "Closed 1" cannot
            // pass on a shown "Closed 12".
            Assert.Contains($"(ColumnSeries Label/Count): Closed {closed}\n", screen);
        }

        [Fact]
        public void TheListsShowOpenAndClosedOpportunitiesAndARowOpensItsHistory()
        {
            // Starting at 40000 gives an ID of five digits and a number such as "OPP40000".
            var o = NewOpportunity(Unique("Toner contract"), firstId: 40000);
            string won;
            // A Won opportunity of the employee's is used as the closed one that must not appear
            // where only open ones belong.
            lock (S.Sync) won = S.Opportunities.First(x => x.UserID == Employee.UserID && x.Status == "Won").OpportunityNo;
            using var phone = SignInToPrimeCrm(Employee);
            Do(phone, "tap Opportunity");
            Do(phone, "tap ic_addon_button.png");
            string screen = Do(phone, "tap Opportunity List");
            // Only open opportunities get the ImgCreate outcome icon.
            Assert.Contains("ImgCreate", RowText(screen, o.OpportunityNo));
            Assert.DoesNotContain("ImgCreate", RowText(screen, won));

            // Tapping the opportunity number opens its history in a web view, with the
            // opportunity's ID at the end of the address.
            screen = Do(phone, "tap " + o.OpportunityNo);
            Assert.Contains($"web [Webview] https://crm.example/Opportunity/ShowOpportunityHistoryForMobile/{o.OpportunityID}", screen);
            Do(phone, "back");
            Do(phone, "tap ic_filltericon.png");
            Do(phone, "check radC on");
            Do(phone, "type edt_search toner");
            screen = Do(phone, "tap Search");
            Assert.Contains("Opportunity List (", screen);
            Assert.Contains(o.Subject, screen);
            Assert.DoesNotContain(won, screen);

            Do(phone, "back");
            Do(phone, "tap ic_addon_button.png");
            // The outcome list holds the open opportunity but not the won one.
            screen = Do(phone, "tap Opportunity Outcome");
            Assert.Contains(o.OpportunityNo, screen);
            Assert.DoesNotContain(won, screen);
            Do(phone, $"tap ImgCreate@{RowOf(screen, o.OpportunityNo)}");
            Assert.IsType<OpportunityOutcome>(phone.CurrentPage);
        }

        // Opens an opportunity's outcome page from the outcome list.
        static void OpenOutcome(Phone phone, Opportunity o)
        {
            Do(phone, "tap Opportunity");
            Do(phone, "tap ic_addon_button.png");
            string screen = Do(phone, "tap Opportunity Outcome");
            Do(phone, $"tap ImgCreate@{RowOf(screen, o.OpportunityNo)}");
        }

        /// <summary>
        /// Changes the stage, status and follow-up, adds a product and deletes the original, then
        /// checks the list row and the store.
        /// </summary>
        [Fact]
        public void AnOutcomeMovesTheStageAndReplacesTheProducts()
        {
            var o = NewOpportunity(Unique("Copier fleet"));
            using var phone = SignInToPrimeCrm(Employee);
            OpenOutcome(phone, o);
            // The opportunity starts with the one product NewOpportunity gave it.
            Assert.Contains("[lbl_selected] \"Selected Product(1)\"", phone.Screen());

            Do(phone, "pick ddl_stage Price Negotiation");
            Do(phone, "pick ddl_status Quotation Sent");
            Do(phone, "date txt_fstart_date " + Day(1));
            Do(phone, "date txt_fend_Date " + Day(2));
            Do(phone, "type edt_remarks Quotation shared");
            Do(phone, "tap ic_create_activity.png");
            Do(phone, "pick ddl_product Copiers");
            Do(phone, "pick ddl_model C300 Copier");
            Do(phone, "type edt_exp_qty 3");
            Do(phone, "type edt_exp_value 450000");
            Do(phone, "tap Add");
            Do(phone, "tap Selected Product(2)");
            // Deletes the first selected product, the original model 11, which leaves only the
            // C300 just added.
            Do(phone, "tap DELETE@1");
            Assert.Equal("Successfully Deleted", phone.Toasts.Last());
            Do(phone, "back");
            // Out of reach: a short message, the loader closes and the outcome can be sent again.
            Unreachable(phone, "tap Submit");
            Assert.Equal(WentWrong, phone.Toasts.Last());
            Assert.Empty(phone.Popups);
            Assert.Empty(phone.Crashes);
            // After the failed attempt, the same outcome is submitted again and this time goes
            // through.
            string screen = Do(phone, "tap Submit");

            Assert.Equal($"Opportunity {o.OpportunityNo} updated successfully.", phone.Toasts.Last());
            Assert.IsType<OpportunityList>(phone.CurrentPage);
            string row = RowText(screen, o.OpportunityNo);
            // The row's quantity and value now come from the remaining product, 3 and 450000.
            Assert.Contains("\"Quantity :\" · label \"3\" · label \"Value :\" · label \"450000\"", row);
            Assert.Contains("\"Status :\" · label \"In Process\"", row);
            lock (S.Sync)
            {
                // Price Negotiation and Quotation Sent are stored as stage 2 and status 3.
                Assert.Equal((2, 3), (o.StageID, o.StatusID));
                Assert.Equal(21, Assert.Single(o.Products).ModelID);
                // The follow-up start typed as Day(1) is stored as tomorrow's date.
                Assert.Equal(DateTime.Today.AddDays(1), o.FollowUpStart.Value.Date);
            }

            Do(phone, "back");
            Do(phone, "back");
            // Two backs lead to the opportunity chart, which now shows the new stage.
            Assert.Contains("Price Negotiation", Do(phone, "tap Opportunity"));
        }

        [Fact]
        public void TheOutcomeAndItsProductAskForEachRequiredField()
        {
            // Category 0 leaves the category, type and products empty, so each of them is asked
            // for.
            var o = NewOpportunity(Unique("Blank outcome"), categoryId: 0);
            using var phone = SignInToPrimeCrm(Employee);
            OpenOutcome(phone, o);

            (string command, string toast)[] steps =
            {
                ("pick ddl_stage Demo", "Please Select Stage"),
                ("pick ddl_status Demo Scheduled", "Please Select Status"),
                ("pick ddl_category Warm", "Please Select Category"),
                ("pick ddl_type Upgrade", "Please Select Type"),
            };
            AsksInOrder(phone, "Submit", steps);
            Do(phone, "tap Submit");
            // Once the four pickers are filled, the only thing still missing is a product.
            Assert.Equal("Please Add Product", phone.Toasts.Last());

            Do(phone, "tap ic_create_activity.png");
            (string command, string toast)[] product =
            {
                ("pick ddl_product Printers", "Please Select Product"),
                ("pick ddl_model X200 Laser Printer", "Please Select Model"),
                ("type edt_exp_qty 2", "Please Enter Expected Quantity"),
                ("type edt_exp_value 90000", "Please Enter Expected Value"),
            };
            AsksInOrder(phone, "Add", product);
            Do(phone, "tap Add");
            // Adding the product returns to the outcome page.
            Assert.IsType<OpportunityOutcome>(phone.CurrentPage);

            (string command, string toast)[] rest =
            {
                ("date txt_fstart_date " + Day(1), "Please Select Follow up Start Date"),
                ("date txt_fend_Date " + Day(1), "Please Select Follow up End Date"),
                ("type edt_remarks Demo fixed", "Please Enter Remarks"),
            };
            AsksInOrder(phone, "Submit", rest);
            // Closed with status Lost closes the opportunity, and the store then holds "Lost" as
            // its status.
            Do(phone, "pick ddl_stage Closed");
            Do(phone, "pick ddl_status Lost");
            Do(phone, "tap Submit");
            Assert.Equal($"Opportunity {o.OpportunityNo} updated successfully.", phone.Toasts.Last());
            lock (S.Sync) Assert.Equal("Lost", o.Status);
        }
    }
}
