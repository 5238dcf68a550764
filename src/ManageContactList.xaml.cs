/*
 * Lists the user's contacts that are not of type "Secondary" for a date range, optionally narrowed
 * by a name or organisation search, and offers per-row actions: edit, open secondary contacts,
 * call and email. BindList fills the list: the request constructor and OnAppearing call it here,
 * and ContactFilterPopup calls it back through the page passed in context. Filter state sits in
 * the static Utils fields, which the request constructor resets to a window from 30 days ago to 60
 * days ahead. The last server response is kept in objResponse so the row handlers can find the
 * account behind a tapped control.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using QuadaRo.Interfaces;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using System.Net.Http;
using QuadaRo.Helpers;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageContactList : ContentPage
    {
        ManageContactList context;
        /// <summary>
        /// Latest deserialized response; the edit and secondary handlers search its
        /// ActivityTypeDetails, so they see the data of the most recent successful BindList.
        /// </summary>
        ManageContactListResponse objResponse = new ManageContactListResponse();
        ManageActivityRequest searchRequest=new ManageActivityRequest();
        public ManageContactList(ManageActivityRequest searchRequest)
        {
            InitializeComponent();
            context = this;
            // BindList is async void and not awaited, so ClearValue runs while the request is in
            // flight; it resets only Utils, not the request already sent.
            BindList(searchRequest,"");
            ClearValue();
        }       
        public ManageContactList()
        {

        }
        protected async override void OnAppearing()
        {
            // When the flag is exactly "ADD" the list reloads with a window from 30 days back to
            // 60 days ahead and no search text; the flag is then cleared so a later return does
            // not reload.
            if (Utils.Add_Contact.Equals("ADD"))
            { 
                ManageActivityRequest manageActivityRequest = new ManageActivityRequest();
                // Requires a "UserID" entry in Application.Current.Properties whose text parses as
                // an int.
                manageActivityRequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                manageActivityRequest.StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30));
                manageActivityRequest.EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60));
                BindList(manageActivityRequest, "");
            }
            Utils.Add_Contact ="";
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Contact", "Prime CRM ManageContact");
        }
        async void FilterClick(object sender, EventArgs args)
        {
            // Passing context lets the popup call BindList on this page.
            FilterMethod(new ContactFilterPopup(context));
        }
        async void FilterMethod(ContactFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }
        private async void AddAccount_Click(object sender, EventArgs e)
        {
            var img = sender as Image;
            // The image's BindingContext is matched against Org_Name; the first matching row, in
            // server order, supplies the Name and AccountID handed to AddContact, so accounts
            // sharing a name resolve to the first one.
            var requestData = from x in objResponse.ActivityTypeDetails.Where(x => x.Org_Name == img.BindingContext.ToString())
                              select new ContactData { Name=x.Org_Name,Id=x.AccountID };
            await Navigation.PushAsync(new AddContact(requestData.FirstOrDefault()));
        }

        private async void Secondary_Click(object sender, EventArgs e)
        {
            var img = sender as Label;
            // The label's BindingContext is parsed as an int and matched against AccountID, whose
            // value opens SecondaryContactList.
            var requestData = from x in objResponse.ActivityTypeDetails.Where(x => x.AccountID == Convert.ToInt32(img.BindingContext.ToString()))
                              select new { Id=  x.AccountID };
            await Navigation.PushAsync(new SecondaryContactList(requestData.FirstOrDefault().Id));
        }

        async void CallClick(object sender, EventArgs args)
        {
            var img = sender as Image;
            // Dialling goes through the phone permission check first.
            await getUserPermissionAsync(img);
        }
        async void MailClick(object sender, EventArgs args)
        {
            var img = sender as Image;
            // The image's BindingContext is used as the recipient, with subject "Account" and an
            // empty body.
            DependencyService.Get<IEmailComposer>().SendEmail(img.BindingContext.ToString(), "Account", "");
        }
        public async void BindList(ManageActivityRequest searchRequest, string ByName)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                // UserID always comes from the application properties; only the dates are taken
                // from searchRequest.
                var values = new ManageActivityRequest()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString()),
                    EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString())
                };
                HttpContent content = new StringContent(JsonConvert.SerializeObject(values), System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_CONTACT_LIST, content);
                string responseString = response.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<ManageContactListResponse>(responseString);
                // Status is compared case-insensitively; any other status clears the list and
                // shows the empty placeholder and toast.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // Both branches project the same fields, set IsVisable to the string "false"
                    // when STATUS is "0" and "true" for any other value including null, and sort
                    // by AccountID descending.
                    if (ByName != "")
                    {
                        // Filtering by name matches ByName case-insensitively against either the
                        // contact name or the organisation name, and Secondary contacts are always
                        // excluded. A null Name or Org_Name is treated as an empty name.
                        var requestData = (from x in objResponse.ActivityTypeDetails.Where(x => (x.ContactType != "Secondary" && ((x.Name ?? "").ToLower().Contains(ByName.ToLower())
                                                    || (x.Org_Name ?? "").ToLower().Contains(ByName.ToLower()))))
                                           select new { x.AccountID, x.ContactNo, x.ContactType, x.Contact_ID, x.Department, x.designation,
                                               x.EmailID, x.Name, x.Org_Name, IsVisable = x.STATUS == "0" ? "false" : "true" }).OrderByDescending(x => x.AccountID).ToList();
                        if (requestData.Count > 0)
                        {
                            lvManage.ItemsSource = requestData;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            // A search with no matches clears the list, shows the placeholder and
                            // raises a toast.
                            lvManage.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }
                    }
                    else
                    {
                        // Without search text only Secondary rows are dropped; AccountIDs 12, 40
                        // and 7 show in the order 40, 12, 7.
                        var requestData = (from x in objResponse.ActivityTypeDetails.Where(x => x.ContactType != "Secondary")
                                           select new
                                           {
                                               x.AccountID,
                                               x.ContactNo,
                                               x.ContactType,
                                               x.Contact_ID,
                                               x.Department,
                                               x.designation,
                                               x.EmailID,
                                               x.Name,
                                               x.Org_Name,
                                               IsVisable = x.STATUS == "0" ? "false" : "true"
                                           }).OrderByDescending(x => x.AccountID).ToList();
                        lvManage.ItemsSource = requestData;
                        // An empty unfiltered result shows the placeholder but, unlike the search
                        // branch, no toast.
                        st_norecord.IsVisible = requestData.Count > 0 ? false : true;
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
            catch (Exception chk)
            {
                // Any exception on the load path, including a missing UserID or an unparsable
                // response, lands here: the indicator is hidden and a toast is shown, while the
                // list keeps whatever it showed before.
                var msg = chk.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage("Unable to load contacts");
            }
        }
        /// <summary>
        /// Checks the Phone permission and, if it is not granted, may show a rationale alert and
        /// then requests it, reading the result only if the key is present. Granted dials the
        /// number; Unknown does nothing; any other status shows the denied alert.
        /// </summary>
        private async Task getUserPermissionAsync(Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await this.DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }

                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Permission.Phone });

                    //Best practice to always check that the key exists
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
                }

                if (status == PermissionStatus.Granted)
                {
                    // The image's BindingContext is passed as the number to dial.
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await this.DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception chk)
            {
                // Errors are caught without any message to the user.
                var msg = chk.Message.ToString();
            }
        }
        /// <summary>
        /// Resets the shared filter so the next popup opens empty: both type strings to "", UserId
        /// to 0, search text to "", and dates from 30 days before to 60 days after the current
        /// time.
        /// </summary>
        private void ClearValue()
        {
            Utils.ActivityType = "";
            Utils.CustomerType = "";
            Utils.UserId = 0;
            Utils.SearchFilterValue = "";
            Utils.StartDate = DateTime.Now.AddDays(-30);
            Utils.EndDate = DateTime.Now.AddDays(60);
        }
    }
}
