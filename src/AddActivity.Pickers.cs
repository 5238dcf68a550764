/*
 * Drives the cascading pickers of the add-activity page and submits the finished form. Choosing a
 * sub-type shows or hides form sections and reloads partners. Choosing a partner resets and
 * reloads the lead, reseller, event and account lists; a reseller can also reload accounts, and an
 * account reloads contacts. Each Bind method posts a JSON body to one endpoint, fills one picker
 * and toggles its own activity indicator, and callers never await them, so several loads can run
 * at once. Submit reads every picker that has a selection into one request object and posts it.
 */
using Plugin.Connectivity;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;

namespace QuadaRo
{
    public partial class AddActivity : ContentPage
    {

        /// <summary>
        /// Runs when the sub-type picker changes. The partner list is cleared and reloaded and the
        /// attendees button is shown before the index check, so these steps run even for -1. For a
        /// real selection, ControlsVisible runs before the A_ID branch, so the branch can override
        /// any visibility it sets.
        /// </summary>
        private void OnSubActivityChange(Object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            ddl_partner.ItemsSource = null;
            Add_Attendees.IsVisible = true;
            BindPartenr();
            if (selectedIndex != -1)
            {
                SubActivity ss = (SubActivity)picker.ItemsSource[selectedIndex];
                ControlsVisible();
                // radS is shown for every selected sub-type; only the A_ID 18 branch hides it
                // again.
                radS.IsVisible = true;
                // Example: A_ID 1 shows the partner and lead sections. An A_ID with no branch
                // here, such as 11, 12 or 15, gets only what ControlsVisible and the lines above
                // set.
                if (ss.A_ID == 1)
                {
                    stc_partner.IsVisible = true;
                    stc_Lead.IsVisible = true;
                }
                else if (ss.A_ID == 2)
                {
                    stc_Reseller.IsVisible = true;
                    stc_Lead.IsVisible = true;
                    stc_partner.IsVisible = true;
                    // The lead, reseller and partner items are emptied so no list from an earlier
                    // choice stays on screen; lead and reseller fill again once a partner is
                    // picked in OnPartnerChange.
                    ddl_lead.ItemsSource = null;
                    ddl_reseller.ItemsSource = null;
                    ddl_partner.ItemsSource = null;
                }
                else if (ss.A_ID == 3)
                {
                    // Lead items are emptied while the partner section is hidden; the lead picker
                    // is filled only through OnPartnerChange.
                    ddl_lead.ItemsSource = null;
                    stc_Lead.IsVisible = true;
                    stc_partner.IsVisible = false;
                    stc_Reseller.IsVisible = false;
                    stc_radiolist.IsVisible = true;
                }
                else if (ss.A_ID == 13 || ss.A_ID == 9)
                {
                    stc_partner.IsVisible = false;
                    stc_Reseller.IsVisible = false;
                    stc_radiolist.IsVisible = true;
                }
                else if (ss.A_ID == 14)
                {
                    // BindCompetitor is called only from here, so this branch is what fills
                    // ddl_competitor, which Submit reads when it has a selection.
                    stc_competitor.IsVisible = true;
                    BindCompetitor();
                }
                else if (ss.A_ID == 7)
                {
                    stc_partner.IsVisible = true;
                }
                else if (ss.A_ID == 8)
                {
                    stc_partner.IsVisible = true;
                    stc_Reseller.IsVisible = true;
                }
                else if (ss.A_ID == 4 || ss.A_ID == 6)
                {
                    stc_newPartner.IsVisible = true;
                }
                else if (ss.A_ID == 5)
                {
                    stc_newPartner.IsVisible = true;
                    stc_partner.IsVisible = true;
                    stc_address.IsVisible = true;
                }
                else if (ss.A_ID == 16 || ss.A_ID == 17 || ss.A_ID == 19)
                {
                    stc_partner.IsVisible = true;
                    stc_enents.IsVisible = true;
                }
                else if (ss.A_ID == 18)
                {
                    stc_enents.IsVisible = true;
                    stc_radiolist.IsVisible = true;
                    radS.IsVisible = false;
                }
                else if (ss.A_ID == 10 || ss.A_ID == 21 || ss.A_ID == 22 || ss.A_ID == 23 || ss.A_ID == 20)
                {
                    // The attendee controls are hidden and the shared list is reset to empty.
                    // Submit attaches attendees only when lbl_selected_attendees is visible and
                    // the list has items, so these sub-types send none.
                    Add_Attendees.IsVisible = false;
                    lbl_selected_attendees.IsVisible = false;
                    Utils.UpdatedVMLists = new ObservableCollection<AdditionalAttendeesVMNewList>();
                }
            }
        }

