/*
 * Validates the add-activity form and posts new competitor names for a page whose controls are
 * declared elsewhere in this partial class. IsValid runs its checks in a fixed order and stops at
 * the first failure, showing a toast and focusing the control at fault. Text drawn in red counts
 * as invalid, just like empty text. AddCompetitor posts a name when the device is online and
 * rebinds the competitor picker on success. ControlsVisible and ClearControl reset the page by
 * hiding optional sections, unchecking radios, clearing the shared attendee list and emptying
 * picker sources.
 */
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.InputKit.Shared.Controls;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.FilePicker;
using Plugin.FilePicker.Abstractions;

namespace QuadaRo
{
    public partial class AddActivity : ContentPage
    {
        /// <summary>
        /// Returns true only when no check fails. Because the checks form one else-if chain, each
        /// call shows at most one message, in order from activity type down to remarks. A check on
        /// an optional section applies only while that section's stack is visible.
        /// </summary>
        bool IsValid()
        {
            bool result = true;
            // A SelectedIndex of -1 means nothing has been picked yet in that picker.
            if (ddl_activity_type.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_activity_type);
                ddl_activity_type.Focus();
                result = false;
            }
            else if (stc_sub_activity.IsVisible && ddl_sub_activity.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_sub_activity);
                ddl_sub_activity.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_start_date.Text))
            {
                XFToast.ShortMessage(AlertStrings.Alert_start_date);
                edt_start_date.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_end_date.Text))
            {
                XFToast.ShortMessage(AlertStrings.Alert_end_date);
                edt_end_date.Focus();
                result = false;
            }
            else if (stc_partner.IsVisible && ddl_partner.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_Partner);
                ddl_partner.Focus();
                result = false;
            }
            else if (ddl_partner.SelectedIndex > -1 && ddl_reseller.SelectedIndex == -1 && stc_Reseller.IsVisible)
            {
                // Reached when a partner is chosen but the visible reseller picker has no
                // selection.
                XFToast.ShortMessage(AlertStrings.Alert_reseller);
                ddl_reseller.Focus();
                result = false;
            }
            else if (ddl_partner.SelectedIndex > -1 && ddl_account.SelectedIndex == -1 && stc_account.IsVisible)
            {
                // This check needs a partner to be chosen. The next branch covers the case where
                // the partner section is hidden.
                XFToast.ShortMessage(AlertStrings.Alert_Account);
                ddl_account.Focus();
                result = false;
            }
            else if (!stc_partner.IsVisible && ddl_account.SelectedIndex == -1 && stc_account.IsVisible)
            {
                // With the partner section hidden, an account is required on its own whenever the
                // account section shows.
                XFToast.ShortMessage(AlertStrings.Alert_Account);
                ddl_account.Focus();
                result = false;
            }
            else if (ddl_account.SelectedIndex > -1 && ddl_contact.SelectedIndex == -1 && stc_account.IsVisible)
            {
                // A contact is required only after an account has been picked, and only while the
                // account section is visible.
                XFToast.ShortMessage(AlertStrings.Alert_contact);
                ddl_contact.Focus();
                result = false;
            }
            else if (stc_newPartner.IsVisible && (string.IsNullOrEmpty(edt_organisation.Text) || edt_organisation.TextColor == Color.Red))
            {
                XFToast.ShortMessage(AlertStrings.Alert_orgainsation);
                edt_organisation.Focus();
                result= false;
            }
            else if (stc_newPartner.IsVisible && (string.IsNullOrEmpty(edt_ContactName.Text) || edt_ContactName.TextColor == Color.Red))
            {
                XFToast.ShortMessage(AlertStrings.Alert_contact_name);
                edt_ContactName.Focus();
                result = false;
            }
            else if (stc_newPartner.IsVisible && (string.IsNullOrEmpty(edt_emailid.Text) || edt_emailid.TextColor == Color.Red))
            {
                XFToast.ShortMessage(AlertStrings.Alert_emailid);
                edt_emailid.Focus();
                result = false;
            }
            else if (stc_newPartner.IsVisible && string.IsNullOrEmpty(edt_mobileno.Text))
            {
                // Empty and invalid mobile numbers get different messages. Empty is tested first,
                // so a field that is both empty and red shows the empty message.
                XFToast.ShortMessage(AlertStrings.Alert_mobile_no);
                edt_mobileno.Focus();
                result = false;
            }
            else if(stc_newPartner.IsVisible && edt_mobileno.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_valid_mobile_no);
                edt_mobileno.Focus();
                result = false;
            }
            else if (stc_other_activity.IsVisible && (string.IsNullOrEmpty(edt_other_subactivity.Text) || edt_other_subactivity.TextColor == Color.Red))
            {
                XFToast.ShortMessage(AlertStrings.Alert_sub_activity_name);
                edt_other_subactivity.Focus();
                result= false;
            }
            else if (stc_competitor.IsVisible && ddl_competitor.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_competitor);
                ddl_competitor.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_remarks.Text) || edt_remarks.TextColor == Color.Red)
            {
                // Remarks are checked whatever sections are visible, so every valid form needs
                // non-empty remarks that aren't shown in red.
                XFToast.ShortMessage(AlertStrings.Alert_remarks);
                edt_remarks.Focus();
                result = false;
            }
            return result;
        }
       
      /// <summary>
      /// The method is async void, so callers cannot await it or see its errors. Failures are
      /// reported only through the toasts inside it.
      /// </summary>
      public async void AddCompetitor(string name)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try {
                    var userIdResult = new UserIdResult();
                    userIdResult.CompetitorName = name;
                    // The body is a UserIdResult with only CompetitorName set, serialized as UTF-8
                    // JSON.
                    HttpContent transactionRequest = new StringContent(JsonConvert.SerializeObject(userIdResult), Encoding.UTF8, "application/json");

                    HttpResponseMessage message = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ADD_COMPETITOR, transactionRequest);
                    // .Result blocks until the response body has been read as a string.
                    var result = message.Content.ReadAsStringAsync().Result;
                    CommonResonse jObject = new CommonResonse();

                    jObject = JsonConvert.DeserializeObject<CommonResonse>(result);
                    // Upper-casing both sides makes the status comparison case-insensitive; a null
                    // Status would throw and be handled by the catch below.
                    if (jObject.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        XFToast.ShortMessage(jObject.Message);
                        // The picker is emptied before BindCompetitor fills it again, so the newly
                        // added name can appear.
                        ddl_competitor.ItemsSource = null;
                        BindCompetitor();
                    }
                    else
                    {
                        // For a non-success status, the server's own message is shown and the
                        // picker is left unchanged.
                        XFToast.ShortMessage(jObject.Message);

                    }
                }
                catch (Exception ex)
                {
                    // Any exception, including a failed request or bad JSON, ends up here and its
                    // message is shown to the user.
                    string Msg = ex.Message.ToString();
                    XFToast.ShortMessage(Msg);
                }
                
            }
            else
            {
                // When offline, no request is made and only a no-internet toast appears.
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);
            }
        }
        
        private void keyFocus()
        {
        }

        /// <summary>
        /// Hides every optional section and unchecks the three radio buttons. IsValid skips checks
        /// for hidden sections, so after this call only the always-required fields are checked.
        /// </summary>
        private void ControlsVisible()
        {
            stc_radiolist.IsVisible = false;
            stc_Lead.IsVisible = false;
            stc_partner.IsVisible = false;
            stc_Reseller.IsVisible = false;
            stc_account.IsVisible = false;
            stc_contact.IsVisible = false;
            stc_other_activity.IsVisible = false;
            stc_competitor.IsVisible = false;
            stc_newPartner.IsVisible = false;
            stc_enents.IsVisible = false;
            stc_address.IsVisible = false;
            lbl_selected_attendees.IsVisible = false;
            Clear_attendees.IsVisible = false;
            radP.IsChecked = false;
            radS.IsChecked = false;
            radC.IsChecked = false;
            // Replaces the shared Utils.UpdatedVMLists with a new empty collection, which drops
            // any attendees chosen earlier.
            Utils.UpdatedVMLists = new ObservableCollection<AdditionalAttendeesVMNewList>();
        }
        /// <summary>
        /// Nulls the item source of each dependent picker.
        /// </summary>
        private void ClearControl()
        {
            ddl_lead.ItemsSource = null;
            ddl_reseller.ItemsSource = null;
            ddl_partner.ItemsSource = null;
            ddl_account.ItemsSource = null;
            ddl_contact.ItemsSource = null;
            ddl_competitor.ItemsSource = null;
            ddl_event.ItemsSource = null;

        }
    }
}
