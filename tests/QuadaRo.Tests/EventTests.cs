// Events: the employee's list, filter, details and decision, and the partner's
// list, filter and history, through the phone as a user would. The server is shared by the test
// run: tests that decide on an event take one still pending and compare with the store.
using System;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
using QuadaRo.Server.Data;
using Xunit;
using static QuadaRo.Tests.TestPhone;

namespace QuadaRo.Tests
{
    public class EventTests
    {
        /// <summary>
        /// Ravi signs in as an employee and Prakash as a partner. The tests pick one of them to
        /// decide which event pages the menu opens and which rows the store comparisons expect.
        /// </summary>
        static Phone Ravi() => SignIn("ravi.kumar@quadaro.example", "Ravi@123");
        static Phone Prakash() => SignIn("prakash@printworld.example", "Partner@123");

        /// <summary>
        /// Returns the screen text left by the Events tap. The page it lands on depends on who
        /// signed in: EventViewForEmployee for Ravi, EventViewForPartner for Prakash.
        /// </summary>
        static string OpenEvents(Phone phone)
        {
            phone.Run("menu");
            return phone.Run("tap Events");
        }

        static Store S => ServerStore;

        /// <summary>
        /// First throws InvalidOperationException if no event in the store has that activity
        /// number, so a missing sample event fails the test here, before any screen check.
        /// </summary>
        static PartnerEvent Event(string no) => S.Events.First(e => e.ActivityNo == no);

        static User User(string login) => S.UserByLogin(login);

        // The events an employee's menu list shows: those they review or reviewed, of the last 365 days.
        static PartnerEvent[] ListedFor(int userId) => S.Events
            .Where(e => (e.AssignedTo == userId || e.Steps.Any(s => s.AssignTo == userId)) && e.CreationDate >= DateTime.Now.AddDays(-365)).ToArray();

        [Fact]
        public void EmployeeListsTheirEventsWithWhatTheyMayDo()
        {
            using var phone = Ravi();
            var ravi = User("ravi.kumar@quadaro.example");
            string screen = OpenEvents(phone);

            Assert.IsType<EventViewForEmployee>(phone.CurrentPage);
            var listed = ListedFor(ravi.UserID);
            // The row count is compared with the store query in ListedFor, so the page's 365-day
            // window and its assigned-or-reviewed rule must match that query exactly.
            Assert.Equal(listed.Length, Rows(screen).Length);
            foreach (var e in listed)
            {
                string row = RowText(screen, e.ActivityNo);
                Assert.Contains("\"" + e.Budget + "\"", row);
                Assert.EndsWith(e.PendingWith(ravi.UserID) ? "button \"Proceed\"" : "button \"View Details\"", row);
            }
            Assert.DoesNotContain("EVT2301", screen);   // applied 400 days ago
        }

        [Fact]
        public void EventNotificationOpensTheEventsInProcess()
        {
            using var phone = Ravi();
            var ravi = User("ravi.kumar@quadaro.example");
            phone.Run("tap stc_notification");
            string screen = phone.Run("tap Event EVT2401 awaits your review");

            Assert.IsType<EventViewForEmployee>(phone.CurrentPage);
            Assert.Equal(ListedFor(ravi.UserID).Count(e => e.Status == 0), Rows(screen).Length);
            Assert.DoesNotContain("EVT2404", screen);   // approved
        }

        [Fact]
        public void EmployeeFiltersByActivityNumberStatusAndDates()
        {
            using var phone = Ravi();
            OpenEvents(phone);
            phone.Run("tap ic_filltericon.png");
            Assert.IsType<EventFilterforEmployee>(phone.CurrentPage);
            phone.Run("type txtinfo evt23");
            phone.Run("check chk off");
            phone.Run("pick ddlstatus Rejected");
            string screen = phone.Run("tap Search#2");

            Assert.IsType<EventViewForEmployee>(phone.CurrentPage);
            Assert.Single(Rows(screen));
            Assert.Contains("\"EVT2301\"", screen);

            // The date filter back on (last 30 days by default): the old event drops out.
            phone.Run("tap ic_filltericon.png");
            // Only the activity number is typed this time. chk is not unchecked again, so the date
            // filter is on when the filter page reopens, and EVT2301 falls outside it.
            phone.Run("type txtinfo EVT2301");
            screen = phone.Run("tap Search#2");
            Assert.Empty(Rows(screen));
        }

        [Fact]
        public void EmployeeOpensAnEventsDetailsWithItsMaterials()
        {
            using var phone = Ravi();
            string screen = OpenEvents(phone);
            // The filter icon is tapped in EVT2403's row, located with RowOf, and that tap opens
            // the details page for the event.
            phone.Run("tap ic_filltericon.png@" + RowOf(screen, "EVT2403"));

            Assert.IsType<EventDetails>(phone.CurrentPage);
            screen = phone.Screen();
            Assert.Contains("[lblActivityno] \"EVT2403\"", screen);
            Assert.Contains("[lblActivity] \"Customer seminar\"", screen);
            Assert.Contains("[lblOrgName] \"PrintWorld Solutions\"", screen);
            Assert.Contains("[lblCostOfVenueBooking] \"22000\"", screen);
            Assert.Contains("[lblMaterialDispatchAddress] \"PrintWorld Solutions, FC Road, Pune 411004\"", screen);
            // On the details page the rows are the event's materials. EVT2403 has two, and one of
            // them is the Backdrop.
            Assert.Equal(2, Rows(screen).Length);
            Assert.Contains("\"Backdrop\"", screen);
        }

