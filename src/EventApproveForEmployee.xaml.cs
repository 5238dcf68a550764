/*
 * Shows one event's details to a reviewer and posts the reviewer's decision on it. The constructor
 * stores the activity ID and starts a load that posts it to the server and fills labels and a list
 * from the reply. The two button handlers call the save routine with status 1 or 3. That routine
 * posts the ID, the signed-in user's stored role, user type and user IDs, fixed assignee values
 * and the remark, and on success opens the employee event list for the past 365 days. Both
 * requests share one HttpClient, and each shows a spinner that is hidden again on success, failure
 * or exception.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.GoogleAnalytics;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json;


namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventApproveForEmployee : ContentPage
    {
        /// <summary>
        /// Shared by both requests. EventSearchData sets its base address and headers, and
        /// EventApproveDisApprove sets them only while the address is still null, so the headers
        /// are added once.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Keeps the constructor's activity ID so the save request can send it as Activity_ID.
        /// </summary>
        int ID;
        public EventApproveForEmployee(int ActivityID)
        {
            InitializeComponent();
            ID = ActivityID;
            // Not awaited, so the constructor returns before data arrives; any exception from the
            // load is caught inside EventSearchData and shown as a toast.
            EventSearchData(ActivityID);
        }

        /// <summary>
        /// Only records the page view with the analytics tracker.
        /// </summary>
        protected async override void OnAppearing()
        {
            GoogleAnalytics.Current.Tracker.SendView("Event Approval Page");
        }

        public async void EventSearchData(int EventID)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var url = "Event/EmployeeDetailsBYID";

                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);

                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                object PostdataObject = new GetEventDetailsByID()
                {
                    EventID = EventID
                };

                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(PostdataObject), Encoding.UTF8, "application/json");
                HttpResponseMessage responseEventSearch = await _Client.PostAsync(url, contentPost);
                // The body is read whatever the HTTP status code. A body that is not this JSON
                // shape ends in the catch block or leaves Status unequal to "success".
                var contents = responseEventSearch.Content.ReadAsStringAsync().Result;

                EventDetailsObject EventDetailsObject = new EventDetailsObject();
                EventDetailsObject = JsonConvert.DeserializeObject<EventDetailsObject>(contents);

                // The view is filled only when Status is exactly "success"; any other value shows
                // the server's Message instead.
                if(EventDetailsObject.Status == "success")
                {
                    lblActivity.Text = EventDetailsObject.PREVIEWREQUEST.Activity_Process;
                    lblActivityno.Text = EventDetailsObject.PREVIEWREQUEST.ActivityNo;
                    lblOrgName.Text = EventDetailsObject.PREVIEWREQUEST.POrganisationName;
                    // The list shows the material request entries from the same reply.
                    lveventdetails.ItemsSource = EventDetailsObject.PREVIEWMaterialReques;
                }
                else
                {
                    XFToast.ShortMessage(EventDetailsObject.Message);
                }
               
                indicator.IsRunning = false;
                indicator.IsVisible = false;

            }
            catch (Exception ex)
            {
                var Error = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(Error);
            }
        }


        public async void EventApproveDisApprove(int Status)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var url = "Event/SaveEventDetailsByBM";

                // The load normally sets the address before the user can press a button, so this
                // block runs only if the save request is the first to use the client.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);

                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }

                // Each Properties key must exist and hold an integer string; a missing key or
                // non-numeric value throws, and the catch block hides the spinner and toasts the
                // message.
                object PostdataObject = new EventRequestStatus()
                {
                    Activity_ID = ID,
                    AssignbyRoleID = Convert.ToInt32(Application.Current.Properties["RoleID"].ToString()),
                    AssignByUserType = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()),
                    AssignBy = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    AssignTo = 448,
                    AssignToRoleId = 22,
                    Status = Status,
                    Remark = txtRemark.Text
                };

                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(PostdataObject), Encoding.UTF8, "application/json");
                HttpResponseMessage responseEventSearch = await _Client.PostAsync(url, contentPost);
                var contents = responseEventSearch.Content.ReadAsStringAsync().Result;

                EventDetailsObject EventDetailsObject = new EventDetailsObject();
                EventDetailsObject = JsonConvert.DeserializeObject<EventDetailsObject>(contents);

                if (EventDetailsObject.Status == "success")
                {
                    XFToast.ShortMessage(EventDetailsObject.Message);
                    EventPostData EventPostData = new EventPostData();
                    // The list page opens with a filter covering the 365 days up to now for the
                    // current user, with an empty activity number and status 0.
                    EventPostData.FromDate = DateTime.Now.AddDays(-365);
                    EventPostData.ToDate = DateTime.Now;
                    EventPostData.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    EventPostData.ActivityNo = "";
                    EventPostData.Status = 0;
                    // If MainPage is not a NavigationPage, the cast yields null and PushAsync
                    // throws, which lands in the catch block.
                    var NavigatePageEventView = Application.Current.MainPage as NavigationPage;
                    await NavigatePageEventView.PushAsync(new EventViewForEmployee(EventPostData));
                }
                else
                {
                    XFToast.ShortMessage(EventDetailsObject.Message);
                }

                indicator.IsRunning = false;
                indicator.IsVisible = false;

            }
            catch (Exception ex)
            {
                var Error = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(Error);
            }
        }

        public void RecommandedClick(object sender, EventArgs e)
        {
            // Sends status 1 with the remark typed by the user.
            EventApproveDisApprove(1);
        }


        public void RejectClick(object sender, EventArgs e)
        {
            // Sends status 3; otherwise identical to the recommend path.
            EventApproveDisApprove(3);
        }




    }
}
