// Channel Speak (feed, votes, answers, asking public and private questions, profiles,
// my questions and follows), through the phone as a user would. The server is shared by the whole
// run: counts are read relative to the store, and each writing test uses a user or a record the
// others leave alone.
using System;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
using Xamarin.Forms;
using Xunit;
using static QuadaRo.Tests.TestPhone;
using Data = QuadaRo.Server.Data;

namespace QuadaRo.Tests
{
    public class ChannelSpeakTests
    {
        /// <summary>
        /// Opens Channel Speak from row 6 of the side menu and fails the test unless the feed page
        /// is current. The returned text is the screen printed after that row tap, which the tests
        /// search with RowText and RowOf.
        /// </summary>
        static string OpenFeed(Phone phone)
        {
            phone.Run("menu");
            string screen = phone.Run("row MenuItemsListView 6");
            Assert.IsType<ChannelSpeak>(phone.CurrentPage);
            return screen;
        }

        /// <summary>
        /// Reaches the signed-in user's own Channel Speak profile by tapping the menu header image
        /// (bgimage) rather than a menu row. The returned screen holds the profile figures, such as
        /// Following(n), which later steps read back as text.
        /// </summary>
        static string OpenProfile(Phone phone)
        {
            phone.Run("menu");
            string screen = phone.Run("tap bgimage");
            Assert.IsType<Channelspeakuserprofile>(phone.CurrentPage);
            return screen;
        }

        [Fact]
        public void FeedShowsPublishedQuestionsTheUserMaySeeWithTheirLatestAnswer()
        {
            using var phone = SignIn("ravi.kumar@quadaro.example", "Ravi@123");
            string feed = OpenFeed(phone);

            // In the monsoon question's row, the question, its latest answer and a name follow
            // each other in that order, joined by the phone's " · " separator, so one Contains
            // checks all three and their order.
            Assert.Contains("label \"Is the monsoon scheme extended to December?\" · label \"Yes, until 31 December.\" · label \"Sanjay Patil\"", feed);
            Assert.Contains("label \"Which toner suits the X200 printer?\"", feed);   // HTML tags stripped
            // Meera's private question, shared with Ravi, unanswered yet.
            string shared = RowText(feed, "Which of your partners need extra X200 stock this quarter?");
            // The shared question's row must carry Meera's name, which is searched only within
            // that row, not the whole feed.
            Assert.Contains("label \"Meera Shah\"", shared);
            Assert.DoesNotContain("When will the new price list be published?", feed);   // pending
            Assert.DoesNotContain("Can partners sell outside their own state?", feed);   // rejected

            // The partner sees the public ones only.
            using var partner = SignIn("prakash@printworld.example", "Partner@123");
            // A second phone is signed in as the partner while Ravi's phone is still open. The
            // same shared feed is seen through the partner's rights.
            string theirs = OpenFeed(partner);
            Assert.Contains("Which toner suits the X200 printer?", theirs);
            // The private question that reaches Ravi does not reach the partner.
            Assert.DoesNotContain("Which of your partners need extra X200 stock this quarter?", theirs);
        }

        [Fact]
        public void LikeAndDislikeChangeTheCountsOncePerUser()
        {
            // The question is shared with other tests and runs, so every count below is read first
            // and compared relative to that starting value.
            const string question = "Is the monsoon scheme extended to December?";
            using var phone = SignIn("sanjay.patil@quadaro.example", "Sanjay@123");
            string feed = OpenFeed(phone);
            // Takes the like count out of the row text. For example, a row holding [lblLike] "4"
            // yields 4, so likes + 1 is expected after the tap.
            int likes = int.Parse(RowText(feed, question).Split("[lblLike] \"")[1].Split('"')[0]);

            // RowOf gives the question's row number, and @ aims the tap at the like icon inside
            // that row. The command returns the redrawn feed with the new count.
            feed = phone.Run($"tap ic_like.png@{RowOf(feed, question)}");
            Assert.Contains("You have liked this post.", phone.Toasts);
            Assert.Contains($"[lblLike] \"{likes + 1}\"", RowText(feed, question));

            // Opens the answers page for the same question; there the like and dislike labels take
            // taps as votes.
            phone.Run($"tap Answer@{RowOf(feed, question)}");
            Assert.IsType<ChannelSpeakAnswersList>(phone.CurrentPage);
            // A second like from the same user is refused with its own toast, and the count stays
            // at likes + 1.
            phone.Run("tap lblLike");
            Assert.Contains("You have already liked this post.", phone.Toasts);
            // A dislike from a user who has liked moves that vote. Starting from 4 likes: liking
            // gives 5, then disliking gives 4 likes again and 1 dislike.
            string page = phone.Run("tap lblDislike");
            Assert.Contains("You have disliked this post.", phone.Toasts);
            Assert.Contains($"label [lblLike] \"{likes}\"", page);
            Assert.Contains("label [lblDislike] \"1\"", page);
        }

