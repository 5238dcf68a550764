/*
 * Partial code-behind for the UsersDetail dashboard page, holding its tap handlers, module
 * visibility and background calls to the server. Tap handlers push other pages onto the navigation
 * stack, sometimes with a prepared filter object, while ModuleVisibilty shows sections from
 * permission flags kept in Application.Current.Properties. BindCRM, PushRegistration and
 * AppVersionUpdate post or get JSON through GlobalVariables.Client() and parse the reply with
 * Newtonsoft. They compare Status to Strings.success ignoring case, and each catches any exception
 * and keeps only its message in a local, so nothing is shown to the user.
 */
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Plugin.FirebasePushNotification;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Syncfusion.SfChart.XForms;
using System.Text;
using QuadaRo.Helpers;
using Rg.Plugins.Popup.Extensions;
using Plugin.DeviceInfo;


namespace QuadaRo
{
    public partial class UsersDetail : ContentPage
    {
        #region Tap
        /// <summary>
        /// Despite the handler's name, this opens the Login page.
        /// </summary>
        async void ViewAllBusinessTrendTapper(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new Login());
        }

        async void ViewPrimeDashboardTapper(object sender, EventArgs args)

        {
            await Navigation.PushAsync(new PrimeCRM());
        }

        async void ViewAllCommunicationTapper(object sender, EventArgs args)