        [Fact]
        public void EmployeeRecommendsAnEventToHeadOffice()
        {
            var ravi = User("ravi.kumar@quadaro.example");
            // If an earlier decision already used up every matching event, First throws and the
            // test stops before signing in. This test and the reject test each consume one pending
            // event.
            var e = S.Events.First(x => x.PartnerID == 501 && x.PendingWith(ravi.UserID));
            // The step count is read before the decision so that the check after Recommend can
            // expect exactly one more step.
            int steps = e.Steps.Count;
            using var phone = Ravi();
            string screen = OpenEvents(phone);
            phone.Run("tap Proceed@" + RowOf(screen, e.ActivityNo));
            Assert.IsType<EventApproveForEmployee>(phone.CurrentPage);
            Assert.Contains("[lblActivity] \"" + e.ActivityName + "\"", phone.Screen());

            phone.Run("type txtRemark Good reach in Pune");
            screen = phone.Run("tap Recommend");

            Assert.Contains($"Event {e.ActivityNo} recommended to Meera Shah.", phone.Toasts);
            Assert.IsType<EventViewForEmployee>(phone.CurrentPage);
            // The event now waits on Meera Shah, not Ravi, so the row keeps its place in the list
            // but its button switches to View Details.
            Assert.EndsWith("button \"View Details\"", RowText(screen, e.ActivityNo));
            // Status stays at 0 because a recommendation passes the event on without closing it;
            // only the reject test below expects a different status.
            Assert.Equal(0, e.Status);
            Assert.Equal(User("meera.shah@quadaro.example").UserID, e.AssignedTo);
            Assert.Equal(steps + 1, e.Steps.Count);
            Assert.Equal("Good reach in Pune", e.Steps.Last().Remark);
        }

        [Fact]
        public void RejectedEventLeavesTheInProcessListAndShowsInThePartnersHistory()
        {
            var ravi = User("ravi.kumar@quadaro.example");
            var e = S.Events.First(x => x.PartnerID == 501 && x.PendingWith(ravi.UserID));
            // The employee phone is disposed when its using block ends, before the partner signs
            // in on a second phone.
            using (var phone = Ravi())
            {
                string screen = OpenEvents(phone);
                phone.Run("tap Proceed@" + RowOf(screen, e.ActivityNo));
                phone.Run("type txtRemark Budget too high");
                screen = phone.Run("tap Reject");

                Assert.Contains($"Event {e.ActivityNo} rejected.", phone.Toasts);
                Assert.DoesNotContain(e.ActivityNo, screen);   // the list after a decision shows In Process only
                Assert.Equal(3, e.Status);
            }
            using (var phone = Prakash())
            {
                string screen = OpenEvents(phone);
                string row = RowText(screen, e.ActivityNo);
                Assert.Contains("\"Rejected\"", row);
                Assert.Contains("\"Ravi Kumar\"", row);   // managed by
                screen = phone.Run("tap View History@" + RowOf(screen, e.ActivityNo));
                Assert.Contains("\"Ravi Kumar\" · label \"Prakash Jain\"", Rows(screen).Last());
                Assert.Contains("\"Rejected: Budget too high\"", screen);
            }
        }

        [Fact]
        public void PartnerListsItsFirmsEvents()
        {
            var prakash = User("prakash@printworld.example");
            using var phone = Prakash();
            string screen = OpenEvents(phone);

            Assert.IsType<EventViewForPartner>(phone.CurrentPage);
            var own = S.Events.Where(e => e.PartnerID == prakash.PartnerID && e.CreationDate >= DateTime.Now.AddDays(-365)).ToArray();
            Assert.Equal(own.Length, Rows(screen).Length);
            string row = RowText(screen, "EVT2404");
            Assert.Contains("label \"" + Event("EVT2404").Budget + "\" · label \"Prakash Jain\" · label \"Approved\"", row);   // cost, created by, status
            Assert.DoesNotContain("EVT2406", screen);   // another partner's
            Assert.DoesNotContain("EVT2301", screen);   // applied 400 days ago
        }

        [Fact]
        public void PartnerFiltersByStatusWithoutDates()
        {
            using var phone = Prakash();
            OpenEvents(phone);
            phone.Run("tap ic_filltericon.png");
            Assert.IsType<EventFilterByPartner>(phone.CurrentPage);
            phone.Run("check chk off");
            phone.Run("pick ddlstatus Executed");
            string screen = phone.Run("tap Search#2");

            Assert.IsType<EventViewForPartner>(phone.CurrentPage);
            Assert.Single(Rows(screen));
            Assert.Contains("\"EVT2405\"", screen);
        }

        [Fact]
        public void PartnerSeesAnEventsHistoryAndDispatch()
        {
            using var phone = Prakash();
            string screen = OpenEvents(phone);
            screen = phone.Run("tap View History@" + RowOf(screen, "EVT2405"));

            Assert.IsType<EventDetailsForPartner>(phone.CurrentPage);
            var history = Rows(screen);
            Assert.Equal(5, history.Length);   // four steps, one dispatch
            Assert.Contains("\"Ravi Kumar\" · label \"Meera Shah\"", history[1]);
            Assert.Contains("\"Approved\"", history[2]);
            Assert.Contains("label \"BlueLine Couriers\" · label \"BL4470011\"", history[4]);
        }
    }
}
