// Marcom, price lists, schemes, training videos, communications and the FAQ,
// through the phone as a user would, against the server stand-in's store.
using System;
using System.Linq;
using PhoneStandIn;
using QuadaRo.Server;
using QuadaRo.viewModel;
using Xunit;
using static QuadaRo.Tests.TestPhone;

namespace QuadaRo.Tests
{
    /// <summary>
    /// Every test signs in on its own phone, either Ravi or the partner, and drives the screens
    /// with Run. Where a list depends on dates or audience, the expected counts come from S rather
    /// than fixed numbers, so they follow the shared store's contents.
    /// </summary>
    public class MarcomTests
    {
        /// <summary>
        /// Ravi's login serves three purposes: signing in, matching mail recipients in SentMails,
        /// and building the expected toast text.
        /// </summary>
        const string Ravi = "ravi.kumar@quadaro.example";

        // The store of the shared server (started by the first phone, or here).
        static Store S => ServerStore;

        static Phone Employee() => SignIn(Ravi, "Ravi@123");

        static Phone Partner() => SignIn("prakash@printworld.example", "Partner@123");

        /// <summary>
        /// Opens the side menu, taps the named item and returns the screen text the tap produced.
        /// </summary>
        static string Menu(Phone phone, string item)
        {
            phone.Run("menu");
            return phone.Run("tap " + item);
        }

        /// <summary>
        /// Goes to Marcom through the menu, checks that the search page opened, types the caption
        /// and returns the screen of the result list.
        /// </summary>
        static string SearchCaption(Phone phone, string text)
        {
            Menu(phone, "Marcom");
            Assert.IsType<SearchMarcom>(phone.CurrentPage);
            phone.Run("type txtcaption " + text);
            return phone.Run("tap Search");
        }

        /// <summary>
        /// The newest creative whose caption contains "X200". Contains is case-sensitive here.
        /// Tests that tap the first result row treat it as this creative, so they rely on the list
        /// being ordered newest first.
        /// </summary>
        static QuadaRo.Server.Data.Creative LatestX200 => S.Creatives.Where(c => c.Caption.Contains("X200")).OrderByDescending(c => c.UploadDate).First();

        [Fact]
        public void SearchFindsCreativesByCaptionProductTypeAndMonth()
        {
            using var phone = Employee();
            var screen = SearchCaption(phone, "x200");
            Assert.IsType<SearchMarcomList>(phone.CurrentPage);
            // The lower-case "x200" still finds both X200 captions, so the caption search on the
            // page ignores case.
            Assert.Contains("list [lvmarcom] 2 rows", screen);
            Assert.Contains("X200 launch brochure", screen);
            Assert.Contains("X200 showroom poster", screen);

            // Going back keeps the typed caption. Adding the product and the Poster type narrows
            // the two rows to one.
            phone.Run("back");
            phone.Run("pick ddlproducta X200 Printer");
            phone.Run("pick ddlCreative Poster");
            screen = phone.Run("tap Search");
            Assert.Contains("list [lvmarcom] 1 rows", screen);
            Assert.Contains("X200 showroom poster", screen);

            // The year and month pickers: the month's index is its number after "-All-".
            var old = S.Creatives.OrderBy(c => c.UploadDate).First();
            phone.Run("back");
            // Typing with no text clears the caption, so only product, type, year and month narrow
            // the search. For a creative uploaded in March the month pick gets 3 + 1 = 4.
            phone.Run("type txtcaption");
            phone.Run("pick ddlproducta " + old.ProductName);
            phone.Run("pick ddlCreative " + old.FileTypeName);
            phone.Run("pick ddlyear " + old.UploadDate.Year);
            phone.Run("pick ddlmonth " + (old.UploadDate.Month + 1));
            screen = phone.Run("tap Search");
            // Expecting exactly one row assumes no other creative shares the oldest one's product,
            // type, year and month in the store.
            Assert.Contains("list [lvmarcom] 1 rows", screen);
            Assert.Contains(old.Caption, screen);
        }

        [Fact]
        public void DashboardSearchThatFindsNothingSaysSo()
        {
            using var phone = Employee();
            // On the dashboard, tapping the search field itself runs the search. No creative
            // matches "Banner", so the list is empty and a toast says so.
            phone.Run("type txtsearchproduct Banner");
            var screen = phone.Run("tap txtsearchproduct");
            Assert.IsType<SearchMarcomList>(phone.CurrentPage);
            Assert.Contains("list [lvmarcom] 0 rows", screen);
            Assert.Contains("No record found.", phone.Toasts);
        }

