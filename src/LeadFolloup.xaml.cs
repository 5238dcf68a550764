/*
 * Loads one lead's details and follow-up history from a web API into this page, and lets the user
 * phone or email the customer or open a follow-up form. The constructor starts LeadDataBind, which
 * posts the lead ID as JSON and fills the labels and list only when the reply's status is
 * "success". On that path it also stores the ID on the follow-up button, which
 * LeadFollowupdataBind reads back to push LeadFollowPopUp. The call and mail handlers send to
 * whatever mobile and email text the bind placed in the labels.
 */
using System;
using Plugin.DeviceInfo;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.Permissions.Abstractions;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadFolloup : ContentPage
    {
        /// <summary>
        /// Each page gets its own client, and LeadDataBind sets its base address and default
        /// headers. HttpClient allows the base address to be set only before its first request, so
        /// the bind runs once per page.
        /// </summary>
        HttpClient _Client = new HttpClient();

        public LeadFolloup(int LeadID)
        {
            InitializeComponent();
            // The constructor does not wait for this async void call, so the page can appear with
            // empty labels until the reply arrives. Failures are caught inside the method.
            LeadDataBind(LeadID);          
        }

        protected async override void OnAppearing()
        {                      
            GlobalVariables.FirebaseScreenTrack("Lead", "Lead Details for followup");
        }
       
        private async void CallClick(object sender, EventArgs args)
        {
            var imgclick = (Image)sender;
            await getUserPermissionAsync();
        }

        private async void MailClick(object sender, EventArgs args)
        {
            var imgclick = (Image)sender;
            // The address comes from the label, so it stays unset until a successful bind fills
            // it.
            Xamarin.Forms.DependencyService.Get<IEmailComposer>().SendEmail(lblEmailID.Text, "Lead Status", "");
        }

        private async void LeadDataBind(int LeadID)
        {
            try
            {
                string link = "LeadManagement/LeadNextFollowupDetailsBind";
                // The relative link above is resolved against this base address when the request
                // is posted.
                _Client.BaseAddress = new System.Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                LeadFolloUpSendData senddata = new LeadFolloUpSendData();
                senddata.LeadID = LeadID;

                HttpContent content = new StringContent(JsonConvert.SerializeObject(senddata), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(link, content);
                string Result = await response.Content.ReadAsStringAsync();
                LeadDetailforFollowUPObject Leaddetailsobj = new LeadDetailforFollowUPObject();
                // Network or parse failures go to the catch block below. Any status other than
                // "success" shows the "No Record found" toast and leaves the page unfilled.
                Leaddetailsobj = JsonConvert.DeserializeObject<LeadDetailforFollowUPObject>(Result);
                if (Leaddetailsobj.Status == "success")
                {
                    // Setting the ID here is what enables the follow-up button, because its
                    // handler returns early while the parameter is null.
                    btnfollowup.CommandParameter = senddata.LeadID;
                    lblleadno.Text = Leaddetailsobj.LeadDetails.Lead_No;
                    lbldate.Text = Leaddetailsobj.LeadDetails.EntryDate;
                    lblproduct.Text = Leaddetailsobj.LeadDetails.ProductName;
                    lblvertical.Text = Leaddetailsobj.LeadDetails.VerticalName;
                    // Only the customer type gets a fallback: a null becomes "NA". Every other
                    // field is assigned exactly as received.
                    lblcustomertype.Text = Leaddetailsobj.LeadDetails.CustomerType != null ? Leaddetailsobj.LeadDetails.CustomerType.ToString() : "NA";
                    lblCustomerName.Text = Leaddetailsobj.LeadDetails.CustomerName;
                    lblMobileNo.Text = Leaddetailsobj.LeadDetails.Mobile;
                    lblEmailID.Text = Leaddetailsobj.LeadDetails.EmailID;
                    lblState.Text = Leaddetailsobj.LeadDetails.Statename;
                    lblCity.Text = Leaddetailsobj.LeadDetails.CityName;
                    lblCompanyName.Text = Leaddetailsobj.LeadDetails.CompanyName;
                    lblCustomerRemark.Text = Leaddetailsobj.LeadDetails.CustomerRemark;
                    lvfollowup.ItemsSource = Leaddetailsobj.FollowupDetails;

                }
                else
                {
                    QuadaRo.Helpers.XFToast.ShortMessage("No Record found");
                }
            }
            catch (System.Exception err)
            {
                err.Message.ToString();
                QuadaRo.Helpers.XFToast.ShortMessage(viewModel.Strings.Can_not_continue_try_again);
            }
        }
        private async void LeadFollowupdataBind(object sender, EventArgs args)
        {
            var clickbtn = (Button)sender;
            // A null parameter (tap before the bind succeeds) opens no form, rather than one for
            // lead 0.
            if (clickbtn.CommandParameter == null)
            {
                return;
            }
            // The parameter holds the boxed int set during the bind, so this converts it straight
            // back to the lead ID.
            int LeadNo = Convert.ToInt32(clickbtn.CommandParameter);
            await Navigation.PushAsync(new LeadFollowPopUp(LeadNo));
        }
        private async System.Threading.Tasks.Task getUserPermissionAsync()
        {
            try
            {
                // The app checks the phone permission first and requests it only when it is not
                // already granted.
                var status = await Plugin.Permissions.CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);

                if (status != PermissionStatus.Granted)
                {
                    // When the platform says a rationale is due, the alert is shown and awaited
                    // before the system request appears.
                    if (await Plugin.Permissions.CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(viewModel.Strings.Need_Call, viewModel.Strings.Need_Call_Permission, viewModel.Strings.OK);

                    }
                    var results = await Plugin.Permissions.CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    // If the result has no phone entry, the status from the first check is kept.
                    if (results.ContainsKey(Permission.Phone))
                    {
                        status = results[Permission.Phone];
                    }
                }
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(lblMobileNo.Text);
                }
                else if (status != PermissionStatus.Unknown)
                {
                    // An Unknown status ends quietly with no call. Any other status that is not
                    // granted shows this denial alert.
                    await DisplayAlert(viewModel.Strings.Denied, viewModel.Strings.Can_not_continue_try_again, viewModel.Strings.OK);
                }
            }
            catch (System.Exception err)
            {
                err.Message.ToString();
            }
        }
    }
}
