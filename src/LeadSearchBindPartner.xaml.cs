/*
 * Runs a partner lead search and shows the results. The constructor posts the caller's filter as
 * JSON to the partner advance-search endpoint, using the stored auth token. The response is kept
 * in placeobject and bound to the list, so later row taps can look up a lead by its ID. Image taps
 * dial or email the value bound to the tapped image, and dialing first passes through a
 * phone-permission check.
 */
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.DeviceInfo;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadSearchBindPartner : ContentPage
    {
        /// <summary>
        /// One client per page instance; LeadSerchData sets its base address and default headers
        /// before posting.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Replaced by the deserialized response; ListItemSelected searches its Result list.
        /// </summary>
        private LeadSearchObject placeobject = new LeadSearchObject();

        public LeadSearchBindPartner(LeadSearchDataSendPartner lsds)
        {
            InitializeComponent();
            // LeadSerchData is async void, so the constructor returns before the response arrives
            // and the list fills in later.
            LeadSerchData(lsds);
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Lead", "Lead Filtered bind for partner");
        }

        private async void ContinueClicked(object sender, EventArgs e)
        {
            Application.Current.MainPage = new NavigationPage(new Users());
        }
        private async void FilterClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new LeadAdvSchPartner());
        }
        public async void ListItemSelected(object sender, EventArgs e)
        {
            Button picker = (Button)sender;
            // The button's CommandParameter carries the lead ID, converted to int and matched
            // against Lead_ID in the stored results.
            var item = (placeobject.Result.Where(x => x.Lead_ID == (Convert.ToInt32(picker.CommandParameter)))).FirstOrDefault();

            // Process 2 or 3 with Status 0 opens follow-up; for example process 3, status 0 goes
            // to LeadFolloup, while process 2, status 1 falls through to LeadHistory.
            if (item.LWFProcess_ID == 2 && item.Status == 0)
            {
                await Navigation.PushAsync(new LeadFolloup(item.Lead_ID));
            }
            else if (item.LWFProcess_ID == 3 && item.Status == 0)
            {
                await Navigation.PushAsync(new LeadFolloup(item.Lead_ID));
            }
            else
            {
                await Navigation.PushAsync(new LeadHistory(item.Lead_ID));
            }
        }

        private async void CallClick(object sender, EventArgs args)
        {
            Image picker = (Image)sender;
            await getUserPermissionAsync(picker);
        }
        private async void MailClick(object sender, EventArgs args)
        {
            Image picker = (Image)sender;
            // The image's BindingContext text is the recipient, with subject "Lead Status" and an
            // empty body.
            DependencyService.Get<IEmailComposer>().SendEmail(picker.BindingContext.ToString(), "Lead Status", "");
        }

        public async void LeadSerchData(LeadSearchDataSendPartner lsds)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                var url = "LeadManagement/LeadAdvanceSearchForPartner";

                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                // The caller's filter is copied field by field.
                var data = new LeadSearchDataSendPartner
                {
                    UserID = lsds.UserID,
                    productid = lsds.productid,
                    stateid = lsds.stateid,
                    UserType = lsds.UserType,
                    VerticalID = lsds.VerticalID,
                    Status = lsds.Status,
                    Leadtext = lsds.Leadtext,
                    FinalStatus = lsds.FinalStatus,
                    FromDate = lsds.FromDate,
                    ToDate = lsds.ToDate
                };
                // The copied filter is serialized to a UTF-8 JSON body.
                HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json");

                var leadResponse = await _Client.PostAsync(url, content);
                // The body is read as a string whatever the HTTP status code, so errors are judged
                // only by the JSON Status field below.
                var userresult = leadResponse.Content.ReadAsStringAsync().Result;

                placeobject = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadSearchObject>(userresult);
                // Only the exact string "success" binds results; any other status shows the
                // no-record panel and the server's message.
                if (placeobject.Status == "success")
                {
                    stacknorecord.IsVisible = false;
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    stacknorecord.IsVisible = true;
                    XFToast.ShortMessage(placeobject.Message);
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                stacknorecord.IsVisible = true;
                XFToast.ShortMessage(ex.Message);
            }
        }

        private async System.Threading.Tasks.Task getUserPermissionAsync(Image picker)
        {
            try
            {
                // If permission is not yet granted, an explanation may be shown and a request is
                // made; only a granted status leads to the call.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Phone });
                    // The request result replaces the status only when the returned dictionary has
                    // a Phone entry.
                    if (results.ContainsKey(Permission.Phone))
                    {                       
                        status = results[Permission.Phone];
                    }
                }

                if (status == PermissionStatus.Granted)
                {
                    // The image's BindingContext text is dialed as the phone number.
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());                 
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the permission flow or the call are caught here and not shown to
                // the user.
                ex.Message.ToString();
            }
        }
    }
}