        /// <summary>
        /// Runs when a partner is picked; an index of -1 does nothing.
        /// </summary>
        private void OnPartnerChange(Object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            if (selectedIndex != -1)
            {
                Partenr ss = (Partenr)picker.ItemsSource[selectedIndex];
                // With no sub-type selected, s stays null and no sub-type specific load runs.
                SubActivity s = ddl_sub_activity.SelectedIndex > -1 ? (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex] : null;
                // Dependent selections are reset because Submit sends every picker whose index is
                // above -1. Without the reset, a choice made under the previous partner would be
                // sent with the new one.
                ddl_reseller.SelectedIndex = -1;
                ddl_lead.SelectedIndex = -1;
                ddl_event.SelectedIndex = -1;
                ddl_account.SelectedIndex = -1;
                ddl_contact.SelectedIndex = -1;
                // The lead and reseller loads start without being awaited, and each fills its
                // picker whenever its own response arrives.
                BindLead(ss.PartnerID, 2);
                BindReseller(ss.PartnerID);
                // Loads events for the signed-in user, except for sub-types 16, 17 and 19 with
                // radP unchecked, where only the partner-scoped load below runs.
                bool partnerEvents = !radP.IsChecked && s != null && (s.A_ID == 16 || s.A_ID == 17 || s.A_ID == 19);
                if (!partnerEvents)
                {
                    BindEvents(Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), 5);
                }
                // Example: sub-type 17 with radP unchecked makes partnerEvents true, so only
                // BindEvents(partner ID, 2) runs. With radP checked, user events load and accounts
                // are fetched for the partner.
                if (radP.IsChecked)
                {
                    BindAccount(ss.PartnerID, UserTypeID);
                }
                else
                {
                    if (partnerEvents)
                    {
                        BindEvents(ss.PartnerID, 2);
                    }
                }
            }
        }

        /// <summary>
        /// Loads accounts for the chosen reseller only while radS is checked; otherwise the account
        /// picker keeps its items.
        /// </summary>
        private void OnResellerChange(Object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            if (selectedIndex != -1)
            {
                Reseller ss = (Reseller)picker.ItemsSource[selectedIndex];
                if (radS.IsChecked)
                {
                    BindAccount(ss.id, UserTypeID);
                }
            }
        }

        /// <summary>
        /// Picking an account loads that account's contacts, which completes the partner, account
        /// and contact chain.
        /// </summary>
        private void OnAccountChange(Object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            if (selectedIndex != -1)
            {
                AccountList ss = (AccountList)picker.ItemsSource[selectedIndex];
                BindContact(ss.CustomerID);
            }
        }