        [Fact]
        public void ViewDetailsShowsTheCreative()
        {
            var c = LatestX200;
            using var phone = Employee();
            SearchCaption(phone, "X200");
            var screen = phone.Run("tap View Details#1");
            Assert.IsType<SearchMarcomView>(phone.CurrentPage);
            Assert.Contains($"label [lblcaption] \"{c.Caption}\"", screen);
            Assert.Contains($"label [lblProduct_name] \"{c.ProductName}\"", screen);
            Assert.Contains($"label [lblfiletype_name] \"{c.FileTypeName}\"", screen);
            Assert.Contains($"label [lblsize] \"{c.Size}\"", screen);
            // The thumbnail shows as the MarcomImage prefix followed by the creative's Thumbnail
            // value.
            Assert.Contains(GlobalVariables.MarcomImage + c.Thumbnail, screen);
        }

        [Fact]
        public void GetCreativeMailsTheLinkToTheUser()
        {
            var c = LatestX200;
            // The count is taken before signing in because other tests in the shared run may also
            // mail Ravi; the check expects exactly one more mail.
            int before = S.SentMails.Count(m => m.To == Ravi);
            using var phone = Employee();
            SearchCaption(phone, "X200");
            phone.Run("tap View Details#1");
            phone.Run("tap Get Creative");
            Assert.Contains("The download link has been sent to " + Ravi + ".", phone.Toasts);
            Assert.Equal(before + 1, S.SentMails.Count(m => m.To == Ravi));
            // The newest mail to Ravi must carry the creative's UploadID as Appid in its body and
            // its caption in the subject.
            var mail = S.SentMails.Last(m => m.To == Ravi);
            Assert.Contains("Appid=" + c.UploadID, mail.Body);
            Assert.Contains(c.Caption, mail.Subject);
        }

        [Fact]
        public void MarcomNotificationOpensTheDashboardWithCountsOfTheStore()
        {
            // The window runs from midnight 30 days back up to, but not including, midnight
            // tomorrow. Anything dated today therefore counts, and anything dated tomorrow does
            // not.
            DateTime from = DateTime.Today.AddDays(-30), to = DateTime.Today.AddDays(1);
            bool In(DateTime d) => d >= from && d < to;
            using var phone = Partner();
            phone.Run("tap Notifications");
            phone.Run("tap New marcom creatives");
            Assert.IsType<MarcomDashBoardAdmin>(phone.CurrentPage);   // no stray AddLead on top
            // Tapping btnSearch reloads the counters while staying on the dashboard. Each counter
            // must match the store count for the same window.
            var screen = phone.Run("tap btnSearch");
            Assert.IsType<MarcomDashBoardAdmin>(phone.CurrentPage);
            Assert.Contains($"label [lblPriceListCount] \"{S.PriceLists.Count(p => In(p.UploadDate))}\"", screen);
            Assert.Contains($"label [lblCommunicationCount] \"{S.Communications.Count(c => In(c.Date))}\"", screen);
            Assert.Contains($"label [lbltrainingvideoCount] \"{S.TrainingVideos.Count(v => In(v.UploadDate))}\"", screen);
            // Every product that has at least one training video must appear as a label.
            foreach (var product in S.TrainingVideos.Select(v => v.ProductName).Distinct())
                Assert.Contains($"label \"{product}\"", screen);

            // A counter opens the rows it counts, up to today.
            string prices = phone.Run("tap lblPriceListCount");
            Assert.IsType<PriceListViewAdmin>(phone.CurrentPage);
            // The price-list counter opens the rows it counted, so the row count equals the same
            // 30-day store count.
            Assert.Equal(S.PriceLists.Count(p => In(p.UploadDate)), Rows(prices).Length);
            phone.Run("back");
            phone.Run("tap lbltrainingvideoCount");
            Assert.IsType<TrainingVideosList>(phone.CurrentPage);
        }