        [Fact]
        public void SubUserMayReadTheFeedButNotVoteAnswerOrAsk()
        {
            using var phone = SignIn("neha@printworld.example", "SubUser@123");
            // Ask is refused on the dashboard itself, so UsersDetail stays current and no question
            // page opens.
            phone.Run("tap Ask");
            Assert.Contains("Permission not Allowed.", phone.Toasts);
            Assert.IsType<UsersDetail>(phone.CurrentPage);

            string feed = OpenFeed(phone);
            Assert.Contains("Which toner suits the X200 printer?", feed);   // her partner's feed
            // The add button Abl_Add exists on the feed page but is hidden for the sub-user.
            Assert.False(phone.CurrentPage.FindByName<View>("Abl_Add").IsVisible);
            // The row text before any tap is kept so it can prove that the refused like left the
            // counts unchanged.
            string likes = RowText(feed, "Which toner suits the X200 printer?");

            feed = phone.Run($"tap ic_like.png@{RowOf(feed, "Which toner suits the X200 printer?")}");
            phone.Run($"tap Answer@{RowOf(feed, "Which toner suits the X200 printer?")}");
            // Three refusals raise the same toast: Ask, the like and the answer tap. They are
            // counted, not merely found, and the page stays on the feed.
            Assert.Equal(3, phone.Toasts.Count(t => t == "Permission not Allowed."));
            Assert.IsType<ChannelSpeak>(phone.CurrentPage);
            // Screen() re-reads the current screen without running a command, and the row must
            // match the one saved before the taps.
            Assert.Equal(likes, RowText(phone.Screen(), "Which toner suits the X200 printer?"));
        }

        [Fact]
        public void AnswerShowsOnTheQuestionTheFeedAndTheDashboard()
        {
            const string question = "Which toner suits the X200 printer?";
            const string answer = "The TN-210 gives 5,000 pages.";
            using var phone = SignIn("anita.desai@quadaro.example", "Anita@123");
            string feed = OpenFeed(phone);
            // Opens the answers page of the chosen question from its row in the feed.
            phone.Run($"tap Answer@{RowOf(feed, question)}");

            phone.Run("tap Submit");   // nothing typed
            Assert.Contains("Please enter your answer.", phone.Toasts);

            // type puts the text after the entry name into the entry named txtAnswer.
            phone.Run("type txtAnswer " + answer);
            string page = phone.Run("tap Submit");
            Assert.Contains("Your answer has been posted.", phone.Toasts);
            // After a successful post, the entry prints only its prompt in parentheses, so it
            // holds no text any more.
            Assert.Contains("entry [txtAnswer] (Type Your Answer)", page);
            // The new answer is row 1, with Anita's name, today's date in dd/MM/yyyy format and
            // the answer text.
            Assert.Contains($"1. label \"Anita Desai\" · label \"{DateTime.Now:dd/MM/yyyy}\" · label \"Answer:\" · label \"{answer}\"", page);

            // Two backs leave the answers page and the feed, so OpenFeed starts again from the
            // dashboard and shows the feed as reloaded.
            phone.Run("back");
            phone.Run("back");
            feed = OpenFeed(phone);
            // In the feed row, the new answer is now the latest one, followed by its author's
            // name.
            Assert.Contains($"label \"{answer}\" · label \"Anita Desai\"", RowText(feed, question));
            phone.Run("back");
            phone.Run("menu");
            // Menu row 1 opens the Home dashboard, which lists the question next to its latest
            // answer.
            Assert.Contains($"label \"{question}\" · label \"{answer}\"", phone.Run("row MenuItemsListView 1"));   // Home
        }

