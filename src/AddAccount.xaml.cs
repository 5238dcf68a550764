/*
 * Builds a page that creates a CRM account: it loads segment, vertical and state lists from the
 * server, loads cities whenever a state is picked, validates the form and posts it. The
 * constructor starts the segment/vertical and state loads without awaiting them. When a lead id
 * above zero is given, the segment/vertical load then prefills the form from that lead. The
 * prefill picks the lead's state, and the city load that follows selects the lead's city through
 * the LeadCityID field. Save runs IsValid and, only if every check passes, Submit, which closes
 * the page on a success status.
 */
using Newtonsoft.Json;
using Plugin.Connectivity;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAccount : ContentPage
    {
        /// <summary>
        /// Server response for segments and verticals; BindLeadAccountDetails later searches its
        /// VerticalDetails to preselect the lead's vertical.
        /// </summary>
        SegmentVerticalResponse objResponse = new SegmentVerticalResponse();
        /// <summary>
        /// State list kept after BindState so BindLeadAccountDetails can find the lead's state in
        /// it.
        /// </summary>
        StateResponse objState = new StateResponse();
        CityResponse objCity = new CityResponse();
        /// <summary>
        /// PartnerID and ResellerID are copied into every AddAccountRequest; a LeadID above zero
        /// makes BindSegmentVertical prefill the form from that lead.
        /// </summary>
        int PartnerID, ResellerID,LeadID;
        /// <summary>
        /// City waiting to be selected once the next city list arrives; zero means none, and
        /// BindCity resets it to zero after using it.
        /// </summary>
        int LeadCityID;
        /// <summary>
        /// BindSegmentVertical and BindState are async void, so each runs only until its first
        /// await; the constructor then goes on to assign the ids.
        /// </summary>
        public AddAccount(int PID,int ResID,int leadId)
        {
            InitializeComponent();
            keyFocus();
            BindSegmentVertical();
            BindState();
            PartnerID = PID;
            ResellerID = ResID;
            LeadID = leadId;
        }

        /// <summary>
        /// Records a screen view every time the page appears, not only on first creation.
        /// </summary>
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Prime CRM Add Account", "Prime CRM Add Account");
        }

        /// <summary>
        /// Shows the main indicator, fills both pickers on a success status and hides the indicator
        /// after the try/catch, so it is hidden on success and on failure alike.
        /// </summary>
        public async void BindSegmentVertical()
        {
            try
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
                // The response is awaited, but its body is then read through Result, which waits
                // for the whole body.
                String str = (await GlobalVariables.Client().GetAsync(GlobalAPIURL.SEGMENT_VERTICAL)).Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<SegmentVerticalResponse>(str);

                // Both sides are upper-cased, so for example "Success" and "SUCCESS" count as
                // equal.
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_segment.ItemsSource = objResponse.SegmentDetails;
                    ddl_vertical.ItemsSource = objResponse.VerticalDetails;
                    // Prefill starts only after VerticalDetails is bound, because
                    // BindLeadAccountDetails looks the lead's vertical up in it.
                    if(LeadID>0)
                    {
                        BindLeadAccountDetails(LeadID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any error, such as a body that is not JSON or a null Status, lands here and the
                // pickers stay as they were.
                ex.Message.ToString();
            }
            indicator.IsVisible = false;
            indicator.IsRunning = false;
        }

        /// <summary>
        /// Unlike BindCity, this load shows no indicator and does not check connectivity first.
        /// </summary>
        public async void BindState()
        {
            try
            {
                String str = (await GlobalVariables.Client().GetAsync(GlobalAPIURL.STATE)).Content.ReadAsStringAsync().Result;
                objState = JsonConvert.DeserializeObject<StateResponse>(str);

                if (objState.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_state.ItemsSource = objState.StateDetails;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Segment_id 5 reveals the extra segment entry; any other id hides it.
        /// </summary>
        private void OnSegmentChange(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            // SelectedIndex is -1 when nothing is selected, and then the handler does nothing.
            if (selectedIndex != -1)
            {
                SegmentResult res = (SegmentResult)picker.ItemsSource[selectedIndex];
                if(res.Segment_id==5)
                {
                    sat_othersegment.IsVisible = true;
                }
                else
                {
                    sat_othersegment.IsVisible = false;
                }
                // The entry is cleared on every segment change, so moving from segment 5 to
                // another one and back starts with empty text, and Submit sends empty Other when
                // the entry is hidden.
                edt_othersegment.Text = string.Empty;
            }
        }

        /// <summary>
        /// Runs both for a user pick and for the SelectedItem assignment in BindLeadAccountDetails,
        /// and each time it starts a new city load.
        /// </summary>
        private void OnStateChange(object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                State res = (State)picker.ItemsSource[selectedIndex];
                BindCity(res.StateID);
            }
        }

        /// <summary>
        /// Posts a State holding only StateID and binds the returned cities. A pending LeadCityID
        /// is applied here and then cleared, so later state changes do not reselect it.
        /// </summary>
        public async void BindCity(int StateID)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator1.IsVisible = true;
                    indicator1.IsRunning = true;
                    HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(new State()
                    {
                        StateID = StateID
                    }), System.Text.Encoding.UTF8, "application/json");

                    // Same read pattern as the other loads: await the response, then block on
                    // Result for the body.
                    String str = (await GlobalVariables.Client().PostAsync(GlobalAPIURL.CITY, httpContent)).Content.ReadAsStringAsync().Result;
                    objCity = JsonConvert.DeserializeObject<CityResponse>(str);

                    if (objCity.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_city.ItemsSource = objCity.CityDetails;
                        if (LeadCityID > 0)
                        {
                            // If the lead's city is not in the list, FirstOrDefault returns null
                            // and no city is chosen.
                            ddl_city.SelectedItem = objCity.CityDetails.FirstOrDefault(x => x.CityID == LeadCityID);
                            LeadCityID = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
                XFToast.ShortMessage("Please check internet connection.");
            // Reached with or without a connection, so indicator1 is always hidden at the end.
            indicator1.IsVisible = false;
            indicator1.IsRunning = false;
        }



        /// <summary>
        /// Depends on IsValid having confirmed that all four pickers have a selection, since each
        /// SelectedIndex is used directly as a list index.
        /// </summary>
        public async void Submit()
        {
            bool loaderOpen = false;
            try
            {
                await Navigation.PushPopupAsync(new CustomLoaderPopup());
                // Set only after the popup has been pushed, so the catch block pops only a popup
                // that is really open.
                loaderOpen = true;
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                // A missing "UserID" application property or a non-numeric value throws inside
                // this try, and the user sees the generic error toast.
                SegmentResult segment = (SegmentResult)ddl_segment.ItemsSource[ddl_segment.SelectedIndex];
                VerticalResult vertical = (VerticalResult)ddl_vertical.ItemsSource[ddl_vertical.SelectedIndex];
                State state = (State)ddl_state.ItemsSource[ddl_state.SelectedIndex];
                City city = (City)ddl_city.ItemsSource[ddl_city.SelectedIndex];

                HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(new AddAccountRequest()
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    Segment_id = segment.Segment_id,
                    Vertical_id = vertical.Vertical_ID,
                    AorganisationName = edt_organisation.Text,
                    AcontactName = edt_ContactName.Text,
                    AemailId = edt_emailid.Text,
                    AcontactNo = edt_mobileno.Text,
                    GST = edt_gst.Text,
                    AStateid = state.StateID,
                    ACityid = city.CityID,
                    partnerId = PartnerID,
                    resellerId = ResellerID,
                    Designation = edt_Designation.Text,
                    Department = edt_Department.Text,
                    Other = edt_othersegment.Text
                }), System.Text.Encoding.UTF8, "application/json");

                String str = (await GlobalVariables.Client().PostAsync(GlobalAPIURL.ADD_ACCOUNT, httpContent)).Content.ReadAsStringAsync().Result;

                CommonResonse Response = new CommonResonse();
                Response = JsonConvert.DeserializeObject<CommonResonse>(str);
                // The loader is closed before the status is checked, so it is gone whether the
                // server accepts or rejects the account.
                await Navigation.PopPopupAsync();
                // Cleared right after the pop, so an exception thrown later does not make the
                // catch block pop a second time.
                loaderOpen = false;
                if (Response.Status.ToUpper() == Strings.success.ToUpper())
                {
                    XFToast.ShortMessage(Response.Message);
                    // Set before PopAsync, so the value is already in place when the previous page
                    // shows again.
                    Utils.Add_Contact = "ADD";
                    await Navigation.PopAsync();
                }
                else
                    XFToast.ShortMessage(Response.Message);
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // loaderOpen is false if the push itself failed or the popup was already closed.
                if (loaderOpen)
                {
                    await Navigation.PopPopupAsync();
                }
                XFToast.ShortMessage("Something went wrong. Please try again.");
            }

            // Runs after both the success path and the error path.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        private void Save_Clicked(object sender, EventArgs e)
        {
            if (IsValid())
            {
                // Submit is async void and is not awaited, so this handler returns at once.
                Submit();
            }
        }

        /// <summary>
        /// Runs the checks in form order and stops at the first failure, showing one toast and
        /// focusing that control. A field whose TextColor is red counts as invalid. Designation,
        /// Department and GST are not checked.
        /// </summary>
        private bool IsValid()
        {
            bool flag = true;
            if (ddl_segment.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_segment);
                ddl_segment.Focus();
                flag = false;
            }
            else if (sat_othersegment.IsVisible==true && (edt_othersegment.Text == string.Empty || edt_othersegment.TextColor == Color.Red))
            {
                XFToast.ShortMessage(AlertStrings.Alert_other_segment);
                edt_othersegment.Focus();
                flag = false;
            }
            else if (ddl_vertical.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_vertical);
                ddl_vertical.Focus();
                flag = false;
            }
            else if (string.IsNullOrWhiteSpace(edt_organisation.Text) || edt_organisation.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_orgainsation);
                edt_organisation.Focus();
                flag = false;
            }
            else if (string.IsNullOrWhiteSpace(edt_ContactName.Text) || edt_ContactName.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_contact_name);
                edt_ContactName.Focus();
                flag = false;
            }
            else if (string.IsNullOrWhiteSpace(edt_emailid.Text) || edt_emailid.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_emailid);
                edt_emailid.Focus();
                flag = false;
            }
            else if (string.IsNullOrWhiteSpace(edt_mobileno.Text) || edt_mobileno.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_mobile_no);
                edt_mobileno.Focus();
                flag = false;
            }
            else if (edt_mobileno.TextColor == Color.Red)
            {
                XFToast.ShortMessage(AlertStrings.Alert_valid_mobile_no);
                edt_mobileno.Focus();
                flag = false;
            }
            else if (ddl_state.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_state);
                ddl_state.Focus();
                flag = false;
            }
            else if (ddl_city.SelectedIndex == -1)
            {
                XFToast.ShortMessage(AlertStrings.Alert_City);
                ddl_city.Focus();
                flag = false;
            }
            return flag;
        }

        /// <summary>
        /// Pressing return moves focus through the chain contact name, designation, department,
        /// email, mobile.
        /// </summary>
        void keyFocus()
        {
            edt_ContactName.Completed += (object s, EventArgs e) => edt_Designation.Focus();
            edt_Designation.Completed += (object s, EventArgs e) => edt_Department.Focus();
            edt_Department.Completed += (object s, EventArgs e) => edt_emailid.Focus();
            edt_emailid.Completed += (object s, EventArgs e) => edt_mobileno.Focus();
        }

        /// <summary>
        /// Posts the lead id and, on a success status, fills mobile, email and contact name and
        /// selects the lead's vertical and state; segment and organisation are left for the user.
        /// </summary>
        public async void BindLeadAccountDetails(int LeadId)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    HttpContent httpContent = new StringContent(JsonConvert.SerializeObject(new Lead()
                    {
                        LeadID = LeadId
                    }), System.Text.Encoding.UTF8, "application/json");

                    String str = (await GlobalVariables.Client().PostAsync(GlobalAPIURL.LEADWISE_ACCOUNT_DETAILS, httpContent)).Content.ReadAsStringAsync().Result;
                    LeadAccountResponse objlead = new LeadAccountResponse();
                    objlead = JsonConvert.DeserializeObject<LeadAccountResponse>(str);

                    // On any other status the fields stay empty and no message is shown.
                    if (objlead.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        edt_mobileno.Text = objlead.Details.Mobile;
                        edt_emailid.Text = objlead.Details.EmailID;
                        edt_ContactName.Text=objlead.Details.CustomerName;

                        // FirstOrDefault returns null when no vertical matches the lead's
                        // Vertical_ID.
                        ddl_vertical.SelectedItem = objResponse.VerticalDetails.FirstOrDefault(x=>x.Vertical_ID == objlead.Details.Vertical_ID);
                        // Setting the state fires OnStateChange, which starts a new city load. The
                        // lead's city is selected by BindCity once that load has finished.
                        LeadCityID = objlead.Details.CityID;
                        ddl_state.SelectedItem= objState.StateDetails.FirstOrDefault(x => x.StateID == objlead.Details.StateID);

                    }
                }
                catch (Exception ex)
                {
                    ex.Message.ToString();
                }
            }
            else
                XFToast.ShortMessage("Please check internet connection.");
        }
    }
}
