/*
 * Shows a user's accounts either as a chart of account counts per label or as a searchable list,
 * and a pair of check controls switches between the two views. The constructor resets the filter
 * values kept in Utils, starts the chart load through BindManage and opens in graph mode. Checking
 * the list option, or returning with Utils.Add_Contact set to "ADD", runs BindAccountList instead.
 * Both loaders post a JSON ManageActivityRequest, deserialize the reply and bind it, with the
 * indicator and progress bar shown around the call. Row handlers look up the tapped account in the
 * objResponse field by the ID in the control's BindingContext, and the toolbar shows FilterView in
 * graph mode and Filter_List in list mode.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using Plugin.Permissions;
using Rg.Plugins.Popup.Extensions;
using Newtonsoft.Json;
using Plugin.Permissions.Abstractions;
using Plugin.InputKit.Shared.Controls;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageAccountListGraph : ContentPage
    {
        /// <summary>
        /// Holds this page so the handlers can pass it to the popups they open.
        /// </summary>
        ManageAccountListGraph context;
        /// <summary>
        /// Holds the last reply stored by BindAccountList; the row handlers search it to turn a
        /// tapped ID back into an account.
        /// </summary>
        ManageAccountListResponse objResponse = new ManageAccountListResponse();
        /// <summary>
        /// ClearValue runs before BindManage, so the shared filter values are reset before the
        /// chart request starts. BindManage is async void, so the constructor returns before the
        /// data arrives.
        /// </summary>
        public ManageAccountListGraph(ManageActivityRequest searchRequest)
        {
            InitializeComponent();
            context = this;
            chkGraph.IsChecked = true;
            Create.IsVisible = false;
            ClearValue();
            BindManage(searchRequest);
            ToolbarItems.Remove(Filter_List);
        }

        /// <summary>
        /// Does not call InitializeComponent, so none of the XAML controls exist on a page built
        /// this way.
        /// </summary>
        public ManageAccountListGraph()
        {
        }

        protected async override void OnAppearing()
        {
            // The "ADD" flag switches the page to list view when it reappears. Clearing it
            // afterwards means a later appearance with no new flag keeps the current view.
            if (Utils.Add_Contact == "ADD")
            {
                showListView();
            }
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Account", "Prime CRM Manage Account");
            Utils.Add_Contact = "";
        }
        async void FilterClick(object sender, EventArgs args)
        {
            // Passes this page to the filter popup, which is pushed with animation by
            // FilterMethod.
            FilterMethod(new ManageAccountFilterPopup(context));
        }
        async void ListFilter_Click(object sender, EventArgs args)
        {
            await Navigation.PushPopupAsync(new AccountListFilterPopup(context), true);
        }
        async void FilterMethod(ManageAccountFilterPopup page)
        {
            await Navigation.PushPopupAsync(page, true);
        }
        async void Graph_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushPopupAsync(new ManageAccountGraphPopup(context), true);
        }

        async void Create_Tapped(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddAccount(0, 0, 0));
        }

        async void ContactDetails_Click(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            // The label's BindingContext holds the account ID as text. The query only finds that
            // ID in the loaded list and projects it back, and FirstOrDefault gives null when
            // nothing matches.
            var account = (from x in objResponse.AccountDetails
                           where x.AccountID == Convert.ToInt32(label.BindingContext.ToString())
                           select new { Id = x.AccountID }).FirstOrDefault();
            await Navigation.PushAsync(new AccountContactDetailsList(account.Id));
        }
        async void ActivityDetails_Click(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            var account = (from x in objResponse.AccountDetails
                           where x.AccountID == Convert.ToInt32(label.BindingContext.ToString())
                           select new { Id = x.AccountID }).FirstOrDefault();
            await Navigation.PushAsync(new AccountWiseActivityList(account.Id));
        }

        async void AddAccount_Click(object sender, EventArgs args)
        {
            // Unlike the label handlers, this converts the BindingContext object straight to int,
            // without going through ToString.
            Image img = (Image)sender;
            // Builds the ContactData that AddContact receives from the organisation name and ID of
            // the matching account.
            var contact = (from x in objResponse.AccountDetails
                           where x.AccountID == Convert.ToInt32(img.BindingContext)
                           select new ContactData { Name = x.AorganisationName, Id = x.AccountID }).FirstOrDefault();
            await Navigation.PushAsync(new AddContact(contact));
        }

        async void AccoutTransfer_Click(object sender, EventArgs args)
        {
            Image img = (Image)sender;
            // The transfer popup receives this page and the account ID parsed from the image's
            // BindingContext.
            await Navigation.PushPopupAsync(new AccountTransferPopup(context, Convert.ToInt32(img.BindingContext.ToString())), true);
        }

        async void CallClick(object sender, EventArgs args)
        {
            Image img = (Image)sender;
            // The phone number in the image's BindingContext is only dialled after the permission
            // flow in getUserPermissionAsync.
            await getUserPermissionAsync(img);
        }
        async void MailClick(object sender, EventArgs args)
        {
            Image img = (Image)sender;
            // Opens the platform email composer with the BindingContext as the address, "Account"
            // as the subject and an empty body.
            DependencyService.Get<IEmailComposer>().SendEmail(img.BindingContext.ToString(), "Account", "");
        }
        async void chkList_Checked(object sender, EventArgs e)
        {
            ManageActivityRequest searchRequest = new ManageActivityRequest();
            // Reads the user ID from the application properties as text and converts it to int.
            searchRequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            lvManage.IsVisible = true;
            Create.IsVisible = true;
            Account_chart.IsVisible = false;
            // An empty ByName loads every account without filtering.
            BindAccountList(searchRequest, "");
            ToolbarItems.Remove(FilterView);
            if (!ToolbarItems.Contains(Filter_List))
            {
                ToolbarItems.Add(Filter_List);
            }
        }
        /// <summary>
        /// Does the same as chkList_Checked and also ticks chkList, so the check control matches
        /// the view when the switch comes from code such as OnAppearing.
        /// </summary>
        public void showListView()
        {
            ManageActivityRequest searchRequest = new ManageActivityRequest();
            searchRequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            chkList.IsChecked = true;
            lvManage.IsVisible = true;
            Create.IsVisible = true;
            Account_chart.IsVisible = false;
            BindAccountList(searchRequest, "");
            ToolbarItems.Remove(FilterView);
            if (!ToolbarItems.Contains(Filter_List))
            {
                ToolbarItems.Add(Filter_List);
            }
        }
        /// <summary>
        /// Only hides the list controls and swaps the toolbar item; the chart is not reloaded and
        /// keeps the data from the last BindManage call.
        /// </summary>
        async void chkGraph_Checked(object sender, EventArgs e)
        {
            Abs_radio.IsVisible = false;
            stc_account_list.IsVisible = false;
            st_norecord.IsVisible = false;
            lvManage.IsVisible = false;
            Account_chart.IsVisible = true;
            Create.IsVisible = false;
            ToolbarItems.Remove(Filter_List);
            if (!ToolbarItems.Contains(FilterView))
            {
                ToolbarItems.Add(FilterView);
            }
        }
        /// <summary>
        /// Requests chart data for a window from 30 days before now to 60 days after, the same
        /// range ClearValue writes to Utils. Only UserID is taken from searchRequest.
        /// </summary>
        public async void BindManage(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                progress.IsVisible = true;
                // The request is sent only after the bar has animated to 0.9 over 900 ms.
                await progress.ProgressTo(.9, 900, Easing.SpringIn);
                ManageActivityRequest request = new ManageActivityRequest()
                {
                    UserID = searchRequest.UserID,
                    StartDate = Convert.ToDateTime(DateTime.Now.AddDays(-30)),
                    EndDate = Convert.ToDateTime(DateTime.Now.AddDays(60))
                };
                HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                HttpResponseMessage message = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACTIVITY_CHART_TYPE, content);
                var resultJsonString = message.Content.ReadAsStringAsync().Result;
                // This local shadows the objResponse field, so a chart reply never replaces the
                // account list that the row handlers search.
                var objResponse = new ManageGraphResponse();
                objResponse = JsonConvert.DeserializeObject<ManageGraphResponse>(resultJsonString);
                // Both sides are upper-cased, so the comparison ignores case: "Success" and
                // "SUCCESS" match.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // Each Count is the number of accounts of that label, plotted as it comes.
                    var chartData = objResponse.AccountDetails.Select(g => new { Label = g.Label, Count = Convert.ToDecimal(g.Count) }).ToList();
                    A_Type.ItemsSource = chartData;
                }
                else
                {
                    // On a non-success status the chart keeps whatever data it already had.
                    Helpers.XFToast.ShortMessage("No Record found");
                }
                // The indicator is stopped here on the normal path and in the catch on failure,
                // while the progress bar below is hidden either way.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                // The exception detail is not shown; the user only gets a generic retry toast.
                Helpers.XFToast.ShortMessage("Unable to load data. Please try again");
            }
            // Runs after both the success path and the catch, so the bar never stays visible.
            progress.IsVisible = false;
        }

        /// <summary>
        /// Builds its request from the UserID in the application properties, not from
        /// searchRequest. A non-empty ByName filters the reply on the client side.
        /// </summary>
        public async void BindAccountList(ManageActivityRequest searchRequest, string ByName)
        {
            try
            {
                // Resets the header to the plain list title before loading, which drops any count
                // suffix left by an earlier call.
                Abs_radio.IsVisible = true;
                stc_account_list.IsVisible = true;
                lbl_account.Text = Strings.Account_list;
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                progress.IsVisible = true;
                await progress.ProgressTo(.9, 900, Easing.SpringIn);
                ManageActivityRequest request = new ManageActivityRequest()
                {
                    UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString()),
                };
                HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                HttpResponseMessage message = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_ACCOUNT_LIST, content);
                var resultJsonString = message.Content.ReadAsStringAsync().Result;
                // Stores the full reply in the field, so the row handlers can still find accounts
                // that the ByName filter hides.
                objResponse = JsonConvert.DeserializeObject<ManageAccountListResponse>(resultJsonString);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    if (ByName != "")
                    {
                        // Matching is a case-insensitive substring test on segment, organisation
                        // and contact name. For example, ByName "ab" matches organisation "Alabama
                        // Traders", because "AB" occurs in "ALABAMA TRADERS".
                        var accounts = objResponse.AccountDetails.Where(x =>
                        (x.SegmentName.ToUpper().Contains(ByName.ToUpper()) || x.AorganisationName.ToUpper().Contains(ByName.ToUpper()) ||
                         x.AcontactName.ToUpper().Contains(ByName.ToUpper()))).Select(x => new
                         {
                             AccountID = x.AccountID,
                             AcontactName = x.AcontactName,
                             AcontactNo = x.AcontactNo,
                             AemailId = x.AemailId,
                             AorganisationName = x.AorganisationName,
                             CityName = x.CityName,
                             GST = x.GST,
                             orderAccountIDType = x.orderAccountIDType,
                             ownerCategory = x.ownerCategory,
                             partnerId = x.partnerId,
                             resellerId = x.resellerId,
                             SegmentName = x.SegmentName,
                             StateName = x.StateName,
                             status = x.status,
                             TransferedDate = x.TransferedDate,
                             TransferredTo = x.TransferredTo,
                             VerticalName = x.VerticalName,
                             IsVisable = x.status == "Not Transferred" ? "true" : "false",
                             IsTransferred = x.status == "Transferred" ? "true" : "false",
                         }).OrderByDescending(x=>x.AccountID).ToList();
                        // The header counts only the matches; three hits give the title followed
                        // by " (3)".
                        if(accounts.Count > 0)
                        {
                            lvManage.ItemsSource = accounts;
                            st_norecord.IsVisible = false;
                            lbl_account.Text = $"{Strings.Account_list} ({accounts.Count})";
                        }
                        else
                        {
                            // Clearing ItemsSource removes rows left from an earlier search before
                            // the empty-state panel is shown.
                            lvManage.ItemsSource = null;
                            st_norecord.IsVisible = true;
                            Helpers.XFToast.ShortMessage("No Record found");
                        }
                    }
                    else
                    {
                        // The rows carry IsVisable and IsTransferred as the strings "true" or
                        // "false", taken from the exact status text. Any other status sets both to
                        // "false", and the rows are ordered newest first by descending AccountID.
                        var accounts = objResponse.AccountDetails.Select(x => new
                        {
                            AccountID = x.AccountID,
                            AcontactName = x.AcontactName,
                            AcontactNo = x.AcontactNo,
                            AemailId = x.AemailId,
                            AorganisationName = x.AorganisationName,
                            CityName = x.CityName,
                            GST = x.GST,
                            orderAccountIDType = x.orderAccountIDType,
                            ownerCategory = x.ownerCategory,
                            partnerId = x.partnerId,
                            resellerId = x.resellerId,
                            SegmentName = x.SegmentName,
                            StateName = x.StateName,
                            status = x.status,
                            TransferedDate = x.TransferedDate,
                            TransferredTo = x.TransferredTo,
                            VerticalName = x.VerticalName,
                            IsVisable = x.status == "Not Transferred" ? "true" : "false",
                            IsTransferred = x.status == "Transferred" ? "true" : "false",
                        }).OrderByDescending(x=>x.AccountID).ToList();
                        lvManage.ItemsSource = accounts;
                        // This branch does not check the count, so an empty reply still hides the
                        // empty-state panel and the title ends with " (0)".
                        st_norecord.IsVisible = false;
                        lbl_account.Text = $"{Strings.Account_list} ({objResponse.AccountDetails.Count})";
                    }
                }
                else
                {
                    // A non-success status leaves the previous ItemsSource in place and only shows
                    // the empty-state panel.
                    st_norecord.IsVisible = true;
                    Helpers.XFToast.ShortMessage("No Record found");
                }

                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                Helpers.XFToast.ShortMessage("Unable to load data. Please try again");
            }
            progress.IsVisible = false;
        }

        /// <summary>
        /// Checks the phone permission, asks for it when it is not granted, and dials the number in
        /// the image's BindingContext only when the final status is Granted.
        /// </summary>
        private async Task getUserPermissionAsync(Image picker)
        {
            try
            {
                var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Plugin.Permissions.Abstractions.Permission.Phone);
                if (status != PermissionStatus.Granted)
                {
                    // If the platform says a rationale is needed, the explanation alert is awaited
                    // before the system prompt appears.
                    if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Plugin.Permissions.Abstractions.Permission.Phone))
                    {
                        await DisplayAlert(Strings.Need_Call, Strings.Need_Call_Permission, Strings.OK);
                    }
                    // If the key is missing from the results, status keeps its earlier non-granted
                    // value and no call is made.
                    var results = await CrossPermissions.Current.RequestPermissionsAsync(new[] { Plugin.Permissions.Abstractions.Permission.Phone });
                    //Best practice to always check that the key exists
                    if (results.ContainsKey(Plugin.Permissions.Abstractions.Permission.Phone))
                        status = results[Plugin.Permissions.Abstractions.Permission.Phone];
                }
                if (status == PermissionStatus.Granted)
                {
                    DependencyService.Get<Interfaces.IPhoneCall>().MakeQuickCall(picker.BindingContext.ToString());
                }
                else if (status != PermissionStatus.Unknown)
                {
                    await DisplayAlert(Strings.Denied, Strings.Can_not_continue_try_again, Strings.OK);
                }
            }
            catch (Exception ex)
            {
                // Exceptions here are swallowed without any message to the user.
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Resets the filter values kept in Utils so this page starts without earlier selections.
        /// The dates match the 30-days-back to 60-days-ahead window that BindManage requests.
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