        [Fact]
        public void AskTellsTheFirstMissingFieldInOrder()
        {
            using var phone = SignIn("ravi.kumar@quadaro.example", "Ravi@123");
            phone.Run("tap Ask");
            Assert.IsType<AskQuestionsCS>(phone.CurrentPage);
            // Submit is tapped after each field is filled, so each tap reports the next field
            // still missing: first nothing is picked, then no area is picked, then no text is
            // typed.
            phone.Run("tap Submit");
            phone.Run("pick ddlDept Sales");
            phone.Run("tap Submit");
            phone.Run("pick ddlArea Schemes");
            phone.Run("tap Submit");
            // Only these three toasts appear, in this order. The page never leaves AskQuestionsCS,
            // because no submit gets through.
            Assert.Equal(new[] { "Please Select Department", "Please Select Area", "Please Enter Question" }, phone.Toasts.ToArray());
            Assert.IsType<AskQuestionsCS>(phone.CurrentPage);
        }

        [Fact]
        public void PublicQuestionIsSentAsTheSignedInUserAndWaitsForModeration()
        {
            const string text = "Is there a festive scheme for copiers?";
            using var phone = SignIn("ravi.kumar@quadaro.example", "Ravi@123");
            phone.Run("tap Ask");
            phone.Run("pick ddlDept Sales");
            phone.Run("pick ddlArea Schemes");
            phone.Run("type txtQuestion " + text);
            // A successful submit shows the thank-you text, which comes back as the screen.
            string thanks = phone.Run("tap Submit");

            Assert.Contains("Your question has been submitted for approval.", phone.Toasts);
            Data.Question q;
            // Every read of the shared store in these tests is taken under its Sync lock.
            lock (StubServer.Store.Sync) q = StubServer.Store.Questions.Single(x => x.Q_Text == text);
            // One tuple checks the stored row. User 101 is Ravi, type 1 is the public kind, 0
            // means not yet approved, and 2 and 2 are the ids that the Sales and Schemes picks
            // store.
            Assert.Equal((101, 1, 0, 2, 2), (q.UserID, q.Q_Type, q.Is_Approved, q.Department_id, q.Module_Id));
            // The question code is assigned by the server, so it is read from the store. The
            // thank-you text must end with it followed by the closing quote.
            Assert.Contains($"your question no. is {q.Q_Code}\"", thanks);

            phone.Run("tap Continue");
            int pending;
            // The count is taken after submitting, so it covers the new question plus whatever
            // other tests left pending for user 101.
            lock (StubServer.Store.Sync) pending = StubServer.Store.Questions.Count(x => x.UserID == 101 && x.Is_Approved == 0);
            Assert.Contains($"Pending For Approval({pending})", OpenProfile(phone));
            // The pending list holds the new question but not the published monsoon one.
            string waiting = phone.Run("tap lnkApp_pending");
            RowText(waiting, text);
            Assert.DoesNotContain("Is the monsoon scheme extended to December?", waiting);
            phone.Run("back");
            phone.Run("back");
            // A question waiting for approval does not appear in the feed.
            Assert.DoesNotContain(text, OpenFeed(phone));
        }

