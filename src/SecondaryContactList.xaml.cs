/*
 * Loads one account's contacts from a web service and lists only those whose type is not Primary,
 * with the highest Contact_ID first, optionally narrowed by a name term passed to BindList. The
 * int constructor stores the account ID and starts the first, unfiltered load. The filter popup is
 * given this page as its context. The call and mail icons read the phone number or address from
 * the tapped image's BindingContext, and a call is placed only after phone permission is checked
 * or requested.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using QuadaRo.Interfaces;
using QuadaRo.viewModel;
using QuadaRo.Helpers;
using Rg.Plugins.Popup.Extensions;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SecondaryContactList : ContentPage
    {
        /// <summary>
        /// Holds the most recently deserialized response; each BindList call replaces it.
        /// </summary>
        SecondaryContactListResponse objResponse = new SecondaryContactListResponse();
        private SecondaryContactList context;

        /// <summary>
        /// Account whose contacts are requested; only the int constructor sets it, so it stays 0
        /// otherwise.
        /// </summary>
        int A_ID;
        public SecondaryContactList(int AID)
        {
            InitializeComponent();

            context = this;
            A_ID = AID;
            // BindList is async void, so the constructor returns before loading finishes, and the
            // next line runs while the request is still pending.
            BindList("");
            Utils.SearchFilterValue = "";
        }
        /// <summary>
        /// Builds no controls and sets no account.
        /// </summary>
        public SecondaryContactList()
        {


        }

        protected override async void OnAppearing()
        {

            // Logs a screen view each time the page appears.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Secondary Contact", "Prime CRM Seconday Contact");
        }


        async void FilterClick(object sender, EventArgs args)
        {
            FilterMethod(new SecondaryFilterPopup(context));
        }

        private async void FilterMethod(SecondaryFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }

        async void CallClick(object sender, EventArgs args)
        {
            Image picker = (Image)sender;
            await getUserPermissionAsync(picker);
        }
        async void MailClick(object sender, EventArgs args)
        {
            Image picker = (Image)sender;
            // The image's BindingContext text becomes the recipient, "Account" the subject, and
            // the body is empty.
            DependencyService.Get<IEmailComposer>().SendEmail(picker.BindingContext.ToString(), "Account", "");
        }

        /// <summary>
        /// Posts the account ID as JSON, parses the reply and fills lvManage, toggling st_norecord
        /// and the busy indicator. An empty ByName lists every secondary contact; any other value
        /// filters them.
        /// </summary>
        public async void BindList(string ByName)
        {
            try
            {

                indicator.IsRunning = true;
                indicator.IsVisible = true;
                TransferAccount objTran = new TransferAccount();
                objTran.AccountID = A_ID;
                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(objTran), Encoding.UTF8, "application/json");
                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACCOUNT_WISE_CONTACT, contentPost);
                // Waits on the body synchronously through Result.
                var stringdata = response.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<SecondaryContactListResponse>(stringdata);
                // Status is compared case-insensitively; a null Status throws and lands in the
                // catch block.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    if (ByName != "")
                    {

                        // Filter is case-insensitive on organisation or person name, and secondary
                        // means any ContactType other than exactly "Primary". Higher Contact_ID
                        // values come first. A null COrgainisation or CPerson is treated as empty.
                        var filterList = objResponse.ContactDetails.Where(x => x.ContactType != "Primary" && ((x.COrgainisation ?? "").ToUpper().Contains(ByName.ToUpper()) || ((x.CPerson ?? "").ToUpper().Contains(ByName.ToUpper())))).OrderByDescending(x => x.Contact_ID).ToList();
                        if (filterList.Count > 0)
                        {
                            lvManage.ItemsSource = filterList;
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

                        // Example: contacts with types Primary (ID 2), Billing (ID 3) and null (ID
                        // 7) give 7 then 3, since null is not equal to "Primary".
                        var filterList1 = objResponse.ContactDetails.Where(x => x.ContactType != "Primary").OrderByDescending(x => x.Contact_ID).ToList();
                        lvManage.ItemsSource = filterList1;
                        // Unlike the filtered branch, an empty result here shows no toast.
                        st_norecord.IsVisible = filterList1.Count > 0 ? false : true;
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
                // Any failure in the request, parsing or filtering ends here; the indicator is
                // hidden, the list is cleared and a message is shown.
                ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                lvManage.ItemsSource = null;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("Unable to load contacts");
            }

        }

        /// <summary>
        /// Checks phone permission, asks for it if it is not granted, then calls the number in the
        /// image's BindingContext when it ends up granted.
        /// </summary>
        private async System.Threading.Tasks.Task getUserPermissionAsync(Xamarin.Forms.Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                if (status != Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    // The explanation alert appears before the request only when the permission
                    // plugin reports that a rationale should be shown.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    //Best practice to always check that the key exists
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    // If the result has no Phone entry, status keeps the value from the first
                    // check.
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
                }

                if (status == Plugin.Permissions.Abstractions.PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                }
                else if (status != Plugin.Permissions.Abstractions.PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Any exception is swallowed here, so no call is made and no message is shown.
                ex.Message.ToString();
            }

        }
    }
}