        {
            // The communication list opens filtered to the last 30 days up to now, with an empty
            // subject, so no subject filter text is passed.
            AdminCommunicationSendParamerter placedata = new AdminCommunicationSendParamerter();
            placedata.FromDate = DateTime.Now.AddDays(-30); placedata.ToDate = DateTime.Now; placedata.Subject = "";
            await Navigation.PushAsync(new CommunicationAdmin(placedata));
        }
        async void ViewAllConversionTapper(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new ChannelSpeak());
        }

        /// <summary>
        /// The call is placed only after the phone permission flow in getUserPermissionAsync
        /// succeeds.
        /// </summary>
        async void CallClick(object sender, EventArgs args)
        {
            await getUserPermissionAsync();
        }

        async void MailClick(object sender, EventArgs args)
        {
            // Opens the platform email composer addressed to the displayed email, with subject
            // "Lead Status" and an empty body; nothing is awaited here.
            DependencyService.Get<IEmailComposer>().SendEmail(lblEmailID.Text, "Lead Status", "");
        }

        async void ViewAllMarcom(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SearchMarcom());
        }

        async void NotificationClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new NotificationShow());
        }
        async void OnSearchButtonPressed(object sender, EventArgs args)
        {
            // The typed search text is the only filter passed on; IDs are zero and month and year
            // are empty.
            MarcomSearchSend placedata = new MarcomSearchSend();
            placedata.capdesc = txtsearchproduct.Text; placedata.CreativeID = 0; placedata.ProductId = 0; placedata.CreativeID = 0;
            placedata.Month = "";
            placedata.Year = "";

            await Navigation.PushAsync(new SearchMarcomList(placedata));
        }
        async void ViewCommunicaton(object sender, EventArgs args)
        {
            // The tapped label's BindingContext holds the communication ID, which is converted to
            // int to find the matching entry.
            var value = (Label)sender;
            var Data = value.BindingContext;
            // User type 5 takes its list from placeobject; every other type uses placeobject1.
            if (Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString()) == 5)
            {
                var selected = placeobject.CommunicationDetails.Where(x => x.communication_ID == Convert.ToInt32(Data)).Select(x => x).FirstOrDefault();
                await Navigation.PushAsync(new CommunicationTextView(selected.DownloadType, selected.PageFile, selected.EmailSubject, selected.EmailText));
            }
            else
            {
                var selected = placeobject1.CommunicationDetails.Where(x => x.communication_ID == Convert.ToInt32(Data)).Select(x => x).FirstOrDefault();
                await Navigation.PushAsync(new CommunicationTextView(selected.DownloadType, selected.PageFile, selected.EmailSubject, selected.EmailText));
            }
        }
        /// <summary>
        /// All five sections are hidden first, then each of four is shown when its flag is anything
        /// but "0"; StackEmployeeLead is never shown again here.
        /// </summary>
        public void ModuleVisibilty()
        {
            stklSearchMarcom.IsVisible = false;
            StackCommunication.IsVisible = false;
            StackBusinessTrend.IsVisible = false;
            StackPartnerLead.IsVisible = false;
            StackEmployeeLead.IsVisible = false;
            // ToString() throws if the stored value is null, whereas Convert.ToString below turns
            // null into "", which is not "0" and so shows the section.
            if (Application.Current.Properties["subCommunication"].ToString() != "0")
            {
                StackCommunication.IsVisible = true;
            }
            if (Application.Current.Properties["subMarcom"].ToString() != "0")
            {
                stklSearchMarcom.IsVisible = true;
            }
            if (Convert.ToString(Application.Current.Properties["subBusinessTrend"]) != "0")
            {
                StackBusinessTrend.IsVisible = true;
            }
            if (Convert.ToString(Application.Current.Properties["subLead"]) != "0")
            {
                StackPartnerLead.IsVisible = true;
            }
        }
        #endregion

        #region getuserpermissionmethod
        private async System.Threading.Tasks.Task getUserPermissionAsync()
        {
            try
            {
                // Asks only when the phone permission is not already granted.
                PermissionStatus status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    // On platforms that report a rationale is needed, an explanation alert is
                    // shown before the system request.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Phone });
                    // If the request result lacks the phone entry, the earlier status is kept.
                    if (results.ContainsKey(Permission.Phone)) status = results[Permission.Phone];
                }
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(LabelPhone.Text);
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
            }
        }
        #endregion
        #region BindCrm
        public async void BindCRM()
        {
            try
            {
                // Label shows a window from 30 days back to 60 days ahead, formatted like "05 Mar
                // 2024".
                lbl_date.Text = Convert.ToDateTime(DateTime.Now.AddDays(-30)).ToString("dd MMM yyyy") + " to " + Convert.ToDateTime(DateTime.Now.AddDays(60)).ToString("dd MMM yyyy");
                HttpContent myContent = new StringContent(JsonConvert.SerializeObject(new ManageActivityRequest() { UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()) }), Encoding.UTF8, "application/json");
                var myresponse = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PRIME_VALUE, myContent);
                // The body is read by blocking on .Result after the response has been awaited.
                var response = myresponse.Content.ReadAsStringAsync().Result;
                PRIMEResponse placedata = new PRIMEResponse();
                placedata = JsonConvert.DeserializeObject<PRIMEResponse>(response);
                if (placedata.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // Only the first DashboardCount entry is shown, each value padded with one
                    // space on both sides.
                    lbl_activity_total.Text = " " + placedata.DashboardCount[0].TotalActivity + " ";
                    lbl_activity_open.Text = " " + placedata.DashboardCount[0].TotalOpenActivity + " ";
                    lbl_opt_total.Text = " " + placedata.DashboardCount[0].TotalOpportunity + " ";
                    lbl_opt_win.Text = " " + placedata.DashboardCount[0].WinOpportunity + " ";
                    // Funnel values are divided by 100000 and rounded; 2,500,000 becomes 25, and
                    // Math.Round on decimal rounds midpoints to even, so 250,000 (2.5) gives 2.
                    lbl_funnel.Text = " " + Math.Round((Convert.ToDecimal(placedata.DashboardCount[0].TotalFunnel) / 100000)) + " ";
                    lbl_team.Text = " " + Math.Round((Convert.ToDecimal(placedata.DashboardCount[0].TotalFunnelTeam) / 100000)) + " ";
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
            }
        }
        #endregion

        #region PushRegistration
        public async void PushRegistration()
        {
            try
            {
                // Registers this device's ID and current notification token for the user, marked
                // active, with the runtime platform name.
                HttpContent myAssessmentContent = new StringContent(JsonConvert.SerializeObject(new PushRegistrationRequest() { UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), DeviceId = CrossDeviceInfo.Current.Id, PushRegistrationID = Utils.NotificationToken, IsDeviceActive = 1, PlatformName = Device.RuntimePlatform }), Encoding.UTF8, "application/json");
                var myresponse = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PUSH_REGISTRATION, myAssessmentContent);
                var response = myresponse.Content.ReadAsStringAsync().Result;
                CommonResonse placedata = new CommonResonse();
                placedata = JsonConvert.DeserializeObject<CommonResonse>(response);
                // The success branch is empty, so the reply has no effect beyond being parsed.
                if (placedata.Status.ToUpper() == Strings.success.ToUpper())
                {
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
            }
        }
        #endregion
        #region AppVersionUpdate
        public async void AppVersionUpdate()
        {
            try
            {
                AppVersionResonse placedata = new AppVersionResonse();
                HttpResponseMessage myresponse = await GlobalVariables.Client().GetAsync(GlobalAPIURL.APP_VERSION);
                var response = myresponse.Content.ReadAsStringAsync().Result;
                placedata = JsonConvert.DeserializeObject<AppVersionResonse>(response);
                if (placedata.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // Any difference between the server's version string and the device version
                    // opens the popup, whether the server's is newer or older.
                    if (!placedata.Result.Equals(DependencyService.Get<IScreen>().Version.ToString()))
                    {
                        await Navigation.PushPopupAsync(new AppVersionPopup());
                    }
                }
            }
            catch (Exception ex)
            {
                var message = ex.Message.ToString();
            }
        }
        #endregion

        #region DoublePressExit
        protected override bool OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            // While bExit is false the press is marked handled (returns true); once bExit is true,
            // the next press returns false and the system handles back.
            if (bExit == false)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    // bExit is set inside the main-thread callback, so the check below always
                    // finds it true and calls the base handler right after the toast.
                    bExit = true;
                    XFToast.ShortMessage(Strings.Press_again_to_exit);

                    if (bExit != false)
                    {
                        base.OnBackButtonPressed();
                    }
                });

                return true;

            }
            return false;
        }
        #endregion
    }
}