        [Fact]
        public void PrivateQuestionGoesToTheChosenPartnersAndEmployees()
        {
            const string text = "Who stocks the C500 copier in Mumbai?";
            using var phone = SignIn("prakash@printworld.example", "Partner@123");
            phone.Run("tap Ask");
            phone.Run("pick ddlDept Sales");
            phone.Run("pick ddlArea Products");
            phone.Run("type txtQuestion " + text);
            // Private followed by Proceed leads to the partner filter instead of submitting the
            // question.
            phone.Run("tap Private");
            phone.Run("tap Proceed");
            Assert.IsType<AskQuesPartnerFilter>(phone.CurrentPage);

            // National after Region lists the partners of every region.
            phone.Run("tap imgRegionRadioBtn");
            phone.Run("tap check#2");   // South
            phone.Run("tap imgNationalRadioBtn");
            // Choosing National after a region pick lists both partners, so the region tick no
            // longer narrows the list.
            Assert.Contains("list [lvAllPartners] 2 rows", phone.Run("tap Proceed"));
            // Goes back to the filter so the second pass can narrow the list by region.
            phone.Run("back");

            phone.Run("tap imgRegionRadioBtn");
            phone.Run("tap check#1");   // West
            // Takes the one printed line of the state picker, which carries its choices, to check
            // that they follow the West tick.
            string states = phone.Screen().Split('\n').First(l => l.StartsWith("picker [ddlState]"));
            Assert.Contains("Gujarat", states);
            Assert.Contains("Maharashtra", states);
            Assert.DoesNotContain("Karnataka", states);
            phone.Run("pick ddlState Maharashtra");
            phone.Run("pick ddlCity Mumbai");
            phone.Run("pick ddlProductCat Copiers");
            string partners = phone.Run("tap Proceed");
            Assert.IsType<FilteredPartnerListCP>(phone.CurrentPage);
            Assert.Contains("list [lvAllPartners] 1 rows", partners);
            // Only OfficeHub Traders is left, and its check box starts off.
            Assert.Contains("1. label \"OfficeHub Traders\" · check off", partners);

            // Ticks that partner by its row number before moving on to the employees.
            phone.Run("tap check@1");
            phone.Run("tap Proceed");
            Assert.IsType<AllEmployeeAskQuestion>(phone.CurrentPage);
            string employees = phone.Screen();
            // Sanjay's row is found by name, so the tap does not depend on his place in the list.
            int sanjay = RowOf(employees, "Sanjay Patil");
            phone.Run($"tap check@{sanjay}");
            string thanks = phone.Run("tap Submit");

            Assert.IsType<ThankYouPage>(phone.CurrentPage);
            Data.Question q;
            lock (StubServer.Store.Sync) q = StubServer.Store.Questions.Single(x => x.Q_Text == text);
            // Type 2 is the private kind. The chosen employee and partner are stored as id
            // strings, "104" for Sanjay and "502" for OfficeHub, and the asker is partner user
            // 201.
            Assert.Equal((201, 2, 0, "104", "502"), (q.UserID, q.Q_Type, q.Is_Approved, q.Selected_Emp, q.Selected_Partner));
            Assert.Contains(q.Q_Code, thanks);
        }

        [Fact]
        public void ProfileCountsComeFromTheStoreAndListsOtherUsers()
        {
            using var phone = SignIn("ravi.kumar@quadaro.example", "Ravi@123");
            string profile = OpenProfile(phone);

            var s = StubServer.Store;
            // All counts are taken under one lock, so they describe a single state of the store
            // even while other tests write to it.
            lock (s.Sync)
            {
                var mine = s.Questions.Where(q => q.UserID == 101).ToList();
                // Is_Approved divides the user's questions: 1 for published, 0 for pending and 2
                // for rejected, which matches the three profile labels.
                Assert.Contains($"Published Question({mine.Count(q => q.Is_Approved == 1)})", profile);
                Assert.Contains($"Pending For Approval({mine.Count(q => q.Is_Approved == 0)})", profile);
                Assert.Contains($"Rejected Question({mine.Count(q => q.Is_Approved == 2)})", profile);
                // Answers are counted across every question by their author, not only on the
                // user's own questions.
                Assert.Contains($"Answer({s.Questions.Sum(q => q.Answers.Count(a => a.UserID == 101))})", profile);
                // A follow is matched on both the followed id and user type 5, so a follow of
                // another user type that happens to have id 101 is not counted.
                Assert.Contains($"Followers({s.Follows.Count(f => f.Followed_To_Usertype_Id == 5 && f.Followed_To_Id == 101)})", profile);
                Assert.Contains($"Following({s.Follows.Count(f => f.Followed_By_Id == 101)})", profile);
            }
            Assert.Contains("label [lnkEmpUserName] \"Ravi Kumar\"", profile);
            // The first row of the profile's list is a partner firm shown with its e-mail address.
            Assert.Contains("1. label \"PrintWorld Solutions\" · label \"prakash@printworld.example\"", profile);

            string employees = phone.Run("tap Employee");
            Assert.Contains("label \"Meera Shah\"", employees);
            // The row form (a label with no name, then " · ") leaves out the named header label,
            // which does show Ravi. The check therefore proves that he is absent from the list
            // only.
            Assert.DoesNotContain("label \"Ravi Kumar\" · ", employees);
        }

