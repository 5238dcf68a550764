/*
 * Shows the contacts belonging to one account, fetched from the server, and lets the user narrow
 * them by name, call a contact or email one. The constructor stores the account ID and loads the
 * full list at once. BindList posts that ID, deserializes the reply into objResponse and sets the
 * list's ItemsSource, either to every contact or to those whose organisation or person name
 * contains the search text. Tapping a call or mail image uses that image's BindingContext as the
 * phone number or address. Calls go through a phone-permission check first.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountContactDetailsList : ContentPage
    {
        /// <summary>
        /// Holds this page itself, so the filter popup is given this same instance.
        /// </summary>
        private AccountContactDetailsList context;
        /// <summary>
        /// The account ID sent in every contact request made by BindList.
        /// </summary>
        int A_ID;
        /// <summary>
        /// Replaced by each BindList call with the latest deserialized server reply.
        /// </summary>
        SecondaryContactListResponse objResponse = new SecondaryContactListResponse();
        public AccountContactDetailsList(int AID)
        {
            InitializeComponent();
            context = this;
            A_ID = AID;
            // BindList is async void, so the constructor does not wait for it. The next line runs
            // while the request is still pending.
            BindList("");
            Utils.SearchFilterValue = "";
        }
        /// <summary>
        /// Does not call InitializeComponent, so the page's controls are not created and A_ID stays
        /// 0.
        /// </summary>
        public AccountContactDetailsList()
        {

        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Contact Details", "Prime CRM Contact Details");
        }
        private async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new AccountContactDetailsFilterPopup(context));
        }
        private async void FilterMethod(AccountContactDetailsFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }
        private async void CallClick(object sender, EventArgs args)
        {
            // The tapped image's BindingContext, converted to text, is the number that is dialed.
            var txt = (Image)sender;
            await getUserPermissionAsync(txt);
        }
        private async void MailClick(object sender, EventArgs args)
        {
            var txt = (Image)sender;
            // The image's BindingContext, as text, is the recipient, with subject "Account" and an
            // empty body.
            DependencyService.Get<IEmailComposer>().SendEmail(txt.BindingContext.ToString(), "Account", "");
        }
        /// <summary>
        /// An empty ByName shows every contact. Any other value shows only matching contacts, or a
        /// "No Record found" state when none match.
        /// </summary>
        public async void BindList(string ByName)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                TransferAccount rel = new TransferAccount();
                rel.AccountID = A_ID;
                HttpContent content = new StringContent(JsonConvert.SerializeObject(rel), Encoding.UTF8, "application/json");
                var client = GlobalVariables.Client();

                var responseT = await client.PostAsync(GlobalAPIURL.ACCOUNT_WISE_CONTACT, content);
                // The response body is read synchronously here, after the awaited post, and then
                // deserialized.
                var response = responseT.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<SecondaryContactListResponse>(response);
                // The status is compared case-insensitively with Strings.success. Any other status
                // clears the list and shows the no-record message. A null Status throws, which the
                // catch below turns into a toast.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    if (ByName != "")
                    {
                        // Matching is case-insensitive and checks either organisation or contact
                        // name, so "acme" finds "ACME Ltd". A null COrgainisation or CPerson is
                        // treated as an empty name.
                        var objFilterlist = objResponse.ContactDetails.Where(x => (x.COrgainisation ?? "").ToUpper().Contains(ByName.ToUpper()) || (x.CPerson ?? "").ToUpper().Contains(ByName.ToUpper())).ToList();
                        if (objFilterlist.Count > 0)
                        {
                            lvManage.ItemsSource = objFilterlist;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            lvManage.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }
                    }
                    else
                    {
                        lvManage.ItemsSource = objResponse.ContactDetails;
                        st_norecord.IsVisible = false;
                    }
                }
                else
                {
                    lvManage.ItemsSource = null;
                    st_norecord.IsVisible = true;
                    XFToast.ShortMessage("No Record found");
                }
                // These lines run only when nothing above throws; after an exception the catch
                // below stops the indicator.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (System.Exception ex)
            {
                string strRes = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(strRes);
            }
        }
        /// <summary>
        /// Checks the phone permission first. If it is not granted, the method may show a rationale
        /// and then requests it. The request result replaces the status only when the result
        /// contains the phone key.
        /// </summary>
        private async System.Threading.Tasks.Task getUserPermissionAsync(Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    //Best practice to always check that the key exists
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Phone });
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
                }

                // Only a granted status places the call.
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
                string Res = ex.Message.ToString();
            }
        }
    }
}
