/*
 * Shows the history of one activity in a Xamarin.Forms page. The constructor stores the activity
 * id and calls BindList. BindList posts the id as JSON to the activity history endpoint,
 * deserializes the reply into objResponse, and either binds the child history entries to the list
 * view or shows the empty-state panel. Tapping a call or mail image uses that image's binding
 * context as the number or address; calls pass a phone permission check first.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.XForms.TabView;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfChart.XForms;
using Newtonsoft.Json;
using System.Net.Http;
using QuadaRo.Helpers;
using System.Threading.Tasks;
using Plugin.Permissions;
using Plugin.Permissions.Abstractions;
using QuadaRo.Interfaces;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityHistory : ContentPage
    {
        ActivityHistory context;
        int A_ID;
        /// <summary>
        /// Starts as an empty view model, and each BindList reply replaces it.
        /// </summary>
        ActivityHistoryDetailsViewModel objResponse = new ActivityHistoryDetailsViewModel();
        public ActivityHistory(int AID)
        {
            InitializeComponent();
            context = this;

            A_ID = AID;
            // BindList is async void, so the constructor returns before the request finishes.
            // Passing "" takes the branch that binds the child list without null-checking
            // ActivityTypeDetails.
            BindList("");
        }

        protected override async void OnAppearing()
        {
            // Records a screen view for analytics on every appearance; the list is loaded only
            // once, in the constructor.
            GlobalVariables.FirebaseScreenTrack("Account Activity Details", "Account Activity Details");
        }
        #region Events
        private async void FilterClick(object sender, EventArgs args)
        {
        } 
        private async void FilterMethod(AccountWiseActivityDetailsFilterPopup page)
        {
            await Navigation.PushPopupAsync(page);
        }

        private async void CallClick(object sender, EventArgs args)
        {
            var picker = sender as Image;
            // The permission flow runs before any call is placed, and the call happens only if
            // permission ends up Granted.
            await getUserPermissionAsync(picker);
        }
        private async void MailClick(object sender, EventArgs args)
        {
            var picker = sender as Image;
            // The tapped image's BindingContext, as a string, is the recipient; the subject is
            // "Account" and the body is empty.
            DependencyService.Get<IEmailComposer>().SendEmail(picker.BindingContext.ToString(), "Account", "");
        }
        #endregion
        #region Methods
        public async void BindList(string ByName)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                ManageActivityRequest objRequest = new ManageActivityRequest() { ActivityID = A_ID };
                HttpContent postData = new StringContent(JsonConvert.SerializeObject(objRequest), System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage client = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACTIVITY_HISTORY, postData);
                string json = client.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<ActivityHistoryDetailsViewModel>(json);
                // Both sides are upper-cased, so the match ignores case. A null Status throws here
                // and ends in the catch's empty state.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // A non-empty ByName null-checks ActivityTypeDetails. With "", a null
                    // ActivityTypeDetails throws instead, and the catch then gives the same empty
                    // state and toast.
                    if (ByName != "")
                    {
                        ActivityHistoryVM activity = objResponse.ActivityTypeDetails;
                        if (activity != null)
                        {
                            lvManageChild.ItemsSource = activity.childActivityHistoryVM;
                            st_norecord.IsVisible = false;
                        }
                        else
                        {
                            lvManageChild.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            XFToast.ShortMessage("No Record found");
                        }
                    }
                    else
                    {
                        lvManageChild.ItemsSource = objResponse.ActivityTypeDetails.childActivityHistoryVM;
                        st_norecord.IsVisible = false;
                    }
                }
                else
                {
                    lvManageChild.ItemsSource = null;
                    st_norecord.IsVisible = true;
                    XFToast.ShortMessage("No Record found");
                }
                // The indicator is hidden here on normal completion; if anything above throws, the
                // catch hides it and shows the empty-state panel.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                // The exception is otherwise discarded; the steps below hide the indicator and
                // show "No Record found".
                ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                lvManageChild.ItemsSource = null;
                st_norecord.IsVisible = true;
                XFToast.ShortMessage("No Record found");
            }
        }
        private async Task getUserPermissionAsync(Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Phone);
                // Only a non-granted status triggers a request; an already granted one goes
                // straight to the call.
                if (status != PermissionStatus.Granted)
                {
                    // The rationale alert appears only when the platform says one should be shown,
                    // and always before the request.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Phone);
                    // If the result lacks the Phone key, status keeps its earlier non-granted
                    // value, so no call is made.
                    if (results.ContainsKey(Permission.Phone))
                        status = results[Permission.Phone];
                }
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                    return;
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Failures are swallowed: no call is made and no message is shown.
                ex.Message.ToString();
            }
        }
        #endregion
    }
}
