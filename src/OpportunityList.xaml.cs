/*
 * Shows a user's sales opportunities in a list page that runs in one of two modes. The outcome
 * mode shows only open and in-process items; the list mode can also filter on closure date.
 * BindOpportunityList posts a date-range request to the service, then filters, projects and sorts
 * the reply on the client. It binds the result to lvOpportunityList and sets the title count. The
 * search-text, customer-type and closure-date filters live in fields, so they carry from one load
 * to the next. A filter popup gets this page as a reference, and list rows open the activity
 * history or outcome pages.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpportunityList : ContentPage
    {
        /// <summary>
        /// Mode flag: 1 is the outcome view (open and in-process only), 2 is the full list view
        /// with the closure-date filter.
        /// </summary>
        private int filterType;
        /// <summary>
        /// Reference to this page, handed to OpportunityListPopup when it is opened.
        /// </summary>
        private OpportunityList context;

        /// <summary>
        /// Filter values read by the lambdas in BindOpportunityList; an empty string means that
        /// filter is off.
        /// </summary>
        string SearchbyName = "";
        string CustomerType = "";
        string ActivityType = "";
        string ClosureDate = "";

        /// <summary>
        /// Separate from the constructor parameter of the same name, which shadows it inside the
        /// constructor.
        /// </summary>
        ManageActivityRequest searchRequest = new ManageActivityRequest();
        public OpportunityList(ManageActivityRequest searchRequest)
        {
            InitializeComponent();

            context = this;
            // Resets the shared Utils filter state to a window of 30 days back to 60 days ahead
            // before the first load.
            ClearValue();

            // ClosureDate is set only for a non-empty value, so the first load filters on closure
            // date only when the caller supplied one.
            if (!string.IsNullOrEmpty(searchRequest.expectedClosureDate))
            {
                ClosureDate = searchRequest.expectedClosureDate;
            }
            BindOpportunityList(searchRequest, "", "");
            // A Title of "1" selects the outcome mode; any other value, including null, selects
            // the list mode.
            if (searchRequest.Title == "1")
            {
                Title = Strings.Opportunity_Outcome;
                // filterType is assigned after BindOpportunityList has started; that method reads
                // it only after its first await, not at the moment of the call above.
                filterType = 1;
            }
            else
            {
                Title = Strings.Opportunity_List;
                filterType = 2;
            }
        }

        /// <summary>
        /// Does not call InitializeComponent, so the page's controls are not created and filterType
        /// stays 0.
        /// </summary>
        public OpportunityList()
        {
        }

        /// <summary>
        /// Reloads only when another page has set Utils.Add_Outcome to "ADD". The flag is cleared
        /// on every appearance, so each set triggers at most one reload.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (Utils.Add_Outcome == "ADD")
            {
                ManageActivityRequest requestSearch = new ManageActivityRequest();
                // Expects Application.Current.Properties to hold a "UserID" entry whose text
                // converts to an integer.
                requestSearch.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                // The reload window runs from one month back to two months ahead of now, fixed at
                // stage 1.
                requestSearch.StartDate = Convert.ToDateTime((DateTime.Now.AddMonths(-1)));
                requestSearch.EndDate = Convert.ToDateTime((DateTime.Now.AddMonths(2)));
                requestSearch.opportunityStages = 1;

                // Empty name and customer type are passed, so this reload also clears any search
                // text and customer-type filter held in the fields.
                BindOpportunityList(requestSearch, "", "");
            }

            GlobalVariables.FirebaseScreenTrack("Prime CRM Opportunity", "Prime CRM Opportunity List");
            Utils.Add_Outcome = "";
        }

        private async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new OpportunityListPopup(context));
        }

        async void FilterMethod(OpportunityListPopup page)
        {
            await Navigation.PushPopupAsync(page, true);
        }


        async void ViewActivityHistory_Clicked(object sender, EventArgs e)
        {
            Label sendorObj = (Label)sender;
            // List rows are anonymous objects built by BindOpportunityList, so there is no named
            // type to cast to, and opportunityId is read by reflection instead.
            var opportunityId = ((object)sendorObj.BindingContext).GetType().GetProperty("opportunityId").GetValue(((object)sendorObj.BindingContext), null);

            await Navigation.PushAsync(new ActivityHistoryWebView(Convert.ToInt32(opportunityId), GlobalVariables.OPPORTUNITY_WEBVIEW_HISTORY, "Opportunity Details"));
        }

        async void Create_Click(object sender, EventArgs args)
        {
            Image btnSender = (Image)sender;
            // The create image is bound directly to opportunityId, so its BindingContext is the id
            // itself.
            await Navigation.PushAsync(new OpportunityOutcome(Convert.ToInt32((((object)btnSender.BindingContext).ToString()))));
        }
        /// <summary>
        /// Loads the opportunity list from the service and filters it on the client. filterType 1
        /// shows only "Open" and "In Process" items and ignores ClosureDate. Any other filterType
        /// applies the closure-date filter and shows every status. On any exception the busy
        /// indicator and progress bar are hidden and a short message is shown.
        /// </summary>
        public async void BindOpportunityList(ManageActivityRequest searchRequest, string byName, string sCustomerType)
        {
            try
            {
                // Stored in fields so the filter lambdas below see them and so later loads keep
                // them.
                SearchbyName = byName;
                CustomerType = sCustomerType;

                indicator.IsRunning = true;
                indicator.IsVisible = true;

                // The bar animates to 0.9 over 900 ms before the request is sent, and it is made
                // visible only after that animation completes.
                await progress.ProgressTo(0.9, 900, Easing.SpringIn);
                progress.IsVisible = true;

                // Only the user, the date range and the stage are sent; Title and
                // expectedClosureDate on the incoming request stay on the client.
                ManageActivityRequest request = new ManageActivityRequest
                {
                    UserID = searchRequest.UserID,
                    StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString()),
                    EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString()),
                    opportunityStages = searchRequest.opportunityStages
                };

                HttpContent httpBody = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_OPPORTUNITY_LIST, httpBody);
                // Blocks on the body read instead of awaiting it.
                var responseContent = response.Content.ReadAsStringAsync().Result;

                var responseResult = new ManageOpportunityListResponse();
                responseResult = JsonConvert.DeserializeObject<ManageOpportunityListResponse>(responseContent);
                // Throws if the response body does not deserialize or has no Status. That
                // exception is caught below.
                if (responseResult.Status.ToUpper() == Strings.success.ToUpper())
                {
                    IList accountDetails = null;
                    if (filterType == 1)
                    {
                        // Each condition passes when its filter is empty. The name search is a
                        // case-insensitive substring match over the title, organisation, contact,
                        // category and opportunity type. A null in any of those fields throws, and
                        // the catch block shows "Unable to load records".
                        accountDetails = responseResult.AccountDetails.Where(x => (CustomerType == "" || x.category == CustomerType) &&
                                                                        (ActivityType == "" || x.opportunitySatge_Status == ActivityType) &&
                                                                   (SearchbyName == "" || x.subjectTitle.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.organisationName.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.Contact.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.category.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.opportunityType.ToUpper().Contains(SearchbyName.ToUpper())) &&
                                                                    (x.opportunitySatge_Status == "In Process" || x.opportunitySatge_Status == "Open"))

                                                                 .Select(g => new
                                                                 {
                                                                     g.opportunityId,
                                                                     g.opportunityIdShow,
                                                                     g.category,
                                                                     g.organisationName,
                                                                     g.Contact,
                                                                     g.orderType,
                                                                     g.OppoCategory,
                                                                     g.quantity,
                                                                     g.expectedValue,
                                                                     g.startDate,
                                                                     expectedClosureDate = Convert.ToDateTime(g.expectedClosureDate).ToString("dd MMM yyyy"),
                                                                     g.opportunityType,
                                                                     g.opportunitySatge_Status,
                                                                     g.subjectTitle,
                                                                     IsOpenVisible = g.opportunitySatge_Status == "In Process" ? "true" : g.opportunitySatge_Status == "Open" ? "true" : "false",
                                                                     IsCloseVisible = g.opportunitySatge_Status == "In Process" ? "false" : g.opportunitySatge_Status == "Open" ? "false" : "true"
                                                                 }).OrderByDescending(x => x.opportunityId).ToList().ToList();

                        // For example, three matching rows give the title Opportunity_Outcome
                        // followed by " (3)"; zero rows drop the count and show the no-record
                        // panel.
                        if (accountDetails.Count > 0)
                        {
                            Title = Strings.Opportunity_Outcome + " (" + accountDetails.Count + ")";
                            lvOpportunityList.ItemsSource = accountDetails;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            Title = Strings.Opportunity_Outcome;
                            lvOpportunityList.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }

                    }
                    else
                    {
                        // The closure date is compared as text after formatting as "dd MMM yyyy",
                        // so ClosureDate must already be in that exact form to match.
                        accountDetails = responseResult.AccountDetails.Where(x => (CustomerType == "" || x.category == CustomerType) &&
                                                                        (ActivityType == "" || x.opportunitySatge_Status == ActivityType) &&
                                                                 (ClosureDate == "" || Convert.ToDateTime(x.expectedClosureDate).ToString("dd MMM yyyy") == ClosureDate) &&

                                                                  (SearchbyName == "" || x.subjectTitle.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.organisationName.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.Contact.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.category.ToUpper().Contains(SearchbyName.ToUpper()) ||
                                                                    SearchbyName == "" || x.opportunityType.ToUpper().Contains(SearchbyName.ToUpper())))

                                                                 .Select(g => new
                                                                 {
                                                                     g.opportunityId,
                                                                     g.opportunityIdShow,
                                                                     g.category,
                                                                     g.organisationName,
                                                                     g.Contact,
                                                                     g.orderType,
                                                                     g.OppoCategory,
                                                                     g.quantity,
                                                                     g.expectedValue,
                                                                     g.startDate,
                                                                     expectedClosureDate = Convert.ToDateTime(g.expectedClosureDate).ToString("dd MMM yyyy"),
                                                                     g.opportunityType,
                                                                     g.opportunitySatge_Status,
                                                                     g.subjectTitle,
                                                                     IsOpenVisible = g.opportunitySatge_Status == "In Process" ? "true" : g.opportunitySatge_Status == "Open" ? "true" : "false",
                                                                     IsCloseVisible = g.opportunitySatge_Status == "In Process" ? "false" : g.opportunitySatge_Status == "Open" ? "false" : "true"
                                                                 }).OrderByDescending(x => x.opportunityId).ToList().ToList();

                        // The count in the title reflects the rows left after client-side
                        // filtering, not the number the service returned.
                        if (accountDetails.Count > 0)
                        {
                            Title = Strings.Opportunity_List + " (" + accountDetails.Count + ")";
                            lvOpportunityList.ItemsSource = accountDetails;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            Title = Strings.Opportunity_List;
                            lvOpportunityList.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }

                    }
                }
                else
                {
                    // A non-success Status clears the list exactly as an empty result would, but
                    // the title is left unchanged.
                    lvOpportunityList.ItemsSource = null;
                    st_norecord.IsVisible = true;
                    XFToast.ShortMessage("No Record found");
                }

                // Hidden here and again in the catch block, because both paths end the load.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;

                // Cleared only after a load that did not throw, so a closure date from the
                // constructor applies to a single successful load.
                ClosureDate = "";
            }
            catch (Exception ex)
            {
                // The exception text is captured but only the generic toast is shown to the user.
                var toto = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;
                XFToast.ShortMessage("Unable to load records");
            }
        }

        /// <summary>
        /// Writes the shared static Utils filter fields, so any other page that reads Utils sees
        /// these defaults after this page is constructed.
        /// </summary>
        void ClearValue()
        {
            Utils.ActivityType = "";
            Utils.CustomerType = "";
            Utils.UserId = 0;
            Utils.SearchFilterValue = "";
            Utils.StartDate = DateTime.Now.AddDays(-30);
            Utils.EndDate = DateTime.Now.AddDays(60);
        }
    }
}