        [Fact]
        public void MyQuestionsAndFollowListsOpenFromTheProfile()
        {
            using var phone = SignIn("ravi.kumar@quadaro.example", "Ravi@123");
            OpenProfile(phone);

            string published = phone.Run("tap lnkQuestions");
            // Published questions show an "Answer -" label after the question text.
            Assert.Contains("label \"Is the monsoon scheme extended to December?\" · label \"Answer -\"", published);
            phone.Run("back");
            string rejected = phone.Run("tap lnkrejquestion");
            // Rejected questions show "Reject Remarks -" and then the remark stored with the
            // question.
            Assert.Contains("label \"Why does the portal show another lead count?\" · label \"Reject Remarks -\" · label \"Already answered under lead reports.\"", rejected);
            phone.Run("back");
            string followers = phone.Run("tap lnkFollowers");
            // Each follower row gives a type and a category: Sales for the employee and Platinum
            // for the partner.
            Assert.Contains("label \"Sanjay Patil\" · label \"Type\" · label \"Employee\" · label \"Category\" · label \"Sales\"", followers);
            Assert.Contains("label \"PrintWorld Solutions\" · label \"Type\" · label \"Partner\" · label \"Category\" · label \"Platinum\"", followers);
            phone.Run("back");
            string following = phone.Run("tap lnkFollowing");
            Assert.Contains("label \"Sanjay Patil\" · label \"Type\" · label \"Employee\"", following);
            // The partner firm follows Ravi, but Ravi does not follow it, so it appears among his
            // followers only.
            Assert.DoesNotContain("PrintWorld Solutions", following);
        }

        [Fact]
        public void FollowingAUserChangesBothProfilesOnce()
        {
            using var phone = SignIn("vikram.singh@quadaro.example", "Vikram@123");
            string mine = OpenProfile(phone);
            // The Following figure is kept as text. For example, "Following(3)" gives "3", which
            // is parsed and increased by one at the end.
            string following = mine.Split("Following(")[1].Split(')')[0];
            string employees = phone.Run("tap Employee");
            // btnView in Anita's row opens her profile on the follow-user page.
            string other = phone.Run($"tap btnView@{RowOf(employees, "Anita Desai")}");
            Assert.IsType<ChannelSpeakFollowUser>(phone.CurrentPage);
            Assert.Contains("label [lnkEmpUserName] \"Anita Desai\"", other);
            // Her follower count before following, cut out of the text of the followers button.
            int followers = int.Parse(other.Split("[btnFollowers] \"Followers(")[1].Split(')')[0]);

            // The first follow adds one follower to her profile and raises a confirming toast.
            string after = phone.Run("tap btnFollowEmp");
            Assert.Contains("You are now following Anita Desai.", phone.Toasts);
            Assert.Contains($"[btnFollowers] \"Followers({followers + 1})\"", after);
            // A second tap is refused, and her count stays at followers + 1 on the screen re-read
            // afterwards.
            phone.Run("tap btnFollowEmp");
            Assert.Contains("You are already following Anita Desai.", phone.Toasts);
            Assert.Contains($"[btnFollowers] \"Followers({followers + 1})\"", phone.Screen());

            phone.Run("back");
            phone.Run("back");
            // Two backs lead to the dashboard. The user's own profile then shows one more user
            // followed, and only one.
            Assert.Contains($"Following({int.Parse(following) + 1})", OpenProfile(phone));
        }
    }
}
