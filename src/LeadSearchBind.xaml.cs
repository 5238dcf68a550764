/*
 * Runs a lead search for an employee when the page is built and lists the results, then routes
 * taps on each row. The constructor passes the filter to LeadSerchData, which posts it as JSON to
 * the server and stores the parsed response in placeobject. ListItemSelected later finds the
 * tapped lead in that stored result to pick which page to open. The call and mail icons take a
 * phone number or email address from their BindingContext; the call icon first goes through the
 * phone-permission check in getUserPermissionAsync.
 */
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadSearchBind : ContentPage
    {
        /// <summary>
        /// One client per page; its base address and headers are set in LeadSerchData, which the
        /// constructor calls.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the latest search response; ListItemSelected searches its Result for the lead
        /// whose row was tapped.
        /// </summary>
        LeadSearchObject placeobject = new LeadSearchObject();
        public LeadSearchBind(LeadSearchDataSend lsds)
        {
            InitializeComponent();
            // The method is async void, so the constructor returns before the search ends; the
            // indicator shows the wait.
            LeadSerchData(lsds);
        }

        protected async override void OnAppearing()
        {

       

            // Logs a screen view to analytics each time the page appears.
            GlobalVariables.FirebaseScreenTrack("Lead", "Lead Filtered bind for employee");

        }

        private async void ContinueClicked(object sender, EventArgs e)
        {

            // Replaces the app's root page, so this page is no longer on a navigation stack to
            // return to.
            Application.Current.MainPage = new NavigationPage(new Users());
        }

        private async void FilterClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new LeadAdvSchEmployee());
        }

        public async void ListItemSelected(object sender, EventArgs e)
        {
            var picker = (Button)sender;

            // The button's CommandParameter carries the lead ID, converted to int and matched
            // against Lead_ID; the first match is taken.
            var lev = placeobject.Result.Where(x => x.Lead_ID == Convert.ToInt32(picker.CommandParameter)).Select(x => x).FirstOrDefault();

            // Example: LWFProcess_ID 2 with Status 0 opens allocation and execution, and ID 3 with
            // Status 0 opens follow-up. A button whose text is "More" in any letter case always
            // opens history, as does any other combination.
            if (lev.LWFProcess_ID == 2 && lev.Status == 0 && picker.Text.ToLower() != "more") // Allocation and Execution
            {
                await Navigation.PushAsync(new LeadManagemntLeadAssignForAllocationExecution(lev.Lead_ID, lev.StateID, lev.Product_ID));
            }
            else if (lev.LWFProcess_ID == 3 && lev.Status == 0 && picker.Text.ToLower() != "more") //Follow up
            {
                await Navigation.PushAsync(new LeadFolloup(lev.Lead_ID));
            }
            else
            {
                await Navigation.PushAsync(new LeadHistory(lev.Lead_ID));
            }
        }

        private async void CallClick(object sender, EventArgs args)
        {
            var picker = (Image)sender;

            // The image's BindingContext holds the number to dial once permission is settled.
            await getUserPermissionAsync(picker);
        }

        private async void MailClick(object sender, EventArgs args)
        {
            var picker = (Image)sender;

            // The BindingContext text is the recipient; the subject is fixed and the body empty.
            DependencyService.Get<IEmailComposer>().SendEmail(picker.BindingContext.ToString(), "Lead Status", "");

        }


        public async void LeadSerchData(LeadSearchDataSend lsds)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string URI = "LeadManagement/LeadAdvanceSearchForEmployee";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                // Copies the ten filter fields into a new request object, which is serialized as
                // the POST body.
                LeadSearchDataSend myleadFiltersend = new LeadSearchDataSend()
                {
                    uid = lsds.uid,
                    PartnerID = lsds.PartnerID,
                    productid = lsds.productid,
                    LeadNo = lsds.LeadNo,
                    FromDate = lsds.FromDate,
                    ToDate = lsds.ToDate,
                    VerticalID = lsds.VerticalID,
                    Status = lsds.Status,
                    FinalStatus = lsds.FinalStatus,
                    EMPID = lsds.EMPID,
                };

                HttpContent httpContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(myleadFiltersend), Encoding.UTF8, "application/json");

                HttpResponseMessage responMsg = await _Client.PostAsync(URI, httpContent);

                string response = responMsg.Content.ReadAsStringAsync().Result;

                this.placeobject = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadSearchObject>(response);

                // Only an exact, case-sensitive "success" fills the list; any other status shows
                // the no-record panel and a toast.
                if (placeobject.Status == "success")
                {
                    stacknorecord.IsVisible = false;
                    lvLeadDetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    stacknorecord.IsVisible = true;
                    XFToast.ShortMessage("Data Not Found.");
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception)
            {
                // Any failure in the request or parsing ends in this generic toast.
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
        }


        async Task getUserPermissionAsync(Image picker)
        {

            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);

                if (status != PermissionStatus.Granted)
                {
                    // If the platform asks for a rationale, it is shown before the system prompt.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    // The status changes only when the result contains a phone entry; otherwise
                    // the value from the first check remains.
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
                }

                // Unknown gives no alert; any other status that is not Granted shows the denial
                // message.
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }

            }

            catch (Exception ex)
            {

                ex.Message.ToString();

            }

        }


    }
}
