/*
 * Drives a form page for recording an activity. The constructor loads activity types and partners
 * from the web API and seeds the date and time pickers. The user then picks an activity type,
 * which loads its sub-activities, and one of three customer-kind radios, which sets a user-type
 * id, shows or hides the partner, reseller, lead, account and contact sections and rebinds lists.
 * Date entries hand their focus to date pickers, and each selection is written back both as
 * display text and as a day/month/year string. Static Utils fields carry flags and the attendee
 * list between this page and the pages it pushes, and OnAppearing consumes and resets those flags.
 */
using Plugin.Connectivity;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System.Timers;
using System.Net.Http.Headers;
using Application = Xamarin.Forms.Application;
using Button = Xamarin.Forms.Button;
using Image = Xamarin.Forms.Image;

namespace QuadaRo

{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddActivity : ContentPage

    {
        /// <summary>
        /// Set by the radio handlers: endcustomerRadioId is 1, 2 or 3 for radP, radS and radC, and
        /// UserTypeID is 2, 5 or 0 respectively; UserTypeID is passed on to BindAccount.
        /// </summary>
        int endcustomerRadioId, UserTypeID;
        private ActivityTypeResponse objActivity = new ActivityTypeResponse();
        private StateResponse objState = new StateResponse();
        private CityResponse objCity = new CityResponse();
        /// <summary>
        /// Self-reference assigned in the constructor and handed to AddCompetitorPopup, giving the
        /// popup a reference to this page.
        /// </summary>
        AddActivity context;

        /// <summary>
        /// Two formats for one date: DisplayFormat (two-digit day, abbreviated month name,
        /// four-digit year) fills the entry text, while Format (two-digit day/month/four-digit
        /// year) is stored in SelectedStartDate and SelectedEndDate by the DateSelected handlers.
        /// </summary>
        private string DisplayFormat = "dd MMM yyyy";
        private string Format = "dd/MM/yyyy";
        /// <summary>
        /// Hold Format strings after a picker selection, but the focus, tap and unfocus handlers
        /// copy the entry's display-format text into them instead.
        /// </summary>
        private string SelectedStartDate, SelectedEndDate;

        public AddActivity()
        {

            InitializeComponent();
            context = this;
            keyFocus();
            BindActivityType();
            BindPartenr();
            // Starts each new page with an empty shared attendee list; OnAppearing counts it and
            // AttendeesClear_Click empties it.
            Utils.UpdatedVMLists = new ObservableCollection<AdditionalAttendeesVMNewList>();

            txt_start_date.Date = DateTime.Now;
            txt_end_Date.Date = DateTime.Now;
            txt_start_time.Time = DateTime.Now.TimeOfDay;
            // The end time starts ten minutes after the current hour and minute, dropping seconds;
            // from 23:50 it wraps past midnight (23:55 gives 00:05).
            txt_end_time.Time = new TimeSpan(DateTime.Now.AddMinutes(10).Hour, DateTime.Now.AddMinutes(10).Minute, 0);

            // The entries start blank so the Unfocused handlers can tell that no date has been
            // chosen yet and fill in today.
            edt_start_date.Text = "";
            edt_end_date.Text = "";
            var date = new DateTime(2019, 4, 1);
            txt_start_date.MinimumDate = date;
            txt_end_Date.MinimumDate = date;
        }

        /// <summary>
        /// Moves focus from the entry to the start DatePicker and clears the end-date text, so an
        /// end date has to be chosen again after the start changes. If a start date exists, the end
        /// picker's MinimumDate is raised to it; Convert.ToDateTime parses the display text using
        /// the current culture.
        /// </summary>
        private void StartDate_Focused(object sender, FocusEventArgs e)
        {
            edt_start_date.Unfocus();
            txt_start_date.Focus();
            edt_end_date.Text = "";
            if (!string.IsNullOrEmpty(edt_start_date.Text))
            {
                edt_start_date.Text =edt_start_date.Text;
                SelectedStartDate = edt_start_date.Text;
                txt_end_Date.MinimumDate = Convert.ToDateTime(edt_start_date.Text);
            }
        }
        /// <summary>
        /// Tap-gesture counterpart of StartDate_Focused, with the same steps.
        /// </summary>
        private void Handle_Tapped_Start_Date(object sender, EventArgs e)
        {
            edt_start_date.Unfocus();
            txt_start_date.Focus();
            edt_end_date.Text = "";
            if (!string.IsNullOrEmpty(edt_start_date.Text))
            {
                edt_start_date.Text =edt_start_date.Text;
                SelectedStartDate = edt_start_date.Text;
                txt_end_Date.MinimumDate = Convert.ToDateTime(edt_start_date.Text);
            }
        }

        /// <summary>
        /// Fires when the start picker's value changes; writes the display text to the entry and
        /// the Format string to SelectedStartDate.
        /// </summary>
        private void StartDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            edt_start_date.Text = Convert.ToString(e.NewDate.ToString(DisplayFormat));
            SelectedStartDate = e.NewDate.ToString(Format);
        }

