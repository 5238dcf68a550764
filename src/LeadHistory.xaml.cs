/*
 * Shows one lead's details, its close outcome and two history lists on a Xamarin.Forms page, and
 * lets the user call or email that lead's customer or open a follow-up page for a lead. The
 * constructor sets the list templates and starts LeadDataBind, which posts the lead ID to the lead
 * history endpoint, deserializes the reply and fills the labels and lists. The call and mail
 * handlers read the mobile and email labels, so they act on whatever LeadDataBind has put there.
 * Calling goes through getUserPermissionAsync, which checks or requests the phone permission
 * before dialing.
 */
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.DeviceInfo;
using Plugin.Permissions;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static QuadaRo.viewModel.GlobalVariables;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadHistory : ContentPage
    {
        /// <summary>
        /// One client per page; LeadDataBind sets its BaseAddress and default headers, and
        /// HttpClient throws if BaseAddress is changed after a request has been sent, so this setup
        /// runs once per instance.
        /// </summary>
        private HttpClient _Client = new HttpClient();
        /// <summary>
        /// Templates are assigned before the load starts so rows use them once ItemsSource is set;
        /// LeadDataBind is async void, so the constructor returns before the data arrives.
        /// </summary>
        public LeadHistory(int LeadID) : this()
        {
            lvfollowuphistory.ItemTemplate = LoadDataTemplate;
            lvfollowup.ItemTemplate = CreateHistoryItemTemplate();
            LeadDataBind(LeadID);
        }

        protected async override void OnAppearing()
        {
            // Runs each time the page becomes visible, not only on first display, so the screen is
            // reported on every return to it.
            FirebaseScreenTrack("Lead", "Lead Assign for allocation or execution");

        }
        private async void LeadDataBind(int LeadID)
        {
            // The indicator is cleared after the try/catch, so it also stops when the request or
            // parsing throws.
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                string leadhistoryapi = "LeadManagement/LeadHistory";

                _Client.BaseAddress = new Uri(BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", AuthToken);
                // The request body carries only the lead ID, serialized to JSON below.
                LeadFolloUpSendData leadclose = new LeadFolloUpSendData()
                {
                    LeadID = LeadID,
                };
                var json = Newtonsoft.Json.JsonConvert.SerializeObject(leadclose);
                HttpContent stringContent = new StringContent(json, Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(leadhistoryapi, stringContent);
                // The HTTP status code is not examined; the body is always deserialized, and the
                // Status field decides what happens.
                String responseStr = response.Content.ReadAsStringAsync().Result;
                LeadCloseObject leadclosedeserial = new LeadCloseObject();
                leadclosedeserial = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadCloseObject>(responseStr);
                // The comparison is exact and case-sensitive; any other value, or a missing one,
                // shows the "No Record found" toast.
                if (leadclosedeserial.Status == "success")
                {
                    if (leadclosedeserial.LeadCloseDate != null)
                    {
                        // Only the exact value "Win" shows units and amount and hides the
                        // competitor row; any other status shows the competitor brand instead.
                        if (leadclosedeserial.LeadCloseDate.LeadStatus == "Win")
                        {
                            lblunitdata.IsVisible = true;
                            lblamountdata.IsVisible = true;
                            lblunittext.IsVisible = true;
                            lblamounttext.IsVisible = true;
                            lblunitdata.Text = leadclosedeserial.LeadCloseDate.No_of_Units;
                            lblamountdata.Text = leadclosedeserial.LeadCloseDate.Amount;
                            lblcompetitordata.IsVisible = false;
                            lblcompetitortest.IsVisible = false;

                        }
                        else
                        {
                            lblunitdata.IsVisible = false;
                            lblamountdata.IsVisible = false;
                            lblunittext.IsVisible = false;
                            lblamounttext.IsVisible = false;
                            lblcompetitordata.IsVisible = true;
                            lblcompetitortest.IsVisible = true;
                            lblcompetitordata.Text = leadclosedeserial.LeadCloseDate.Brand_Name;
                        }
                        // Status and comment are set for both outcomes.
                        lblleadstatusdata.Text = leadclosedeserial.LeadCloseDate.LeadStatus;
                        lblcommentdata.Text = leadclosedeserial.LeadCloseDate.Comment;
                    }
                    if (leadclosedeserial.LeadCloseHistory != null)
                    {
                        lvfollowuphistory.ItemsSource = leadclosedeserial.LeadCloseHistory;
                        // Each row is given a fixed 100 units of height, so three entries request
                        // 300; an empty list gives a height of 0.
                        lvfollowuphistory.HeightRequest = leadclosedeserial.LeadCloseHistory.Count * 100;
                    }
                    if (leadclosedeserial.LeadStatusHistory != null)
                    {
                        lvfollowup.ItemsSource = leadclosedeserial.LeadStatusHistory;
                    }
                    if (leadclosedeserial.LeadDetails != null)
                    {
                        lblleadno.Text = leadclosedeserial.LeadDetails.Lead_No;
                        lblproduct.Text = leadclosedeserial.LeadDetails.ProductName;
                        lblvertical.Text = leadclosedeserial.LeadDetails.VerticalName;
                        // A null customer type is shown as "NA"; the other fields are assigned as
                        // they come, null included.
                        lblcustomertype.Text = leadclosedeserial.LeadDetails.CustomerType !=null ? leadclosedeserial.LeadDetails.CustomerType.ToString():"NA";
                        lblCustomerName.Text = leadclosedeserial.LeadDetails.CustomerName;
                        lblMobileNo.Text = leadclosedeserial.LeadDetails.Mobile;
                        lblEmailID.Text = leadclosedeserial.LeadDetails.EmailID;
                        lblState.Text = leadclosedeserial.LeadDetails.Statename;
                        lblCity.Text = leadclosedeserial.LeadDetails.CityName;
                        lblCompanyName.Text = leadclosedeserial.LeadDetails.CompanyName;
                        lblCustomerRemark.Text = leadclosedeserial.LeadDetails.CustomerRemark;
                        lbldate.Text = leadclosedeserial.LeadDetails.Date;
                    }
                }
                else
                {
                    XFToast.ShortMessage("No Record found");
                }
            }
            catch (Exception es)
            { es.Message.ToString(); }
            // Exceptions from the request, parsing or label updates are swallowed, leaving any
            // labels already filled in place.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Dialing reads lblMobileNo, so it uses the number filled in by LeadDataBind.
        /// </summary>
        private async void CallClick(object sender, EventArgs args)
        {
            Image send = (Image)sender;
            await getUserPermissionAsync();
        }
        private async void MailClick(object sender, EventArgs args)
        {
            Image send = (Image)sender;
           var  email = DependencyService.Get<IEmailComposer>();
            // Opens the platform email composer addressed to the loaded email, with subject "Lead
            // Status" and an empty body.
            email.SendEmail(lblEmailID.Text, "Lead Status", "");
        }
        private async void LeadFollowupdataBind(object sender, EventArgs args)
        {
            var button = (Button)sender;
            // Convert.ToInt32 turns a null parameter into 0 and throws FormatException on
            // non-numeric text.
            int LeadId = Convert.ToInt32(button.CommandParameter);
            await Navigation.PushAsync(new LeadFollowPopUp(LeadId));
        }
        private async Task getUserPermissionAsync()
        {
            try
            {
                // The request is skipped when the permission is already granted.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    // The explanation alert is awaited, so the system prompt appears only after
                    // the user dismisses it.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                    // If the result has no Phone entry, the status read by the check above is
                    // kept.
                    if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Phone))
                    {
                        status = results[Plugin.Permissions.Abstractions.Permission.Phone];
                    }
                }

                // Unknown status ends silently; any other non-granted status shows the denial
                // alert.
                if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(lblMobileNo.Text);
                }
                else if (status != Plugin.Permissions.Abstractions.PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception e)
            { e.Message.ToString(); }
        }
    }
}
