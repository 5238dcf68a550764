/*
 * Drives a lead dashboard page. On construction it picks one of three user views from values in
 * Application.Current.Properties: a head-office role (UserTypeID "5" with RoleID "22"), any other
 * type-5 employee, or everyone else treated as a partner. It posts the user's ID to the matching
 * count endpoint and shows three totals plus the open-lead list. Three tap handlers then post the
 * same ID to a role-specific list endpoint and replace the list, keeping the reply in placeobject,
 * which ListItemSelected uses to route a tapped lead to an allocation, follow-up or history page.
 * All requests share one HttpClient whose base address and headers are set on first use; the
 * remaining handlers open search or add-lead pages, compose mail, or place a call after a
 * phone-permission check.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.Permissions.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Permissions;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadDashBoard : ContentPage
    {
        /// <summary>
        /// Shared by every request this page makes; each request method configures it only while
        /// BaseAddress is still null, so the Accept and AuthToken headers are added once per page
        /// instance.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the last reply from ViewOpenHO, ViewInProcessHO or ViewClosedHO; ListItemSelected
        /// prefers its Result list when that is non-null.
        /// </summary>
        OpenInprocessClosedObject placeobject = new OpenInprocessClosedObject();
        /// <summary>
        /// Holds the dashboard reply from LeadDashBoardBindHO; its OpenLeadData is the list shown
        /// at start and the lookup source for ListItemSelected when placeobject has no Result.
        /// </summary>
        LeadDataDashBoardObject placeobject1 = new LeadDataDashBoardObject();
        public LeadDashBoard()
        {
            InitializeComponent();
            // The data load runs from the constructor, not OnAppearing, so returning to this page
            // from a pushed page does not refresh the counts or the list.
            LeadDashBoardBindHO();
        }
        protected override async void OnAppearing()
        {
            // Reports a screen view each time the page becomes visible, including on return from
            // pages pushed by the handlers below.
            Plugin.GoogleAnalytics.GoogleAnalytics.Current.Tracker.SendView("Lead DashBoard");
        }
        public async void PartnerDashboard()
        {
        }

        public async void EmployeeDashboard()
        {
        }
        public async void HODashboard()
        {
        }
        /// <summary>
        /// Fills the three count labels and the initial lead list. Because it is async void and
        /// called from the constructor, the page is shown before the reply arrives, and exceptions
        /// surface only as the toast in the catch block.
        /// </summary>
        public async void LeadDashBoardBindHO()
        {

            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var Url = "";
                // The role branch sets both the endpoint and the captions, and the captions must
                // match what the three tap handlers load for the same role: for the head-office
                // role, Open/Allocation/Execution map to BindLeadForOpenHO,
                // BindLeadForAllocationHO and BindLeadForExecutionHO.
                if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() == "22")
                {
                    floatingbutton.IsVisible = true;
                    Url = "LeadManagement/LeadDashboardHOCount";
                    lblopenho.Text = "Open";
                    lblInProcessho.Text = "Allocation";
                    lblClosedho.Text = "Excution";
                }
                else if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() != "22")
                {
                    floatingbutton.IsVisible = false;
                    Url = "LeadManagement/LeadDashboardEmployeeCount";
                    lblopenho.Text = "Allocation";
                    lblInProcessho.Text = "Excution";
                    lblClosedho.Text = "Closed";
                }
                else
                {
                    floatingbutton.IsVisible = true;
                    Url = "LeadManagement/LeadDashboardPartnerCount";
                    lblopenho.Text = "Open";
                    lblInProcessho.Text = "In Process";
                    lblClosedho.Text = "Closed";
                }
                // HttpClient only allows BaseAddress to be set before its first request, and
                // adding the AuthToken header again would append a second value, so configuration
                // happens only once; the token read here is kept for later requests.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadDashBoardHOSend s = new LeadDashBoardHOSend();
                // Type-3 users are sent under the ID stored in SubUserUserID, every other type
                // under UserID; the same choice is repeated in each list handler so the counts and
                // the lists refer to the same user.
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());

                }
                else
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8,
                    "application/json");
                var response = await _Client.PostAsync(Url, httpContent);
                var likecontent = response.Content.ReadAsStringAsync().Result;
                // The shown counts come from the LeadCount object and the list from OpenLeadData
                // of the same reply.
                placeobject1 = JsonConvert.DeserializeObject<LeadDataDashBoardObject>(likecontent);
                // The busy indicator is hidden only inside this success branch.
                if (placeobject1.Status == "success")
                {
                    txtopen.Text = placeobject1.LeadCount.OpenLead.ToString();
                    txtprocess.Text = placeobject1.LeadCount.InProcessLead.ToString();
                    txtclosed.Text = placeobject1.LeadCount.CloseLead.ToString();
                    lvLeadDetails.ItemsSource = placeobject1.OpenLeadData;
                    indicator.IsRunning = false;
                    indicator.IsVisible = false;
                }
            }
            catch (Exception)
            {
                // Covers missing Properties keys, non-numeric IDs, network failures and unparsable
                // replies alike with one generic toast.
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
        }

        /// <summary>
        /// The tapped image's BindingContext supplies the number to dial; the actual call waits on
        /// the permission flow in getUserPermissionAsync.
        /// </summary>
        async void CallClick(object sender, EventArgs args)
        {
            Image call = ((Image)sender);
            await getUserPermissionAsync(call);
        }

        async void MailClick(object sender, EventArgs args)
        {
            Image call = ((Image)sender);
            // The image's BindingContext, turned to a string, is the recipient; the subject is
            // fixed as "Lead Status" and the body is empty.
            DependencyService.Get<IEmailComposer>().SendEmail(call.BindingContext.ToString(), "Lead Status", "");
        }
        /// <summary>
        /// Handler for the first count box; it replaces the list with the first-stage leads for the
        /// current role, matching the first caption set in LeadDashBoardBindHO.
        /// </summary>
        async void ViewOpenHO(object sender, EventArgs args)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                // The initial value equals the head-office branch, so the if/else below always
                // decides the endpoint.
                var Url = "LeadManagement/BindLeadForOpenHO";
                if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() == "22")
                {
                    Url = "LeadManagement/BindLeadForOpenHO";
                }
                else if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() != "22")
                {
                    Url = "LeadManagement/BindLeadForAllocationHO";
                }
                else
                {
                    Url = "LeadManagement/BindLeadForOpenPartner";
                }
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadDashBoardHOSend s = new LeadDashBoardHOSend();
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());

                }
                else
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8,
                    "application/json");
                var response = await _Client.PostAsync(Url, httpContent);
                var likecontent = response.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<OpenInprocessClosedObject>(likecontent);
                // On a non-success reply the list is still bound to whatever Result came back
                // after the toast, so the previous list is replaced rather than kept.
                if (placeobject.Status == "success")
                {
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    XFToast.ShortMessage("No Record found");
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
            }
            catch (Exception)
            {
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
            // Placed after the try/catch so the indicator stops whether the request succeeded,
            // returned no records or threw.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Routes a tapped lead by its workflow stage. The button's CommandParameter carries the
        /// lead ID, which is looked up in placeobject.Result when a list handler has filled it,
        /// otherwise in the dashboard's OpenLeadData.
        /// </summary>
        public async void ListItemSelected(object sender, EventArgs e)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            Button picker = (Button)sender;
            if (placeobject.Result != null)
            {
                var result = placeobject.Result.Where(x => x.Lead_ID == Convert.ToInt32(picker.CommandParameter)).Select(x => x).FirstOrDefault();
                // && binds tighter than ||, so this reads (stage 2 with Status 0) or stage 1 with
                // any status. For example, stage 1 with Status 5 opens the allocation/execution
                // page, stage 3 with Status 0 opens follow-up, and stage 2 with Status 1 falls
                // through to history.
                if (result.LWFProcess_ID == 2 && result.Status == 0 || result.LWFProcess_ID == 1)
                {
                    // State and product IDs are passed along with the lead ID, while the follow-up
                    // and history pages receive only the lead ID.
                    await Navigation.PushAsync(new LeadManagemntLeadAssignForAllocationExecution(result.Lead_ID, result.StateID, result.Product_ID));
                }
                else if (result.LWFProcess_ID == 3 && result.Status == 0)
                {
                    await Navigation.PushAsync(new LeadFolloup(result.Lead_ID));
                }
                else
                {
                    await Navigation.PushAsync(new LeadHistory(result.Lead_ID));
                }
            }
            else
            {
                // Same routing rules as above, applied to the leads loaded by LeadDashBoardBindHO
                // before any list button was tapped.
                var result = placeobject1.OpenLeadData.Where(x => x.Lead_ID == Convert.ToInt32(picker.CommandParameter)).Select(x => x).FirstOrDefault();
                if (result.LWFProcess_ID == 2 && result.Status == 0 || result.LWFProcess_ID == 1)
                {
                    await Navigation.PushAsync(new LeadManagemntLeadAssignForAllocationExecution(result.Lead_ID, result.StateID, result.Product_ID));
                }
                else if (result.LWFProcess_ID == 3 && result.Status == 0)
                {
                    await Navigation.PushAsync(new LeadFolloup(result.Lead_ID));
                }
                else
                {
                    await Navigation.PushAsync(new LeadHistory(result.Lead_ID));
                }
            }
            // Runs after the pushed page's PushAsync completes, so the indicator is cleared once
            // navigation has happened, not when that page is closed.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Handler for the second count box: allocation leads for the head-office role, execution
        /// leads for other employees, in-process leads for partners.
        /// </summary>
        async void ViewInProcessHO(object sender, EventArgs args)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                var Url = "LeadManagement/BindLeadForAllocationHO";
                if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() == "22")
                {
                    Url = "LeadManagement/BindLeadForAllocationHO";
                }
                else if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() != "22")
                {
                    Url = "LeadManagement/BindLeadForExecutionHO";
                }
                else
                {
                    Url = "LeadManagement/BindLeadForInProcessPartner";
                }
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadDashBoardHOSend s = new LeadDashBoardHOSend();
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());

                }
                else
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8,
                    "application/json");
                var response = await _Client.PostAsync(Url, httpContent);
                var likecontent = response.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<OpenInprocessClosedObject>(likecontent);
                if (placeobject.Status == "success")
                {
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    lvLeadDetails.ItemsSource = placeobject.Result;
                    XFToast.ShortMessage("No Record found");
                }
            }
            catch (Exception)
            {
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;

        }

        /// <summary>
        /// Handler for the third count box: execution leads for the head-office role, closed leads
        /// for other employees and for partners.
        /// </summary>
        async void ViewClosedHO(object sender, EventArgs args)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                var Url = "LeadManagement/BindLeadForExecutionHO";
                if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() == "22")
                {
                    Url = "LeadManagement/BindLeadForExecutionHO";
                }
                else if (Application.Current.Properties["UserTypeID"].ToString() == "5" && Application.Current.Properties["RoleID"].ToString() != "22")
                {
                    Url = "LeadManagement/BindLeadForClosedEmployee";
                }
                else
                {
                    Url = "LeadManagement/BindLeadForClosedPartner";
                }
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                LeadDashBoardHOSend s = new LeadDashBoardHOSend();
                if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["SubUserUserID"].ToString());

                }
                else
                {
                    s.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                }
                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8,
                    "application/json");
                var response = await _Client.PostAsync(Url, httpContent);
                var likecontent = response.Content.ReadAsStringAsync().Result;
                placeobject = JsonConvert.DeserializeObject<OpenInprocessClosedObject>(likecontent);
                if (placeobject.Status == "success")
                {
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    XFToast.ShortMessage("No Record found");
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
            }
            catch (Exception)
            {
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        async void FilterClick(object sender, EventArgs args)
        {
            // Types 2 and 3 get the partner search page, all others the employee one, so a type-5
            // user sees the employee search whatever RoleID they hold.
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 2 || Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                await Navigation.PushAsync(new LeadAdvSchPartner());
            }
            else
            {
                await Navigation.PushAsync(new LeadAdvSchEmployee());
            }

        }
        async void AddLeadClick(object sender, EventArgs args)
        {
            // Type-3 users, who act under SubUserUserID, cannot add leads and get a toast instead
            // of the add page.
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 3)
            {
                XFToast.ShortMessage("Permission not Allowed.");
            }
            else
            {
                await Navigation.PushAsync(new AddLead());
            }
        }
        async void LeadAdanceSearch(object sender, EventArgs args)
        {
            // Always opens the partner search page, unlike FilterClick, which picks it by user
            // type.
            await Navigation.PushAsync(new LeadAdvSchPartner());
        }

        /// <summary>
        /// Requests phone permission if needed, then dials the number held in the image's
        /// BindingContext through the platform IPhoneCall service.
        /// </summary>
        private async Task getUserPermissionAsync(Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    // The rationale alert is shown before the system prompt only when the platform
                    // reports that an explanation should be given.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                    // If the request result has no entry for Phone, status keeps the value from
                    // the first check.
                    if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Phone))
                        status = results[Plugin.Permissions.Abstractions.Permission.Phone];
                }
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the permission plugin or the call service are caught here and
                // only their message is read, so the user sees nothing.
                var w = e.Message.ToString();
            }
        }
    }
}