        /// <summary>
        /// When focus leaves and the entry is still blank, today's date is filled in both formats
        /// and becomes the end picker's minimum.
        /// </summary>
        private void StartDate_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(edt_start_date.Text))
            {
                edt_start_date.Text = Convert.ToString(DateTime.Now.ToString(DisplayFormat));
                SelectedStartDate = Convert.ToString(DateTime.Now.ToString(Format));
                txt_end_Date.MinimumDate = Convert.ToDateTime(edt_start_date.Text);
            }
        }

        /// <summary>
        /// Hands focus to the end DatePicker and reapplies the start date as its minimum. When the
        /// end text parses to the same day as the start text, the end text and SelectedEndDate both
        /// take the start's text.
        /// </summary>
        private void EndDate_Focused(object sender, FocusEventArgs e)
        {
            edt_end_date.Unfocus();
            txt_end_Date.Focus();
            if (!string.IsNullOrEmpty(edt_start_date.Text))
            {
                txt_end_Date.MinimumDate = Convert.ToDateTime(edt_start_date.Text);
            }
            if (!string.IsNullOrEmpty(edt_end_date.Text) && !string.IsNullOrEmpty(edt_start_date.Text) && Convert.ToDateTime(edt_end_date.Text) == Convert.ToDateTime(edt_start_date.Text))
            {
                edt_end_date.Text = edt_start_date.Text;
                SelectedEndDate = edt_start_date.Text;
            }
        }
        /// <summary>
        /// Tap-gesture counterpart of EndDate_Focused, with the same steps.
        /// </summary>
        private void Handle_Tapped_End_Date(object sender, EventArgs e)
        {
            edt_end_date.Unfocus();
            txt_end_Date.Focus();
            if (!string.IsNullOrEmpty(edt_start_date.Text))
            {
                txt_end_Date.MinimumDate = Convert.ToDateTime(edt_start_date.Text);
            }
            if (!string.IsNullOrEmpty(edt_end_date.Text) && !string.IsNullOrEmpty(edt_start_date.Text) && Convert.ToDateTime(edt_end_date.Text) == Convert.ToDateTime(edt_start_date.Text))
            {
                edt_end_date.Text = edt_start_date.Text;
                SelectedEndDate = edt_start_date.Text;
            }
        }

        /// <summary>
        /// Mirrors StartDate_DateSelected for the end date.
        /// </summary>
        private void EndDate_DateSelected(object sender, DateChangedEventArgs e)
        {
            edt_end_date.Text = Convert.ToString(e.NewDate.ToString(DisplayFormat));
            SelectedEndDate = e.NewDate.ToString(Format);
        }

        /// <summary>
        /// With no end text, the end defaults to the start's text (the same day) when a start
        /// exists, otherwise to today in display form; in that last case SelectedEndDate is left
        /// unchanged.
        /// </summary>
        private void EndDate_Unfocused(object sender, FocusEventArgs e)
        {
            if (string.IsNullOrEmpty(edt_end_date.Text))
            {
                if (!string.IsNullOrEmpty(edt_start_date.Text))
                {
                    edt_end_date.Text = edt_start_date.Text;
                    SelectedEndDate = edt_start_date.Text;
                }
                if (string.IsNullOrEmpty(edt_start_date.Text))
                {
                    edt_end_date.Text = Convert.ToString(DateTime.Now.ToString(DisplayFormat));
                }
            }
        }

        /// <summary>
        /// Runs each time the page becomes visible, including on return from pushed pages. A
        /// Utils.Add_Contact value of "ADD" triggers an account reload: radS and radP both use the
        /// selected partner's id, while radC uses the stored UserID property. Both flags are reset
        /// at the end, so a reload happens only on the first appearance after a flag is set.
        /// </summary>
        protected override async void OnAppearing()
        {
            if (Utils.Add_Contact == "ADD")
            {
                // Clearing both sources first drops stale account and contact choices before the
                // reload.
                ddl_account.ItemsSource = null;
                ddl_contact.ItemsSource = null;
                if (radS.IsChecked == true)
                {
                    Partenr objMIDALOR = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                    BindAccount(objMIDALOR.PartnerID, UserTypeID);
                }
                else if (radP.IsChecked == true)
                {
                    Partenr objMIDALOR = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                    BindAccount(objMIDALOR.PartnerID, UserTypeID);
                }
                else if (radC.IsChecked == true)
                {
                    BindAccount(Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), UserTypeID);
                }
            }

            if (Utils.Add_Attendees == "ADD")
            {
                
                // Shows the clear button and a count label; for example, three attendees give
                // "Selected Attendees(3)".
                if (Utils.UpdatedVMLists.Count > 0)
                {
                    Clear_attendees.IsVisible = true;
                    lbl_selected_attendees.IsVisible = true;
                    lbl_selected_attendees.Text = "Selected Attendees(" + Utils.UpdatedVMLists.Count + ")";
                }
                else
                {
                    Clear_attendees.IsVisible =false;
                    lbl_selected_attendees.IsVisible = false;
                }

            }

            // Reports a screen view for analytics on every appearance.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Add Activity", "Prime CRM Add Activity");

            Utils.Add_Contact = "";
            Utils.Add_Attendees = "";
        }

        private async void Add_Attendees_Click(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new AddAttendeesList());
        }

        /// <summary>
        /// Resets the lead list and, if a partner is selected, reloads that partner's leads with
        /// type 2; with no partner selected the lead list stays empty.
        /// </summary>
        private async void Clear_Click(object sender, EventArgs args)
        {
            ddl_lead.ItemsSource = null;
            if (ddl_partner.SelectedIndex > -1)
            {
                Partenr objMIDALOR = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                BindLead(objMIDALOR.PartnerID, 2);
            }
        }

        /// <summary>
        /// Empties the shared attendee list in place, so every holder of that same collection sees
        /// it empty, then hides the count label and clear button.
        /// </summary>
        private async void AttendeesClear_Click(object sender, EventArgs args)
        {
            Utils.UpdatedVMLists.Clear();
            Clear_attendees.IsVisible = false;
            lbl_selected_attendees.IsVisible = false;
            lbl_selected_attendees.Text = "";
        }

        /// <summary>
        /// Collects the selected lead, partner and reseller ids, each 0 when its picker has no
        /// selection, and opens AddAccount with them. Under radP or radS a partner must be
        /// selected, otherwise a toast is shown instead; under radC the page opens regardless.
        /// </summary>
        private async void Add_Account_Click(object sender, EventArgs args)
        {
            var btn = (Image)sender;
            int PID = 0, ResID = 0,leadId=0;
            if (ddl_lead.SelectedIndex > -1)
            {
                Lead objlead = (Lead)ddl_lead.ItemsSource[ddl_lead.SelectedIndex];
                leadId = objlead.Lead_ID;
            }
            if (ddl_partner.SelectedIndex > -1)
            {
                Partenr objprime = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                PID = objprime.PartnerID;
            }
            if (ddl_reseller.SelectedIndex > -1)
            {
                Reseller objre = (Reseller)ddl_reseller.ItemsSource[ddl_reseller.SelectedIndex];
                ResID = objre.id;
            }
            if (radP.IsChecked == true)
            {
                if (ddl_partner.SelectedIndex > -1)
                {
                    await Navigation.PushAsync(new AddAccount(PID, ResID, leadId));
                }
                else
                {
                    Helpers.XFToast.ShortMessage(AlertStrings.Alert_Partner);
                }
            }
            if (radS.IsChecked == true)
            {
                if (ddl_partner.SelectedIndex > -1)

                {
                    await Navigation.PushAsync(new AddAccount(PID, ResID, leadId));
                }
                else
                {
                    Helpers.XFToast.ShortMessage(AlertStrings.Alert_Partner);
                }
            }
            if (radC.IsChecked == true)
            {
                await Navigation.PushAsync(new AddAccount(PID, ResID, leadId));
            }

        }

        /// <summary>
        /// Opens AddContact for the selected account, passing its CustomerID and Customer_Name;
        /// with no account selected a toast is shown and nothing opens.
        /// </summary>
        private async void Add_Contact_Click(object sender, EventArgs args)
        {
            var btn = (Image)sender;
            if (ddl_account.SelectedIndex > -1)
            {
                AccountList Account = (AccountList)ddl_account.ItemsSource[ddl_account.SelectedIndex];
                ContactData objContAct = new ContactData();
                objContAct.Id = Account.CustomerID;
                objContAct.Name = Account.Customer_Name;
                await Navigation.PushAsync(new AddContact(objContAct));
            }
            else
            {
                Helpers.XFToast.ShortMessage(AlertStrings.Alert_Account);
                return;
            }
        }

        private async void Add_Competitor_Click(object sender, EventArgs args)
        {
            var btn = (Image)sender;
            await Navigation.PushPopupAsync(new AddCompetitorPopup(context));
        }

        /// <summary>
        /// Switches to the first customer kind: clears the controls, sets the ids to 1 and 2, shows
        /// the partner, lead, account and contact sections, hides the reseller section and rebinds
        /// partners. The selected sub-activity then narrows this: ids 13 or 9 hide the lead
        /// section, and 18 leaves only the partner section visible.
        /// </summary>
        private async void radP_Checked(object sender, EventArgs e)
        {
            ClearControl();
            endcustomerRadioId = 1;
            UserTypeID = 2;
            stc_partner.IsVisible = true;
            stc_Lead.IsVisible = true;
            stc_account.IsVisible = true;
            stc_contact.IsVisible = true;
            stc_Reseller.IsVisible = false;
            BindPartenr();
            SubActivity objprime = (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex];
            if (objprime.A_ID == 13 || objprime.A_ID == 9)
            {
                stc_Lead.IsVisible = false;
            }
            else if(objprime.A_ID == 18)
            {
                stc_partner.IsVisible = true;
                stc_Lead.IsVisible = false;
                stc_account.IsVisible = false;
                stc_contact.IsVisible = false;
                stc_Reseller.IsVisible = false;
            }
        }

        /// <summary>
        /// Second customer kind: the same steps as radP_Checked, but the reseller section is also
        /// shown and the user type is 5; only sub-activity ids 13 and 9 change visibility here.
        /// </summary>
        private async void radS_Checked(object sender, EventArgs e)
        {
            ClearControl();
            endcustomerRadioId = 2;
            stc_partner.IsVisible = true;
            stc_Lead.IsVisible = true;
            stc_Reseller.IsVisible = true;
            stc_account.IsVisible = true;
            stc_contact.IsVisible = true;
            UserTypeID = 5;
            BindPartenr();
            SubActivity objprime = (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex];
            if (objprime.A_ID == 13 || objprime.A_ID == 9)
            {
                stc_Lead.IsVisible = false;
            }
        }

        /// <summary>
        /// Third customer kind: partner and reseller are hidden, the user type is 0, and accounts
        /// are bound at once for the UserID stored in Application properties. Sub-activity 18 hides
        /// every section, including stc_enents.
        /// </summary>
        private async void radC_Checked(object sender, EventArgs e)
        {
            ClearControl();
            stc_partner.IsVisible = false;
            stc_Reseller.IsVisible = false;
            stc_Lead.IsVisible = true;
            stc_account.IsVisible = true;
            stc_contact.IsVisible = true;
            endcustomerRadioId = 3;
            UserTypeID = 0;
            SubActivity objprime = (SubActivity)ddl_sub_activity.ItemsSource[ddl_sub_activity.SelectedIndex];
            if (objprime.A_ID == 13 || objprime.A_ID == 9)
            {
                stc_Lead.IsVisible = false;
            }
            else if (objprime.A_ID == 18)
            {
                stc_partner.IsVisible = false;
                stc_Reseller.IsVisible = false;
                stc_Lead.IsVisible = false;
                stc_account.IsVisible = false;
                stc_contact.IsVisible = false;
                stc_enents.IsVisible = false;
            }
            BindAccount(Convert.ToInt32(Application.Current.Properties["UserID"].ToString()), UserTypeID);
        }

        /// <summary>
        /// Loads activity types from the API into ddl_activity_type and shows the busy indicator
        /// meanwhile. The status check ignores case; on any other status the picker keeps its
        /// previous source. Exceptions are caught and discarded, and the indicator is hidden on
        /// both paths because those lines follow the try/catch. As an async void method, it is not
        /// awaited by callers such as the constructor.
        /// </summary>
        public async void BindActivityType()
        {
            try
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
                HttpResponseMessage response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.ACTIVITY_TYPE);
                // .Result blocks until the body has been read; the awaited GetAsync has already
                // completed at this point.
                string content = response.Content.ReadAsStringAsync().Result;
                objActivity = JsonConvert.DeserializeObject<ActivityTypeResponse>(content);
                if (objActivity.Status.ToUpper() == Strings.success.ToUpper())
                {

                    ddl_activity_type.ItemsSource = objActivity.ActivityTypeDetails;
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator.IsVisible = false;
            indicator.IsRunning = false;

        }

        /// <summary>
        /// Loads the sub-activities for the chosen type and shows that section. Type ids 7 and 3
        /// instead show the other-activity section, hide the sub-activity section and clear its
        /// selection; 7 also shows Add_Attendees, while 3 hides it. A SelectedIndex of -1 (no
        /// choice) does nothing.
        /// </summary>
        private void OnActivityTypeChange(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int Sindex = picker.SelectedIndex;
            if (Sindex != -1)
            {
                ActivityType objprime = (ActivityType)picker.ItemsSource[Sindex];

                SubActivity(objprime.ActivityType_Id);
                stc_sub_activity.IsVisible = true;
                ControlsVisible();

                if (objprime.ActivityType_Id == 7)
                {
                    stc_other_activity.IsVisible = true;
                    stc_sub_activity.IsVisible = false;
                    Add_Attendees.IsVisible = true;
                    ddl_sub_activity.SelectedIndex = -1;
                }
                else if (objprime.ActivityType_Id == 3)
                {
                    stc_other_activity.IsVisible = true;
                    stc_sub_activity.IsVisible = false;
                    Add_Attendees.IsVisible = false;
                    ddl_sub_activity.SelectedIndex = -1;
                }
            }
        }
    }
}
