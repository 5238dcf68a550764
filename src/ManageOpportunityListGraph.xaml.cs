/*
 * Shows a user's opportunity data as charts by default, with a list view that can be switched in.
 * The constructor sets up graph mode and starts BindManage, which posts a request to the chart
 * endpoint and hands the result to BindGraph. BindOpportunityList and BindSearchListGraph post to
 * the list or chart endpoint and hand the result to BindList or BindGraph. Each load stores its
 * parsed response in the objResponse or objListResponse field before the matching Bind method
 * reads it. ClearValue resets the shared Utils filter values to empty strings, zero and a window
 * from 30 days back to 60 days ahead.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageOpportunityListGraph : ContentPage
    {
        /// <summary>
        /// Holds this page so Handle_Tapped can pass it to the popup it opens.
        /// </summary>
        ManageOpportunityListGraph context;
        /// <summary>
        /// Latest list response, filled by the list loaders and read only by BindList.
        /// </summary>
        ManageOpportunityListResponse objListResponse = new ManageOpportunityListResponse();
        /// <summary>
        /// Latest chart response, filled by the chart loaders and read only by BindGraph.
        /// </summary>
        ManageOpportunityGraphResponse objResponse = new ManageOpportunityGraphResponse();
        ManageActivityRequest searchRequest = new ManageActivityRequest();
        public ManageOpportunityListGraph(ManageActivityRequest searchRequest)
        {
            InitializeComponent();
            context = this;
            // Graph mode is the starting state, with both mode checkboxes and the list container
            // hidden.
            chkGraph.IsChecked = true;
            chkList.IsVisible = false;
            chkGraph.IsVisible = false;
            OpportunityListView.IsVisible = false;
            // BindManage is async void and is not awaited, so ClearValue runs once the request
            // reaches its first pending await, usually before the chart data arrives.
            BindManage(searchRequest);

            ClearValue();
        }

        protected async override void OnAppearing()
        {
            // Logs a screen view each time the page appears, not only on first load.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Opportunity", "Prime CRM Manage Opportunity");
        }

        private async void Handle_Tapped(object sender, EventArgs e)
        {
            // The popup receives this page instance rather than a copy of its data.
            await Navigation.PushPopupAsync(new ManageOpportunityPopup(context));
        }

        private async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new ManageOpportunityFilterPopup(this));
        }

        async void FilterMethod(ManageOpportunityFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }
        private async void Create_Click(object sender, EventArgs args)
        {
            var handler = (Image)sender;
            // The tapped image's BindingContext is taken to be the activity id.
            XFToast.ShortMessage("A Id=" + handler.BindingContext.ToString());
            // The id must parse as an int; Convert.ToInt32 throws otherwise, and this handler has
            // no catch.
            await Navigation.PushAsync(new OpportunityOutcome(Convert.ToInt32(handler.BindingContext.ToString())));
        }
        async void chkList_Checked(object sender, EventArgs e)
        {
            ManageActivityRequest obj = new ManageActivityRequest();
            obj.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            // Uses the same window as ClearValue, from 30 days ago to 60 days ahead;
            // Convert.ToDateTime on a DateTime returns it unchanged.
            obj.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            obj.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            obj.opportunityStages = 1;
            lvOpportunityList.IsVisible = true;
            OpportunityListView.IsVisible = true;
            // List mode hides the graph-only controls Create_Activity and AType.
            Create_Activity.IsVisible = false;
            AType.IsVisible = false;
            // Not awaited; the list appears when the request completes.
            BindOpportunityList(obj);
        }


        async void chkGraph_Checked(object sender, EventArgs e)
        {
            ManageActivityRequest obj = new ManageActivityRequest();
            obj.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            obj.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            obj.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
            obj.opportunityStages = 1;
            lvOpportunityList.IsVisible = false;
            AType.IsVisible = true;
            OpportunityListView.IsVisible = false;
            Create_Activity.IsVisible = true;
            // Returning to graph mode hides both mode checkboxes again, as the constructor does.
            chkGraph.IsVisible = false;
            chkList.IsVisible = false;
        }
        /// <summary>
        /// Unlike BindManage, this keeps the caller's opportunityStages and picks the list or chart
        /// endpoint from chkList.IsChecked.
        /// </summary>
        public async void BindSearchListGraph(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                ManageActivityRequest objActReq = new ManageActivityRequest();
                objActReq.UserID = searchRequest.UserID;
                // Copies the dates through a string round trip instead of assigning them directly.
                objActReq.StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString());
                objActReq.EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString());
                objActReq.opportunityStages = searchRequest.opportunityStages;


                var content = new StringContent(JsonConvert.SerializeObject(objActReq), Encoding.UTF8, "application/json");
                if (chkList.IsChecked)
                {
                    HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_OPPORTUNITY_LIST, content);
                    // The body is read and deserialized whatever the HTTP status; a body that does
                    // not parse throws into the catch below.
                    var res = response.Content.ReadAsStringAsync().Result;
                    objListResponse = JsonConvert.DeserializeObject<ManageOpportunityListResponse>(res);
                    BindList();
                }
                else
                {

                    HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_OPPORTUNITY_CHART_TYPE, content);
                    var res = response.Content.ReadAsStringAsync().Result;
                    objResponse = JsonConvert.DeserializeObject<ManageOpportunityGraphResponse>(res);
                    BindGraph();
                }
                // The indicator is reset on success and in the catch below.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {

                // Every failure, whether network, parsing or binding, ends with the spinner hidden
                // and a generic toast.
                string a = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }

        }

        /// <summary>
        /// Initial chart load: always uses the chart endpoint and forces opportunityStages to 1,
        /// whatever the caller passed.
        /// </summary>
        public async void BindManage(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                ManageActivityRequest objActReq = new ManageActivityRequest();
                objActReq.UserID = searchRequest.UserID;
                objActReq.StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString());
                objActReq.EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString());
                objActReq.opportunityStages = 1;

                var content = new StringContent(JsonConvert.SerializeObject(objActReq), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_OPPORTUNITY_CHART_TYPE, content);
                var res = response.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<ManageOpportunityGraphResponse>(res);
                BindGraph();

                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {

                string a = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }

        }

        /// <summary>
        /// Always loads the list endpoint, keeping the caller's opportunityStages.
        /// </summary>
        public async void BindOpportunityList(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                ManageActivityRequest objActReq = new ManageActivityRequest();
                objActReq.UserID = searchRequest.UserID;
                objActReq.StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString());
                objActReq.EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString());
                objActReq.opportunityStages = searchRequest.opportunityStages;


                var content = new StringContent(JsonConvert.SerializeObject(objActReq), Encoding.UTF8, "application/json");

                HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_OPPORTUNITY_LIST, content);
                var res = response.Content.ReadAsStringAsync().Result;
                objListResponse = JsonConvert.DeserializeObject<ManageOpportunityListResponse>(res);
                BindList();

                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {

                string a = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }

        }
        private void BindGraph()
        {

            // Status is compared case-insensitively; a null Status throws, and every caller's try
            // turns that into the failure toast.
            if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
            {
                // Counts are divided by 100000 and rounded with banker's rounding, so 250000
                // becomes 2.5 and then 2, while 350000 becomes 3.5 and then 4.
                var data = objResponse.OpportunityStageStatusDetails.Select(a => new { Count = Math.Round(Convert.ToDecimal(a.Count) / 100000), a.Label }).ToList();
                var data1 = objResponse.OpportunityCategoryDetails.Select(a => new { Count = Math.Round(Convert.ToDecimal(a.Count) / 100000), a.Label }).ToList();
                // Only Funnel is scaled; Days and Quantity pass through unchanged.
                var data2 = objResponse.OpportunityProjectionDetails.Select(a => new { Funnel = Math.Round(Convert.ToDecimal(a.Funnel) / 100000), a.Days, a.Quantity }).ToList();
                Opt_Stages.ItemsSource = data;
                Opt_Category.ItemsSource = data1;
                Opt_projection_series.ItemsSource = data2;
                // The same projection data feeds both projection series.
                Opt_projection_series1.ItemsSource = data2;


                // The closer chart is shown only when there is at least one status entry;
                // otherwise the no-record view replaces it.
                if (objResponse.OpportunityStatusDetails.Count > 0)
                {
                    opt_closer_view.IsVisible = true;
                    st_norecord_view.IsVisible = false;
                    Opt_closer.ItemsSource = objResponse.OpportunityStatusDetails;
                }
                else
                {
                    st_norecord_view.IsVisible = true;
                    opt_closer_view.IsVisible = false;
                }

            }
            else
            {
                // On a non-success status the chart sources keep their previous data; only a toast
                // is shown.
                XFToast.ShortMessage("No Record found");
            }
        }

        private void BindList()
        {
            if (objListResponse.Status.ToUpper() == Strings.success.ToUpper())
            {
                // IsOpen and IsClosed are strings, not booleans: a status of exactly "In Process"
                // or "Open" gives IsOpen "true" and IsClosed "false", and any other value,
                // including different casing, gives the reverse.
                var data = objListResponse.AccountDetails.Select(g => new { g.activityId, g.opportunityId, g.opportunityIdShow, g.category, g.organisationName, g.Contact, g.orderType, g.OppoCategory,
                    g.quantity, g.expectedValue, g.startDate, g.expectedClosureDate, g.opportunityType, g.opportunitySatge_Status, IsOpen = g.opportunitySatge_Status == "In Process" ? "true" : g.opportunitySatge_Status == "Open" ? "true" : "false",
                   IsClosed = g.opportunitySatge_Status == "In Process" ? "false" : g.opportunitySatge_Status == "Open" ? "false" : "true" }).ToList();
                lvOpportunityList.ItemsSource = data;
                st_norecord.IsVisible = false;

            }
            else
            {
                // Clearing and rebinding the response's own collection removes any earlier rows
                // from the list view.
                objListResponse.AccountDetails.Clear();
                lvOpportunityList.ItemsSource = objListResponse.AccountDetails;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No Record found");
            }
        }
        /// <summary>
        /// Resets static Utils values that other pages share, so any filter they hold is lost
        /// whenever this page is constructed.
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
