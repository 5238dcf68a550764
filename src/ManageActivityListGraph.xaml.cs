/*
 * Code-behind for a page that shows a user's activities either as a filtered list or as three
 * chart collections (activity types, sub-activities and outcomes). The constructor chooses the
 * starting mode from the request, and the checkboxes, OnAppearing and the public methods called
 * from the popups switch between modes. Each load posts a JSON ManageActivityRequest (user ID plus
 * a date window) to a list or chart endpoint and deserializes the reply into objResponse or
 * objGraphResponse. BindListData or BindGraph then binds that reply. Search text and filters pass
 * from BindSearchListGraph to BindAllListData through page fields and shared Utils statics, and
 * BindListData clears the fields after each bind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using QuadaRo.Helpers;
using System.Collections.ObjectModel;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;
using Newtonsoft.Json;
using System.Net.Http;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityListGraph : ContentPage
    {

        /// <summary>
        /// Always this page; it is handed to the popups so they have a reference to the page
        /// instance that opened them.
        /// </summary>
        private ManageActivityListGraph context;
        /// <summary>
        /// Search text and the two filters held between BindSearchListGraph and BindAllListData; an
        /// empty string means "no filter" for that criterion.
        /// </summary>
        string SearchbyName = "";
        string CustomerType = "";
        string ActivityType = "";

        ManageActivityRequest searchRequest = new ManageActivityRequest();
        /// <summary>
        /// Reply from the most recent list request; ActivityClick looks up rows in it, so it must
        /// match what the list is showing.
        /// </summary>
        ManageActivityListResponse objResponse = new ManageActivityListResponse();
        /// <summary>
        /// Reply from the most recent chart request; chkGraph_Checked shows whatever this holds
        /// without fetching again.
        /// </summary>
        ManageGraphResponse objGraphResponse = new ManageGraphResponse();

        string AB = "";

        /// <summary>
        /// The request's isTodayNotification flag picks the starting mode: true opens the list with
        /// both toggles shown, false opens the graph with the toggles hidden.
        /// </summary>
        public ManageActivityListGraph(ManageActivityRequest searchRequest)
        {
            InitializeComponent();
            // Every list row is built by CreateActivityCell rather than by a XAML template.
            lvManageActivityType.ItemTemplate = new DataTemplate(CreateActivityCell);
            this.context = this;
            if (searchRequest.isTodayNotification)
            {
                chkList.IsVisible = true;
                chkGraph.IsVisible = true;
                chkList.IsChecked = true;

                lvManageActivityType.IsVisible = true;
                ActivityListView.IsVisible = true;
                Create_Activity.IsVisible = true;

                AType.IsVisible = false;
                ab_graph.IsVisible = false;

                // BindActivityTypeList returns at its first await (the progress animation), so the
                // Utils assignments below run before the response is bound, and BindListData
                // already sees Type 1.
                BindActivityTypeList(searchRequest);

                Utils.Type = 1;
                Utils.ActivityType = "";
                Utils.CustomerType = "";
                Utils.UserId = 0;

                Utils.SearchFilterValue = "";

                // Start and end are both set to the current moment here, unlike ClearValue, which
                // sets a window from 30 days back to 60 days ahead.
                Utils.StartDate = DateTime.Now;
                Utils.EndDate = DateTime.Now;

            }
            else
            {
                // Graph mode: with both toggles hidden, FilterClick opens the filter popup with
                // type 1.
                chkList.IsVisible = false;
                chkGraph.IsVisible = false;
                chkGraph.IsChecked = true;

                ab_graph.IsVisible = true;
                ActivityListView.IsVisible = false;
                Create_Activity.IsVisible = false;

                BindManage(searchRequest);

                // Resets the shared filter statics to their defaults (ClearValue below).
                ClearValue();
            }
            

        }

        /// <summary>
        /// Does not call InitializeComponent, so no named control exists on a page built through
        /// this constructor.
        /// </summary>
        public ManageActivityListGraph()
        {
        }

        /// <summary>
        /// Runs on every display of the page, including a return from AddActivity or
        /// ActivityOutcome.
        /// </summary>
        protected override async void OnAppearing()
        {

            // The static upload state in UploadFiles is reset to empty lists, index 1 and count 0
            // each time this page appears.
            UploadFiles.mediaFileList = new ObservableCollection<FileUploadModel>();
            UploadFiles.fileDataList= new ObservableCollection<FileUploadModel>();
            UploadFiles.index = 1;
            UploadFiles.FileCount = 0;

            // When either add flag is "ADD", the page switches to list mode and reloads the list;
            // clearing both flags below makes this happen once per time a flag is set.
            if (Utils.Add_Activity == "ADD" || Utils.Add_Outcome == "ADD")
            {
                if (Utils.Type == 1)
                {
                    Tab_List.Title = "Activity List";
                }
                else if(Utils.Type == 2)
                {
                    Tab_List.Title = "Activity OutCome";
                }

                lvManageActivityType.IsVisible = true;
                ActivityListView.IsVisible = true;
                Create_Activity.IsVisible = true;

                ab_graph.IsVisible = false;
                AType.IsVisible = false;

                chkList.IsVisible = true;
                chkGraph.IsVisible = true;
                chkList.IsChecked = true;
                chkGraph.IsChecked = false;

                // Default list window: 30 days back to 60 days ahead of now. For example, on the
                // 31st of a month the window runs from the 1st to two months later.
                ManageActivityRequest request = new ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                request.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
                request.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));

                BindRefreshAddList(request);
            }

            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Manage Activity", "Prime CRM Manage Manage Activity");
            Utils.Add_Activity = "";
            Utils.Add_Outcome = "";

        }

        /// <summary>
        /// Opens the history view for the tapped row's activity.
        /// </summary>
        async void ViewActivityHistory_Clicked(object sender, EventArgs e)
        {
            Label b = (Label)sender;
            // Reads "activityID" by reflection, so the label's binding context can be any type
            // with that property; if it has none, GetProperty returns null and the GetValue call
            // throws.
            var aa = b.BindingContext.GetType().GetProperty("activityID").GetValue(b.BindingContext, null);

            await Navigation.PushAsync(new ActivityHistoryWebView(Convert.ToInt32(aa), GlobalVariables.ACTIVITY_WEBVIEW_HISTORY, "Activity Details"));
        }
        async void Graph_Tapped(object sender, EventArgs e)
        {

            await Navigation.PushPopupAsync(new ManageActivityPopup(context));
        }
        async void Create_Tapped(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new AddActivity());
        }
        /// <summary>
        /// Tells the filter popup which mode the page is in.
        /// </summary>
        async void FilterClick(object sender, EventArgs args)
        {
            int type;

            // Both toggles are hidden only in graph mode (from the constructor's else branch or
            // chkGraph_Checked), so type 1 means graph and type 2 means list.
            if (!chkList.IsVisible && !chkGraph.IsVisible)
            {
                type = 1;
            }
            else
            {
                type = 2;
            }

            await Navigation.PushPopupAsync(new ManageActivityListGraphPopup(context, type));
        }

        /// <summary>
        /// Opens the outcome page for the activity behind the tapped image.
        /// </summary>
        async void ActivityClick(object sender, EventArgs args)
        {
            var img = (Image)sender;

            // The image's binding context is converted to a string and matched against activityID
            // in the last list reply; if nothing matches, FirstOrDefault gives null and that null
            // is passed on.
            ManageActivityListResult m = objResponse.AccountDetails.FirstOrDefault(x => x.activityID == Convert.ToString((((Image)sender).BindingContext).ToString()));

            await Navigation.PushAsync(new ActivityOutcome(null, m));
        }

        /// <summary>
        /// Switching to the list always reloads it with the default window and ignores any date
        /// range used earlier.
        /// </summary>
        async void chkList_Checked(object sender, EventArgs e)
        {
            ManageActivityRequest request = new ManageActivityRequest();
            request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            request.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
            request.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));

            ab_graph.IsVisible = false;
            lvManageActivityType.IsVisible = true;
            ActivityListView.IsVisible = true;
            Create_Activity.IsVisible = true;
            AType.IsVisible = false;

            BindActivityTypeList(request);
        }
        /// <summary>
        /// Switching to the graph only changes visibility and hides both toggles, so the only way
        /// back to the list is through the filter popup or OnAppearing.
        /// </summary>
        async void chkGraph_Checked(object sender, EventArgs e)
        {

            lvManageActivityType.IsVisible = false;
            AType.IsVisible = true;
            ActivityListView.IsVisible = false;
            Create_Activity.IsVisible = false;
            chkList.IsVisible = false;
            chkGraph.IsVisible = false;
            ab_graph.IsVisible = true;


        }



        /// <summary>
        /// Loads chart data for the logged-in user over the request's date range and binds it
        /// through BindGraph.
        /// </summary>
        public async void BindManage(ManageActivityRequest searchRequest)
        {

            try
            {

                indicator.IsRunning = true;
                indicator.IsVisible = true;


                // Only the dates come from the caller; UserID is always read from the "UserID"
                // application property. The dates pass through ToString and back, which keeps only
                // what the string form of the date holds.
                var manageActivityRequest = new ManageActivityRequest()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString()),
                    EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString())
                };


                var content = new StringContent(JsonConvert.SerializeObject(manageActivityRequest), System.Text.Encoding.UTF8, "application/json");

                var responseStringCSI = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_CHART_TYPE, content);
                // The body is read as a string and deserialized in full before any binding
                // happens.
                string data = responseStringCSI.Content.ReadAsStringAsync().Result;

                objGraphResponse = JsonConvert.DeserializeObject<ManageGraphResponse>(data);


                BindGraph();

                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                // On any failure the spinner is hidden and a short toast is shown; the graph keeps
                // its previous ItemsSource.
                string aa = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }
        }


        /// <summary>
        /// Puts the page back in list mode, sets the tab title from Utils.Type, and reloads using
        /// the default window.
        /// </summary>
        public void ShowListView()
        {

            try
            {

                if (Utils.Type == 1)
                {
                    Tab_List.Title = "Activity List";
                }
                else if (Utils.Type == 2)
                {
                    Tab_List.Title = "Activity OutCome";
                }

                chkList.IsVisible = true;
                chkGraph.IsVisible = true;
                ab_graph.IsVisible = false;

                ManageActivityRequest request = new ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                request.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
                request.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
                chkList.IsChecked = true;

                lvManageActivityType.IsVisible = true;
                ActivityListView.IsVisible = true;
                Create_Activity.IsVisible = true;
                AType.IsVisible = false;

                BindActivityTypeList(request);
            }
            catch (Exception ex)
            {
                string aa = ex.Message.ToString();
            }

        }

        /// <summary>
        /// Runs a search. It stores the text and filters for BindAllListData, then fetches either
        /// list or chart data, depending on which checkbox is checked.
        /// </summary>
        public async void BindSearchListGraph(ManageActivityRequest searchRequest, string byName,string sCustomerType,string sActivityType)
        {
            try
            {
                SearchbyName = byName;
                CustomerType = sCustomerType;
                ActivityType = sActivityType;

                indicator.IsRunning = true;
                indicator.IsVisible = true;

                progress.IsVisible = true;
                // The request is sent only after the progress bar finishes animating to 0.9 over
                // 900 ms.
                await progress.ProgressTo(0.9, 900, Easing.SpringIn);

                ManageActivityRequest manageActivityRequest = new ManageActivityRequest();
                // An empty name keeps the UserID chosen in the filter; any search text switches
                // the request to the logged-in user.
                if (byName == "")
                {
                    manageActivityRequest.UserID = searchRequest.UserID;
                }
                else
                {
                    manageActivityRequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                manageActivityRequest.StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString());
                manageActivityRequest.EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString());

                var content = new StringContent(JsonConvert.SerializeObject(manageActivityRequest), System.Text.Encoding.UTF8, "application/json");

                // chkList.IsChecked decides the endpoint and the binder: list data goes to
                // objResponse and BindListData, chart data goes to objGraphResponse and BindGraph.
                if (chkList.IsChecked)
                {

                    var responseStringCSI = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_LIST, content);
                    string data = responseStringCSI.Content.ReadAsStringAsync().Result;

                    objResponse = JsonConvert.DeserializeObject<ManageActivityListResponse>(data);

                   BindListData();
                }
                else
                {

                    var responseStringCSI = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_CHART_TYPE, content);
                    string data = responseStringCSI.Content.ReadAsStringAsync().Result;

                    // BindGraph does not clear the search fields, so after a chart search they
                    // stay set until the next BindListData call.
                    objGraphResponse = JsonConvert.DeserializeObject<ManageGraphResponse>(data);

                    BindGraph();
                }
            }
            catch (Exception ex)
            {
                string aa = ex.Message.ToString();
            }

            // Runs after both success and failure, so the spinner and progress bar are always
            // hidden here.
            progress.IsVisible = false;
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Reloads the list after an add. The caller's request is serialized as given, not rebuilt
        /// from the application properties.
        /// </summary>
        public async void BindRefreshAddList(ManageActivityRequest searchRequest)
        {
            try
            {

                indicator.IsRunning = true;
                indicator.IsVisible = true;

                progress.IsVisible = true;
                await progress.ProgressTo(0.9, 900, Easing.SpringIn);


                var content = new StringContent(JsonConvert.SerializeObject(searchRequest), System.Text.Encoding.UTF8, "application/json");

                var responseStringCSI = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_LIST, content);
                string data = responseStringCSI.Content.ReadAsStringAsync().Result;

                objResponse = JsonConvert.DeserializeObject<ManageActivityListResponse>(data);

                // Here the spinner is hidden on success, and in the catch when an exception occurs.
                BindListData();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;
            }
            catch (Exception ex)
            {
                string aa = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }
        }

        /// <summary>
        /// Loads the list for the logged-in user over the request's date range; other fields of the
        /// request are not sent.
        /// </summary>
        public async void BindActivityTypeList(ManageActivityRequest searchRequest)
        {
            try
            {

                indicator.IsRunning = true;
                indicator.IsVisible = true;

                progress.IsVisible = true;
                await progress.ProgressTo(0.9, 900, Easing.SpringIn);


                var manageActivityRequest = new ManageActivityRequest()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString()),
                    EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString())
                };


                var content = new StringContent(JsonConvert.SerializeObject(manageActivityRequest), System.Text.Encoding.UTF8, "application/json");

                var responseStringCSI = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_LIST, content);
                string data = responseStringCSI.Content.ReadAsStringAsync().Result;

                objResponse = JsonConvert.DeserializeObject<ManageActivityListResponse>(data);

                BindListData();

                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;
            }
            catch (Exception ex)
            {
                string aa = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                progress.IsVisible = false;
                XFToast.ShortMessage("Unable to load data");
            }
        }

        /// <summary>
        /// Routes a list reply by Utils.Type: 1 builds the activity list, 2 builds the outcome
        /// list. Any other Type binds nothing on success.
        /// </summary>
        void BindListData()
        {

            // The status is compared to Strings.success without regard to case.
            if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
            {
                if (Utils.Type == 1)
                {
                    BindAllListData();
                }
                else if (Utils.Type == 2)
                {
                    BindOutComeListData();
                }
            }
            else
            {
                // On a non-success status, the reply's rows are cleared and the now-empty
                // collection is bound, so the list shows nothing and the no-record panel appears.
                if (objResponse.AccountDetails.Count > 0)
                {
                    objResponse.AccountDetails.Clear();
                }

                lvManageActivityType.ItemsSource = objResponse.AccountDetails;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No Record found");
            }

            // The search fields are cleared after every list bind, so later reloads (checkbox,
            // OnAppearing) show every row unless BindSearchListGraph sets the fields again.
            SearchbyName = "";
            CustomerType = "";
            ActivityType = "";
        }

        /// <summary>
        /// Binds the three chart collections from the last chart reply.
        /// </summary>
        void BindGraph()
        {
            if (objGraphResponse.Status.ToUpper() == Strings.success.ToUpper())
            {
                Activity_Type.ItemsSource = objGraphResponse.ActivityDetails;
                SubActivity.ItemsSource = objGraphResponse.SubActivityDetails;
                ActivityOutcome.ItemsSource = objGraphResponse.SubOutcomeDetails;
            }
            else
            {
                // The same collections are bound on failure so that stale charts are replaced;
                // only the toast differs from the success branch.
                Activity_Type.ItemsSource = objGraphResponse.ActivityDetails;
                SubActivity.ItemsSource = objGraphResponse.SubActivityDetails;
                ActivityOutcome.ItemsSource = objGraphResponse.SubOutcomeDetails;


                XFToast.ShortMessage("No Record found");
            }
        }

        /// <summary>
        /// Restores the shared filter statics to their defaults. List and graph both get the window
        /// from 30 days back to 60 days ahead.
        /// </summary>
        void ClearValue()
        {
            Utils.ActivityType = "";
            Utils.CustomerType = "";
            Utils.UserId = 0;
            Utils.SearchFilterValue = "";
            Utils.StartDate = DateTime.Now.AddDays(-30);
            Utils.EndDate = DateTime.Now.AddDays(60);

            Utils.GraphStartDate = DateTime.Now.AddDays(-30);
            Utils.GraphEndDate = DateTime.Now.AddDays(60);
        }


        /// <summary>
        /// Projects the last list reply into rows for the list view, applying the search text and
        /// filters when any of them is set.
        /// </summary>
        void BindAllListData()
        {
            List<ActivityListRow<string, string, string, string, string, string, string, string, string, string, string, string, string>> lstJointData;
            // If all three fields are empty, every row is shown in reply order; otherwise the rows
            // are filtered and sorted.
            if (SearchbyName != "" || CustomerType != "" || ActivityType != "")
            {
                // "Open" and "Scheduled" match ActivityStatus exactly. Search text matches,
                // ignoring case, if it occurs in activityType, PRName, ActivityStatus or
                // PRorganisationName. Example: the search "acme" keeps a row whose organisation is
                // "ACME Ltd".
                if (ActivityType == "Open" || ActivityType == "Scheduled")
                {
                    lstJointData = (from x in objResponse.AccountDetails
                                    where (CustomerType == "" || x.category == CustomerType)
                                    && (ActivityType == "" || x.ActivityStatus == ActivityType)
                                    && (SearchbyName == "" || x.activityType.ToUpper().Contains(SearchbyName.ToUpper()) || (SearchbyName == "" || x.PRName.ToUpper().Contains(SearchbyName.ToUpper()))
                                    || (SearchbyName == "" || x.ActivityStatus.ToUpper().Contains(SearchbyName.ToUpper())) || (SearchbyName == "" || x.PRorganisationName.ToUpper().Contains(SearchbyName.ToUpper())))
                                    select new ActivityListRow<string, string, string, string, string, string, string, string, string, string, string, string, string>
                                    (
                                     x.activityID,
                                     x.activityNo,
                                     x.category,
                                     x.PRorganisationName,
                                     x.PRName,
                                     x.activityType,
                                     x.subActivityType,
                                     x.startDate,
                                     x.endDate,
                                     x.ActivityStatus,
                                     x.status,
                                     x.status == "0" ? "true" : "false",
                                     x.status == "0" ? "false" : "true"
                                    )).OrderByDescending(x => x.activityNo).ToList();
                }
                else
                {
                    // Any other non-empty ActivityType keeps the rows whose status is neither
                    // "Open" nor "Scheduled". An empty ActivityType, reached when only the search
                    // text or customer type is set, applies no status filter.
                    lstJointData = (from x in objResponse.AccountDetails
                                    where (CustomerType == "" || x.category == CustomerType)
                                    && (ActivityType == "" || (x.ActivityStatus != "Open" && x.ActivityStatus != "Scheduled"))
                                    && (SearchbyName == "" || x.activityType.ToUpper().Contains(SearchbyName.ToUpper()) || (SearchbyName == "" || x.PRName.ToUpper().Contains(SearchbyName.ToUpper()))
                                    || (SearchbyName == "" || x.ActivityStatus.ToUpper().Contains(SearchbyName.ToUpper())) || (SearchbyName == "" || x.PRorganisationName.ToUpper().Contains(SearchbyName.ToUpper())))
                                    select new ActivityListRow<string, string, string, string, string, string, string, string, string, string, string, string, string>
                                    (
                                     x.activityID,
                                     x.activityNo,
                                     x.category,
                                     x.PRorganisationName,
                                     x.PRName,
                                     x.activityType,
                                     x.subActivityType,
                                     x.startDate,
                                     x.endDate,
                                     x.ActivityStatus,
                                     x.status,
                                     x.status == "0" ? "true" : "false",
                                     x.status == "0" ? "false" : "true"
                                    )).OrderByDescending(x => x.activityNo).ToList();
                }

            }
            else
            {
                // Unfiltered rows are built the same way but keep the order of the reply.
                lstJointData = (from g in objResponse.AccountDetails
                                select new ActivityListRow<string, string, string, string, string, string, string, string, string, string, string, string, string>
                                (
                                g.activityID,
                                 g.activityNo,
                                 g.category,
                                 g.PRorganisationName,
                                 g.PRName,
                                 g.activityType,
                                 g.subActivityType,
                                 g.startDate,
                                 g.endDate,
                                 g.ActivityStatus,
                                 g.status,
                                 g.status == "0" ? "true" : "false",
                                 g.status == "0" ? "false" : "true"
                                 )).ToList();
            }


            // A non-empty result is bound and the tab shows the count, for example 12 rows gives
            // the list label followed by " (12)". An empty result unbinds the list and shows the
            // no-record panel.
            if (lstJointData.Count > 0)
            {
                lvManageActivityType.ItemsSource = lstJointData;
                st_norecord.IsVisible = false;
                Tab_List.Title = Strings.Activity_list + " (" + lstJointData.Count + ")";
            }
            else
            {
                Tab_List.Title = Strings.Activity_list;

                lvManageActivityType.ItemsSource = null;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No Record found");
            }


        }


    }
}