        [Fact]
        public void EmployeeSearchesPriceListsBySubject()
        {
            var ravi = S.UserByLogin(Ravi);
            // The employee's default list holds price lists meant for Ravi, as decided by IsFor,
            // that were uploaded in the last 90 days.
            int expected = S.PriceLists.Count(p => p.IsFor(ravi) && p.UploadDate >= DateTime.Today.AddDays(-90));
            using var phone = Employee();
            var screen = phone.Run("tap Price List");
            Assert.IsType<PriceListViewAdmin>(phone.CurrentPage);
            Assert.Contains($"list [listviewPricelist] {expected} rows", screen);
            Assert.DoesNotContain("PrintWorld special prices", screen);   // one partner's only

            // "copier" narrows the list to one row, so the price-list search also ignores case.
            phone.Run("type txtsearchproduct copier");
            screen = phone.Run("tap btnSearch");
            Assert.Contains("list [listviewPricelist] 1 rows", screen);
            Assert.Contains("Copier price list", screen);
        }

        [Fact]
        public void PartnerSeesOnlyThePriceListsMeantForThemOfAnyDateWhenUnfiltered()
        {
            using var phone = Partner();
            var screen = phone.Run("tap Price List");
            Assert.IsType<PriceListViewAdmin>(phone.CurrentPage);
            Assert.Contains("PrintWorld special prices", screen);
            Assert.Contains("Printer price list", screen);
            Assert.DoesNotContain("Copier price list", screen);   // employees only
            Assert.DoesNotContain("Festive scheme on C500", screen);   // older than 90 days

            phone.Run("check chk off");
            screen = phone.Run("tap btnSearch");
            Assert.Contains("Festive scheme on C500", screen);
            Assert.DoesNotContain("Copier price list", screen);
        }

        [Fact]
        public void ViewTextShowsThePriceListText()
        {
            using var phone = Employee();
            phone.Run("tap Price List");
            // Searching with the full caption leaves one row, and View Text#1 opens its text in
            // the web view.
            phone.Run("type txtsearchproduct Printer price list");
            phone.Run("tap btnSearch");
            var screen = phone.Run("tap View Text#1");
            Assert.IsType<PricelistViewTextAdmin>(phone.CurrentPage);
            Assert.Contains("web [articleweb] \"Printer price list / X200 Printer: Rs 18,500\"", screen);
        }

        [Fact]
        public void SchemeMenuListsTheSchemesAndReadsOne()
        {
            var ravi = S.UserByLogin(Ravi);
            var since = DateTime.Now.AddMonths(-6).Date;
            // Schemes are price lists whose FileType is "PS", meant for Ravi and uploaded since
            // midnight six months ago. The list count must equal this set.
            var schemes = S.PriceLists.Where(p => p.FileType == "PS" && p.IsFor(ravi) && p.UploadDate >= since).OrderByDescending(p => p.UploadDate).ToList();
            using var phone = Employee();
            var screen = Menu(phone, "Scheme");
            Assert.IsType<SchemeAdmin>(phone.CurrentPage);
            Assert.Contains($"list [listviewscheme] {schemes.Count} rows", screen);
            Assert.DoesNotContain("Printer price list", screen);
            // The "No Record Found" panel text must be absent while the list has rows.
            Assert.DoesNotContain("No Record Found", screen);

            screen = phone.Run("tap View Text#1");
            Assert.IsType<PricelistViewTextAdmin>(phone.CurrentPage);
            // The first row is expected to hold the X200 scheme, whose text is checked here.
            Assert.Contains("5% off every X200 Printer", screen);
        }

        [Fact]
        public void SchemeFilterNarrowsByProductAndShowsThePanelWhenNothingMatches()
        {
            using var phone = Employee();
            Menu(phone, "Scheme");
            phone.Run("tap ic_filltericon.png");
            Assert.IsType<SchemeFilterAdmin>(phone.CurrentPage);
            phone.Run("pick ddlproduct C500 Copier");
            var screen = phone.Run("tap btnsearch");
            Assert.IsType<SchemeAdmin>(phone.CurrentPage);
            Assert.Contains("list [listviewscheme] 1 rows", screen);
            Assert.Contains("Festive scheme on C500", screen);

            phone.Run("tap ic_filltericon.png");
            phone.Run("type txtsearchproduct festive");
            phone.Run("pick ddlproduct X200 Printer");
            screen = phone.Run("tap btnsearch");
            Assert.Contains("No Record Found", screen);
            Assert.DoesNotContain("Festive scheme on C500", screen);
        }