        /// <summary>
        /// Every Bind method follows the same pattern. Offline, it shows a toast and sends nothing.
        /// Online, it shows its indicator, posts, and replaces the picker's items only when Status
        /// equals Strings.success, ignoring case. Any exception is caught and dropped, and the
        /// indicator is hidden after the try either way, so a failed load leaves the previous items
        /// in place. This one posts an empty UserIdResult.
        /// </summary>
        public async void BindCompetitor()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator7.IsVisible = true;
                    indicator7.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new UserIdResult { });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.COMPETITORLIST, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    CompetitorResponse ss = new CompetitorResponse();
                    ss = JsonConvert.DeserializeObject<CompetitorResponse>(rawResponse);
                    // Both sides are upper-cased so the match ignores case; any other status
                    // leaves the competitor picker unchanged.
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_competitor.ItemsSource = ss.CompetaitorsDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator7.IsVisible = false;
                indicator7.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }
        /// <summary>
        /// Fills contacts for one account; the customer ID travels in the request's accountId
        /// field.
        /// </summary>
        public async void BindContact(int CustomerID )
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator6.IsVisible = true;
                    indicator6.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new UserIdResult { accountId = CustomerID });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.CONTACTLIST, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    ContactResponse ss = new ContactResponse();
                    ss = JsonConvert.DeserializeObject<ContactResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_contact.ItemsSource = ss.ContactsDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator6.IsVisible = false;
                indicator6.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }
        /// <summary>
        /// Fills the account picker. Callers pass either a partner ID or a reseller ID as userId,
        /// together with the page's UserTypeID.
        /// </summary>
        public async void BindAccount(int userId,int userTypeId)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator5.IsVisible = true;
                    indicator5.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new UserIdResult { userId = userId,userTypeId = userTypeId });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACCOUNTLIST, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    AccountResponse ss = new AccountResponse();
                    ss = JsonConvert.DeserializeObject<AccountResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_account.ItemsSource = ss.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator5.IsVisible = false;
                indicator5.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }

        /// <summary>
        /// Fills resellers for a partner; the request body is a Partenr carrying only PartnerID.
        /// </summary>
        public async void BindReseller(int PartnerID)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator4.IsVisible = true;
                    indicator4.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new Partenr { PartnerID = PartnerID });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.RESELLER, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    ResellerResponse ss = new ResellerResponse();
                    ss = JsonConvert.DeserializeObject<ResellerResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_reseller.ItemsSource = ss.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator4.IsVisible = false;
                indicator4.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }

        /// <summary>
        /// Fills events filtered by the currently selected sub-type as well as the given ID and
        /// type.
        /// </summary>
        public async void BindEvents(int UserId, int userTypeId)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator8.IsVisible = true;
                    indicator8.IsRunning = true;

                    // A sub-type must be selected. With index -1, the indexer throws, the catch
                    // drops the exception, and the event picker keeps its items.
                    var subactivity = (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex];
                    var json = JsonConvert.SerializeObject(new UserIdResult { userId = UserId, userTypeId = userTypeId, subActivityTypeID = subactivity.A_ID });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.EVENTSLIST, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    EventsResponse ss = new EventsResponse();
                    ss = JsonConvert.DeserializeObject<EventsResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_event.ItemsSource = ss.EventDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator8.IsVisible = false;
                indicator8.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }
        /// <summary>
        /// Fills leads; OnPartnerChange passes the partner ID as UserId with type 2.
        /// </summary>
        public async void BindLead(int UserId, int userTypeId)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator3.IsVisible = true;
                    indicator3.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new UserIdResult { userId = UserId, userTypeId = userTypeId });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.LEAD, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    LeadResponse ss = new LeadResponse();
                    ss = JsonConvert.DeserializeObject<LeadResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_lead.ItemsSource = ss.LeadDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator3.IsVisible = false;
                indicator3.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }

        /// <summary>
        /// Fills partners for the signed-in user, read from
        /// Application.Current.Properties["UserID"]. A missing or non-numeric value throws inside
        /// the try, and the list stays unchanged.
        /// </summary>
        public async void BindPartenr()
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator2.IsVisible = true;
                    indicator2.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new UserIdResult { userId = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()) });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PARTNER, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    PartenrResponse ss = new PartenrResponse();
                    ss = JsonConvert.DeserializeObject<PartenrResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_partner.ItemsSource = ss.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator2.IsVisible = false;
                indicator2.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }
        /// <summary>
        /// Fills the sub-type picker for one activity type, whose ID is sent as ActivityTypeID.
        /// </summary>
        public async void SubActivity(int ActivityId)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator1.IsVisible = true;
                    indicator1.IsRunning = true;
                    var json = JsonConvert.SerializeObject(new ActivityType { ActivityTypeID = ActivityId });
                    HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.SUB_ACTIVITY, httpContent);
                    var rawResponse = response.Content.ReadAsStringAsync().Result;
                    SubActivityResponse ss = new SubActivityResponse();
                    ss = JsonConvert.DeserializeObject<SubActivityResponse>(rawResponse);
                    if (ss.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_sub_activity.ItemsSource = ss.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
                indicator1.IsVisible = false;
                indicator1.IsRunning = false;
            }
            else { XFToast.ShortMessage(AlertStrings.Error_no_enternet); }
        }
        /// <summary>
        /// Gathers every picker that has a selection into one request and posts it. The loader
        /// popup is pushed first and popped after the response is read; if an exception is
        /// thrown before that, the catch pops it.
        /// </summary>
        public async void Submit()
        {
            // Example: a parse failure after the post leaves this flag true, so the catch pops the
            // loader. A failure after the pop leaves it false, so nothing is popped twice.
            bool loaderOpen = false;
            try
            {
                await Navigation.PushPopupAsync(new CustomLoaderPopup());
                loaderOpen = true;
                AddActivityRequest ss = new AddActivityRequest();
                // The activity type is read without an index check, so a selection must exist.
                // With none, the indexer throws into the catch, which closes the loader and toasts
                // the message.
                var ActivityType = (ActivityType)ddl_activity_type.ItemsSource[ddl_activity_type.SelectedIndex];
                ss.activityTypeId = ActivityType.ActivityType_Id;
                // AccountType is sent only for a positive radio ID; zero or a negative value
                // leaves it null.
                if (endcustomerRadioId > 0)
                {
                    ss.AccountType = endcustomerRadioId;
                }
                // Each optional picker adds its ID only when it has a selection; otherwise the
                // matching field stays null.
                if (ddl_sub_activity.SelectedIndex > -1)
                {
                    var subActivity = (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex];
                    ss.subActivityTypeId = subActivity.A_ID;
                }
                if (ddl_partner.SelectedIndex > -1)
                {
                    var partner = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                    ss.partnerId = partner.PartnerID;
                }
                if (ddl_lead.SelectedIndex > -1)
                {
                    var lead = (Lead)ddl_lead.ItemsSource[ddl_lead.SelectedIndex];
                    ss.leadId = lead.Lead_ID;
                }
                if (ddl_reseller.SelectedIndex > -1)
                {
                    var reseller = (Reseller)ddl_reseller.ItemsSource[ddl_reseller.SelectedIndex];
                    ss.resellerId = reseller.id;
                }
                if (ddl_account.SelectedIndex > -1)
                {
                    var account = (AccountList)ddl_account.ItemsSource[ddl_account.SelectedIndex];
                    ss.accountId = account.CustomerID;
                }
                if (ddl_contact.SelectedIndex > -1)
                {
                    var Contact = (ContactList)ddl_contact.ItemsSource[ddl_contact.SelectedIndex];
                    ss.contactId = Contact.Contact_ID;
                }
                if (ddl_competitor.SelectedIndex > -1)
                {
                    var Competitor = (Competitor)ddl_competitor.ItemsSource[ddl_competitor.SelectedIndex];
                    ss.competitorId = Competitor.CompetitorId;
                }
                if (ddl_event.SelectedIndex > -1)
                {
                    var Events = (Events)ddl_event.ItemsSource[ddl_event.SelectedIndex];
                    ss.eventId = Events.ID;
                }
                // Entry texts are copied whenever they are non-null, blank ones included.
                if (edt_other_subactivity.Text != null)
                {
                    ss.SubActivityName = edt_other_subactivity.Text;
                }
                if (edt_organisation.Text != null)
                {
                    ss.PRorganisationName = edt_organisation.Text;
                }
                if (edt_ContactName.Text != null)
                {
                    ss.PRName = edt_ContactName.Text;
                }
                if (edt_emailid.Text != null)
                {
                    ss.PREmailID = edt_emailid.Text;
                }
                if (edt_mobileno.Text != null)
                {
                    ss.PRContactNo = edt_mobileno.Text;
                }
                // Attendees are sent only when the shared list exists, has items and its label is
                // visible. Sub-types that hide the label therefore send none.
                if (Utils.UpdatedVMLists != null && lbl_selected_attendees.IsVisible == true
                    && Utils.UpdatedVMLists.Count > 0)
                {
                    ss.AdditionalAttendeesVMNewList = Utils.UpdatedVMLists;
                }

                // Address and remarks are assigned as they are, so a null text gives a null field.
                ss.PRAddress = edt_address.Text;
                // Each date joins the stored date's string form with the first five characters of
                // the time picker's TimeSpan. For example, 09:05:00 becomes "09:05".
                ss.startDate = Convert.ToString(SelectedStartDate) + " " + Convert.ToString(txt_start_time.Time).Substring(0, 5);
                ss.endDate = Convert.ToString(SelectedEndDate) + " " + Convert.ToString(txt_end_time.Time).Substring(0, 5);
                // Every request carries status 0, and CreatedBy comes from the same stored UserID
                // that the partner load uses.
                ss.status = 0;
                ss.remarks = edt_remarks.Text;
                ss.CreatedBy = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                var json = JsonConvert.SerializeObject(ss);
                HttpContent httpContent = new StringContent(json, Encoding.UTF8, "application/json");

                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ADD_ACTIVITY, httpContent);
                var rawResponse = response.Content.ReadAsStringAsync().Result;
                CommonResonse Response = new CommonResonse();
                Response = JsonConvert.DeserializeObject<CommonResonse>(rawResponse);
                // The loader is popped before the status check so it closes on both outcomes.
                await Navigation.PopPopupAsync();
                loaderOpen = false;
                if (Response.Status.ToUpper() == Strings.success.ToUpper())
                {
                    XFToast.ShortMessage(Response.Message);
                    // These shared Utils values are set before the page is popped, so they are
                    // already in place when navigation returns.
                    Utils.Add_Activity = "ADD";
                    Utils.Type = 1;
                    await Navigation.PopAsync();
                }
                else
                {
                    // A non-success status keeps the page open and shows the server's message.
                    XFToast.ShortMessage(Response.Message);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // The loader is popped only if the flag shows it is still on screen; the exception
                // text is then shown as a toast.
                if (loaderOpen)
                {
                    await Navigation.PopPopupAsync();
                }
                XFToast.ShortMessage(ex.Message);
            }
        }


        /// <summary>
        /// Submit is async void and is not awaited, so this handler returns as soon as Submit
        /// reaches its first await.
        /// </summary>
        private void Save_Clicked(object sender, EventArgs e)
        {
            if (IsValid() == true)
            {
                Submit();
            }

        }

    }
}
