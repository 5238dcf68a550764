/*
 * Lets the user pick a partner, and optionally one of that partner's resellers, then posts a
 * transfer for the given account id and refreshes the list that opened the popup. The constructor
 * starts loading the partner picker, and each partner change reloads the reseller picker for that
 * partner. The two radio handlers show or hide the reseller row, and IsValid requires a reseller
 * only while that row is visible. On save, a TransferAccount is built from the stored account id,
 * the UserID app property and the picker selections, then posted; on success the list graph
 * redraws and the popup closes.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using QuadaRo.Helpers;
using QuadaRo.viewModel;

using Plugin.Connectivity;

using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Services;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountTransferPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        int AccountID;
        /// <summary>
        /// Kept so a successful transfer can call showListView on the list that opened this popup.
        /// </summary>
        ManageAccountListGraph AccountList;
        public AccountTransferPopup(ManageAccountListGraph accountListGraph, int accountId)
        {

            InitializeComponent();
            // BindPartenr is async void, so when connected it returns at its first await and the
            // partner picker fills in later, after the fields below are set.
            BindPartenr();
            AccountID = accountId;
            AccountList = accountListGraph;

        }

        /// <summary>
        /// Clearing the partner choice stops a partner picked in the other mode from being carried
        /// into this one.
        /// </summary>
        private async void radS_Checked(object sender, EventArgs e)
        {
            stc_Reseller.IsVisible = true;
            ddl_partner.SelectedIndex = -1;
        }

        /// <summary>
        /// Partner-only mode hides the reseller row and drops its items, so IsValid skips the
        /// reseller check.
        /// </summary>
        private async void radP_Checked(object sender, EventArgs e)
        {
            stc_Reseller.IsVisible = false;
            ddl_partner.SelectedIndex = -1;
            ddl_reseller.ItemsSource = null;
        }

        private async void OnSaveClick(object sender, EventArgs args)
        {
            if (IsValid())
            {
                var transferAccount = new TransferAccount();
                // The user id comes from the app-wide Properties store; a missing key throws here,
                // outside the try block.
                transferAccount.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                transferAccount.AccountID = AccountID;

              
                // IsValid has already required a partner, so this branch always runs after
                // validation passes.
                if (ddl_partner.SelectedIndex > -1)
                {
                    var val = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                    transferAccount.partnerId = val.PartnerID;
                }

                // Each partner change resets the reseller selection, and in partner-only mode the
                // hidden picker can't be chosen, so resellerId is normally left unset there.
                if (ddl_reseller.SelectedIndex > -1)
                {
                    var val = (Reseller)ddl_reseller.ItemsSource[ddl_reseller.SelectedIndex];
                    transferAccount.resellerId = val.id;
                }

                try
                {
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(transferAccount), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACCOUNT_TRANSFER, content);
                    // The body is read by blocking on Result once the awaited post has returned.
                    var result = response.Content.ReadAsStringAsync().Result;

                    CommonResonse commonResponse = new CommonResonse();
                    commonResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<CommonResonse>(result);

                    // Both sides are upper-cased so the status match ignores case; a null Status
                    // throws and is reported by the catch below.
                    if (commonResponse.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        // The list is refreshed before the popup closes, so the caller shows the
                        // transferred account's new owner.
                        AccountList.showListView();
                        XFToast.ShortMessage(commonResponse.Message);
                        await Navigation.PopPopupAsync();
                    }
                    else
                    {
                        XFToast.ShortMessage(commonResponse.Message);
                    }
                }
                catch (Exception e)
                {
                    // Any failure in posting, reading or parsing shows the exception text, and the
                    // popup stays open for another try.
                    XFToast.ShortMessage(e.Message);
                }

            }
        }


        #region Overrides

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Records this screen view for analytics each time the popup appears.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Transfer Account", "Prime CRM Transfer Account");

        }

        /// <summary>
        /// These overrides only call the base popup behaviour.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();
        }

        protected override void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
        }

        protected override Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }

        protected override Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return base.OnBackgroundClicked();
        }
        #endregion
        #region Validation

        /// <summary>
        /// Stops at the first failed check, showing a toast and focusing the picker that needs a
        /// choice. For example, with a partner chosen, the reseller row visible and no reseller
        /// picked, it shows Alert_reseller and returns false.
        /// </summary>
        bool IsValid()
        {
            bool valid = true;
            if (ddl_partner.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Partner);
                ddl_partner.Focus();
                valid = false;
                return valid;

            }

            // The reseller check applies only in the mode where radS has made the row visible.
            if (stc_Reseller.IsVisible)
            {
                if (ddl_reseller.SelectedIndex == -1)
                {
                    XFToast.ShortMessage(AlertStrings.Alert_reseller);
                    ddl_reseller.Focus();
                    valid = false;
                    return valid;
                }

            }

            return valid;
        }
        #endregion



        /// <summary>
        /// The reseller list is cleared first so that resellers of the previous partner can't be
        /// submitted with the new one.
        /// </summary>
        private void OnPartnerChange(object sender, EventArgs e)
        {
            var pickerPartner = (Picker)sender;
            ddl_reseller.ItemsSource = null;
            ddl_reseller.SelectedIndex = -1;
            int selectedIndex = pickerPartner.SelectedIndex;
            // An index of -1 comes from the radio handlers resetting the partner, and then no
            // reseller request is made.
            if (selectedIndex != -1)
            {
                Partenr val = (Partenr)pickerPartner.ItemsSource[selectedIndex];
                BindReseller(val.PartnerID);

            }
        }

        #region Service Call
        /// <summary>
        /// Posts the current user id and fills the partner picker with the reply's
        /// ActivityTypeDetails, but only when the status reads success.
        /// </summary>
        public async void BindPartenr()
        {

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var userId = new UserIdResult
                    {
                        userId = Convert.ToInt32(Application.Current.Properties["UserID"].ToString())
                    };
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(userId), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PARTNER, content);
                    var result = response.Content.ReadAsStringAsync().Result;


                    PartenrResponse getPartnerList = new PartenrResponse();
                    getPartnerList = Newtonsoft.Json.JsonConvert.DeserializeObject<PartenrResponse>(result);

                    if (getPartnerList.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_partner.ItemsSource = getPartnerList.ActivityTypeDetails;
                    }
                }

                catch (Exception e)
                {
                    // The exception text is discarded, so a failed load leaves the partner picker
                    // empty without telling the user.
                    e.Message.ToString();
                }
            }
            else
            {
                // With no connection nothing is requested and the partner picker stays empty.
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);

            }
        }

        /// <summary>
        /// Sends a Partenr object carrying only PartnerID, and uses the reply's ActivityTypeDetails
        /// as the reseller items.
        /// </summary>
        public async void BindReseller(int PartnerID)
        {

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var partner = new Partenr
                    {
                        PartnerID = PartnerID,
                    };
                    var content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(partner), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.RESELLER, content);
                    var result = response.Content.ReadAsStringAsync().Result;


                    ResellerResponse getPartnerList = new ResellerResponse();
                    getPartnerList = Newtonsoft.Json.JsonConvert.DeserializeObject<ResellerResponse>(result);

                    // On a non-success status the reseller list stays empty, as it was cleared on
                    // the partner change.
                    if (getPartnerList.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_reseller.ItemsSource = getPartnerList.ActivityTypeDetails;
                    }
                }

                catch (Exception e)
                {
                    // Errors are swallowed here too, leaving the reseller picker cleared from the
                    // partner change.
                    e.Message.ToString();
                }
            }
            else
            {
                // Offline, the reseller picker stays cleared, so in reseller mode IsValid blocks
                // saving until a reload succeeds.
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);

            }
        }
        #endregion
    }
}