        [Fact]
        public void DashboardListsTheTrainingVideos()
        {
            using var phone = Employee();
            var screen = phone.Run("tap Training Videos");
            Assert.IsType<TrainingVideosList>(phone.CurrentPage);
            // The dashboard's video list has no date limit: its row count equals all training
            // videos in the store.
            Assert.Contains($"list [lvtrainingviceos] {S.TrainingVideos.Count} rows", screen);
        }

        [Fact]
        public void FilterByProductModelSpecificationAndVideoFindsThatVideo()
        {
            var video = S.TrainingVideos.First(v => v.Caption == "X200 network set-up");
            using var phone = Employee();
            phone.Run("tap Training Videos");
            phone.Run("tap ic_filltericon.png");
            Assert.IsType<TrainingVideoFilter>(phone.CurrentPage);
            // The pickers are filled from product down to the single video, in that order. The
            // result is one row even when the model has other videos.
            phone.Run("pick ddlProduct " + video.ProductName);
            phone.Run("pick ddlCategory " + video.ModelName);
            phone.Run("pick ddlSpecification " + video.SpecificationName);
            phone.Run("pick ddlVideo " + video.Caption);
            var screen = phone.Run("tap Find");
            Assert.IsType<TrainingVideosList>(phone.CurrentPage);
            Assert.Contains("list [lvtrainingviceos] 1 rows", screen);   // the video picked, not all of its model
            Assert.Contains(video.Category, screen);
        }

        [Fact]
        public void PlayVideoShowsThePlayersAddress()
        {
            var latest = S.TrainingVideos.OrderByDescending(v => v.UploadDate).First();
            using var phone = Employee();
            phone.Run("tap Training Videos");
            // The first row is the most recently uploaded video. The player's address is VideoURL
            // followed by that video's File.
            var screen = phone.Run("tap Play Video#1");
            Assert.IsType<TrainingVideoPlay>(phone.CurrentPage);
            Assert.Contains("video [oplayvideo] " + GlobalVariables.VideoURL + latest.File, screen);
        }

        [Fact]
        public void CommunicationsOfTheUserAreListedAndSearchedBySubject()
        {
            DateTime from = DateTime.Today.AddDays(-30);
            // Store.Codes splits SharedWith into codes, and only communications whose codes
            // include 5 count. The window runs from midnight 30 days back up to now.
            int expected = S.Communications.Count(c => Store.Codes(c.SharedWith).Contains(5) && c.Date >= from && c.Date <= DateTime.Now);
            using var phone = Employee();
            var screen = phone.Run("tap View All#5");
            Assert.IsType<CommunicationAdmin>(phone.CurrentPage);
            Assert.Contains($"list [listviewCommunication] {expected} rows", screen);
            Assert.DoesNotContain("New price list from 1 January", screen);   // for partners only

            phone.Run("type txtsearchproduct review");
            screen = phone.Run("tap btnSearch");
            Assert.Contains("list [listviewCommunication] 1 rows", screen);
            Assert.Contains("Quarterly sales review", screen);
        }

        [Fact]
        public void ViewTextAndReadMoreShowTheCommunication()
        {
            using var phone = Employee();
            phone.Run("tap View All#5");
            phone.Run("type txtsearchproduct review");
            phone.Run("tap btnSearch");
            // After the search only one row remains, so View Text needs no row index.
            var screen = phone.Run("tap View Text");
            Assert.IsType<CommunicationTextView>(phone.CurrentPage);
            Assert.Contains("label [lblsubject] \"Quarterly sales review\"", screen);
            Assert.Contains("web [articleweb] \"The quarterly review is on Friday at 11:00.\"", screen);

            // Two steps back return to the dashboard, where the first "Read more..." link opens
            // the same text view with its Subject label.
            phone.Run("back");
            phone.Run("back");
            screen = phone.Run("tap Read more...#1");
            Assert.IsType<CommunicationTextView>(phone.CurrentPage);
            Assert.Contains("label [lblsubjectlabel] \"Subject\"", screen);
        }

        [Fact]
        public void PrimeCrmToolbarOpensTheFaq()
        {
            using var phone = Employee();
            Menu(phone, "Prime CRM");
            // On the Prime CRM page the FAQ toolbar icon opens PrimeFAQ.
            var screen = phone.Run("tap ic_faq.png");
            Assert.IsType<PrimeFAQ>(phone.CurrentPage);
            Assert.Contains("To Create and Manage an Activity", screen);
        }
    }
}
