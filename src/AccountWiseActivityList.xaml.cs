/*
 * Loads one account's activities by posting its id to the activity-details API and shows them in a
 * list, optionally narrowed by a name filter. The constructor stores the id and calls BindList
 * with an empty filter, so the list loads as soon as the page is built. The filter button opens a
 * popup that is handed this page. Tapping a row's call or mail image uses that image's
 * BindingContext as its target, and a call is placed only after phone permission is granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountWiseActivityList : ContentPage
    {
        /// <summary>
        /// Reference to this page, handed to the filter popup opened in FilterClick.
        /// </summary>
        AccountWiseActivityList context;
        AccountWiseActivityDetailsResponse objResponse=new AccountWiseActivityDetailsResponse();
        /// <summary>
        /// Account id set by the constructor and sent as AccountID in every request.
        /// </summary>
        int A_ID = 0;
        public AccountWiseActivityList(int AID)
        {
            InitializeComponent();
            context = this;
            A_ID = AID;
            // An empty filter shows every returned activity.
            BindList("");
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Account Activity Details", "Prime CRM Account Activity Details");
        }
        private async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new AccountWiseActivityDetailsFilterPopup(context));
        }
        private  async void FilterMethod(AccountWiseActivityDetailsFilterPopup page)
        {
            await Navigation.PushPopupAsync(page, true);
        }
        private async void CallClick(object sender, EventArgs args)
        {
            // The tapped image's BindingContext, as text, is the number dialed once permission
            // allows.
            var picker = (Image)sender;
            await getUserPermissionAsync(picker);
        }

        private async  void MailClick(object sender, EventArgs args)
        {
            var picker = (Image)sender;
            // Passes the image's BindingContext as text, plus "Account" and an empty string, to
            // the platform email service.
            DependencyService.Get<IEmailComposer>().SendEmail(picker.BindingContext.ToString(),"Account","");
        }
        /// <summary>
        /// Every call re-fetches the whole activity list from the server; the name filter is
        /// applied on the client afterwards.
        /// </summary>
        public async void BindList(string ByName)
        {
            try
            {
                // The spinner is hidden again at the end of the try block and also in the catch
                // block.
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var requestContent = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(new TransferAccount() { AccountID = A_ID }), Encoding.UTF8, "application/json");
                var GetclienthistoryAPIMethod = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACTIVITY_DETAILS, requestContent);
                HttpContent content = GetclienthistoryAPIMethod.Content;
                string data = content.ReadAsStringAsync().Result;
               
               
                objResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<AccountWiseActivityDetailsResponse>(data);
                // Status is compared in upper case on both sides, so "Success" and "SUCCESS" both
                // pass.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    if (ByName != "")
                    {
                        // A case-insensitive substring match on activity name or contact name:
                        // filter "jo" keeps "Jogging" and contact "John", but not "Meeting".
                        List<Activity> lstFiltered = objResponse.AccountDetails.Where(x => x.ActivityName.ToUpper().Contains(ByName.ToUpper()) || x.ContactPersonName.ToUpper().Contains(ByName.ToUpper())).ToList();
                        if (lstFiltered.Count > 0)
                        {
                            lvManage.ItemsSource = lstFiltered;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            // An empty match clears the list and shows the no-record panel and
                            // toast, the same as a failed status.
                            lvManage.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }
                    }
                    else
                    {
                        lvManage.ItemsSource = objResponse.AccountDetails;
                    }

                }
                else
                {
                    
                    lvManage.ItemsSource = null;
                    st_norecord.IsVisible = true;
                    XFToast.ShortMessage("No Record found");
                }

                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
               string s= ex.Message.ToString();
               // The spinner is hidden on failure as well, so it does not keep spinning.
               indicator.IsRunning = false;
               indicator.IsVisible = false;
            }
        }
        private async Task getUserPermissionAsync(Image picker)
        {
            try
            {
                // Checks the phone permission first; the user is asked only when it is not already
                // granted.
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    // The status is replaced only if the result holds the phone key; otherwise it
                    // keeps the earlier value.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    //Best practice to always check that the key exists
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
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
            catch (Exception ex)
            {
                string s = ex.Message.ToString();
            }
        }
	}
}
