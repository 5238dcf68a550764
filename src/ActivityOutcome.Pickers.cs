/*
 * Loads the lookup lists for the activity outcome form into pickers and toggles which form
 * sections are shown. Most Bind methods follow one pattern: show their own activity indicator,
 * call an API through GlobalVariables.Client(), deserialize the JSON, and fill a picker only when
 * Status equals Strings.success ignoring case. They then swallow any exception and hide the
 * indicator. Picker changes chain dependent loads: state to city and partner to reseller, while
 * the chosen outcome status and SubactivityTypeId decide the visible sections. The methods are
 * async void, so callers cannot await them, and several loads can run at once. File-upload state
 * lives in static fields on UploadFiles, which this page resets and the upload page reads.
 */
using QuadaRo.viewModel;
using System;
using System.Text;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Plugin.Media;
using Plugin.FilePicker;
using Plugin.Media.Abstractions;
using ImageCircle.Forms.Plugin.Abstractions;
using System.Collections.ObjectModel;
using QuadaRo.Helpers;
using Rg.Plugins.Popup.Extensions;

namespace QuadaRo
{
    public partial class ActivityOutcome : ContentPage
    {
        /// <summary>
        /// Stores 3 in endcustomerRadioId and switches the layout: new-partner, segment, vertical
        /// and address sections become visible, while reseller, partner, stc_gst_pan_tin and
        /// proprietor sections are hidden. It is marked async but awaits nothing, so it runs
        /// synchronously.
        /// </summary>
        private async void radC_Checked(System.Object sender, System.EventArgs e)
        {
            endcustomerRadioId = 3;
            stc_newPartner.IsVisible = true;
            stc_Reseller.IsVisible = false;
            stc_partner.IsVisible = false;
            stc_segment.IsVisible = true;
            stc_vertical.IsVisible = true;
            stc_gst_pan_tin.IsVisible = false;
            stc_address.IsVisible = true;
            stc_proprietor.IsVisible = false;
        }

       

        private async void Add_Competitor_Click(object sender, EventArgs args)
        {
            // The cast assumes the handler is attached to an Image; any other sender throws
            // InvalidCastException before the popup opens.
            var senderedImage = (Image)sender;
            await Navigation.PushPopupAsync(new AddOuntcomeCompetitorPopup(context));
        }

        /// <summary>
        /// Clears the shared static upload state so the next upload starts fresh. FileCount becomes
        /// 0 and index returns to 1, which makes Upload_Clicked create new file lists on its next
        /// call.
        /// </summary>
        private async void Delete_clicked(object sender, EventArgs args)
        {
            UploadFiles.index = 1;
            UploadFiles.FileCount = 0;
            lbl_file_selected.Text = "Selected Files(0)";
            UploadFiles.mediaFile = null;
            UploadFiles.fileData = null;
            lbl_file_selected.IsVisible = false;
            lbl_delete.IsVisible = false;
        }

        /// <summary>
        /// Fills the competitor picker. Unlike BindSegmentVertical, it checks connectivity first
        /// and shows a toast instead of calling the server when offline. The request body is a
        /// default UserIdResult with no fields set here.
        /// </summary>
        public async void BindCompetitor()
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator8.IsVisible = true;
                    indicator8.IsRunning = true;
                    var content = new StringContent(JsonConvert.SerializeObject(new UserIdResult()), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.COMPETITORLIST, content);
                    // The body is read by blocking on .Result after the awaited POST, so this line
                    // waits synchronously for the content.
                    var data = response.Content.ReadAsStringAsync().Result;
                    CompetitorResponse objResponse = new CompetitorResponse();
                    objResponse = JsonConvert.DeserializeObject<CompetitorResponse>(data);
                    // If the server sends no Status, ToUpper throws and the catch below handles
                    // it. The picker keeps whatever items it had before.
                    if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_competitor.ItemsSource = objResponse.CompetaitorsDetails;
                    }
                }
                catch (Exception ex)
                {
                    // The exception is discarded with no message to the user. Execution then falls
                    // through to hide the indicator, so it stops on failure as well as success.
                    _ = ex.Message.ToString();
                }
                indicator8.IsVisible = false;
                indicator8.IsRunning = false;
            }
            else
            {
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);
            }
        }

        /// <summary>
        /// One GET fills two pickers, segment and vertical, from a single response. There is no
        /// connectivity check here; an offline failure lands in the catch. The result is stored in
        /// the objResponse field rather than a local, so it stays available to the rest of the
        /// class.
        /// </summary>
        public async void BindSegmentVertical()
        {
            try
            {
                indicator4.IsVisible = true;
                indicator4.IsRunning = true;
                var response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.SEGMENT_VERTICAL);
                var data = response.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<SegmentVerticalResponse>(data);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_segment.ItemsSource = objResponse.SegmentDetails;
                    ddl_vertical.ItemsSource = objResponse.VerticalDetails;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }

            indicator4.IsVisible = false;
            indicator4.IsRunning = false;

        }

        /// <summary>
        /// Loads all states into ddl_state and keeps the response in the objState field. Selecting
        /// a state later triggers OnStateChange, which loads that state's cities.
        /// </summary>
        public async void BindState()
        {
            try
            {
                indicator5.IsVisible = true;
                indicator5.IsRunning = true;
                var response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.STATE);
                var data = response.Content.ReadAsStringAsync().Result;
                objState = JsonConvert.DeserializeObject<StateResponse>(data);
                if (objState.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_state.ItemsSource = objState.StateDetails;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }
            indicator5.IsVisible = false;
            indicator5.IsRunning = false;
        }

        /// <summary>
        /// SelectedIndex is -1 when the picker is cleared, for example by StateClear_clicked. That
        /// case skips the city load. The cast relies on ItemsSource holding the State objects set
        /// by BindState.
        /// </summary>
        private void OnStateChange(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                // This local objState shadows the objState field that holds the whole
                // StateResponse.
                State objState = (State)picker.ItemsSource[selectedIndex];
                BindCity(objState.StateID);
            }
        }

        /// <summary>
        /// Posts a new State whose StateID is the only value set here. For example, picking a state
        /// with StateID 7 sends that object serialized with StateID 7 and replaces ddl_city's items
        /// with that state's cities. The offline toast uses a literal message instead of
        /// AlertStrings.Error_no_enternet.
        /// </summary>
        public async void BindCity(int StateID)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator6.IsVisible = true;
                    indicator6.IsRunning = true;

                    State state = new State();
                    state.StateID = StateID;
                    var content = new StringContent(JsonConvert.SerializeObject(state), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.CITY, content);
                    var data = response.Content.ReadAsStringAsync().Result;
                    objCity = JsonConvert.DeserializeObject<CityResponse>(data);
                    if (objCity.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_city.ItemsSource = objCity.CityDetails;
                    }
                }
                catch (Exception ex)
                {
                    _ = ex.Message.ToString();
                }
                indicator6.IsVisible = false;
                indicator6.IsRunning = false;
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }


        /// <summary>
        /// Loads the outcome statuses for one activity into ddl_status. The OutcomeStatus items
        /// placed here are what OnStatusChange casts and reads StatusId from. It makes no
        /// connectivity check.
        /// </summary>
        public async void BindStatus(int ActivityID)
        {
            try
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
                ManageActivityRequest manageActivity = new ManageActivityRequest();
                manageActivity.ActivityID = ActivityID;

                var content = new StringContent(JsonConvert.SerializeObject(manageActivity), Encoding.UTF8, "application/json");
                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACTIVITY_STATUS, content);
                var data = response.Content.ReadAsStringAsync().Result;
                ActivityStatusResponse objResponse = new ActivityStatusResponse();
                objResponse = JsonConvert.DeserializeObject<ActivityStatusResponse>(data);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_status.ItemsSource = objResponse.OutcomeDetails;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }
            indicator.IsVisible = false;
            indicator.IsRunning = false;
        }

        /// <summary>
        /// Loads the partners for the logged-in user. UserID is read from
        /// Application.Current.Properties and parsed as an int. A missing key or non-numeric value
        /// throws inside the try and is swallowed, leaving the picker empty.
        /// </summary>
        public async void BindPartenr()
        {

            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator2.IsVisible = true;
                    indicator2.IsRunning = true;
                    var content = new StringContent(JsonConvert.SerializeObject(new UserIdResult { userId = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()) }), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PARTNER, content);
                    var data = response.Content.ReadAsStringAsync().Result;
                    PartenrResponse objResponse = new PartenrResponse();
                    objResponse = JsonConvert.DeserializeObject<PartenrResponse>(data);
                    if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_partner.ItemsSource = objResponse.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    _ = ex.Message.ToString();
                }
                indicator2.IsVisible = false;
                indicator2.IsRunning = false;
            }
            else
            {
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);
            }

        }

        /// <summary>
        /// Same pattern as OnStateChange: a real selection loads that partner's resellers. The
        /// local named objState holds a Partenr, not a State.
        /// </summary>
        private void OnPartnerChange(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                Partenr objState = (Partenr)picker.ItemsSource[selectedIndex];
                BindReseller(objState.PartnerID);
            }
        }

        /// <summary>
        /// Sends a Partenr carrying only the selected PartnerID, and replaces ddl_reseller's items
        /// on success. The response's list property is ActivityTypeDetails, the same name
        /// BindPartenr reads.
        /// </summary>
        public async void BindReseller(int PartnerID)
        {

            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    indicator3.IsVisible = true;
                    indicator3.IsRunning = true;
                    var content = new StringContent(JsonConvert.SerializeObject(new Partenr { PartnerID = PartnerID }), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.RESELLER, content);
                    var data = response.Content.ReadAsStringAsync().Result;
                    ResellerResponse objResponse = new ResellerResponse();
                    objResponse = JsonConvert.DeserializeObject<ResellerResponse>(data);
                    if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        ddl_reseller.ItemsSource = objResponse.ActivityTypeDetails;
                    }
                }
                catch (Exception ex)
                {
                    _ = ex.Message.ToString();
                }
                indicator3.IsVisible = false;
                indicator3.IsRunning = false;
            }
            else
            {
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);
            }


        }

        /// <summary>
        /// A single GET feeds three pickers: order type, opportunity category and opportunity type.
        /// If Status does not match, none of them are filled.
        /// </summary>
        public async void BindOrderCategoryType()
        {
            try
            {
                indicator1.IsVisible = true;
                indicator1.IsRunning = true;
                var response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.ACTIVITY_CAT_TYPE_ORDER);
                var data = response.Content.ReadAsStringAsync().Result;
                OrderCategoryOptTypeResponse objResponse = new OrderCategoryOptTypeResponse();
                objResponse = JsonConvert.DeserializeObject<OrderCategoryOptTypeResponse>(data);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_Order_Type.ItemsSource = objResponse.OrderTypeDetails;
                    ddl_opt_category.ItemsSource = objResponse.CategoryDetails;
                    ddl_opt_type.ItemsSource = objResponse.OpportunityTypeDetails;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }
            indicator1.IsVisible = false;
            indicator1.IsRunning = false;
        }

        /// <summary>
        /// Product list filtered by user and role. UserID is parsed to int but RoleID is sent as
        /// the raw string from Application.Current.Properties. Either missing key throws and is
        /// swallowed.
        /// </summary>
        public async void BindProduct()
        {
            try
            {
                indicator7.IsVisible = true;
                indicator7.IsRunning = true;
                ManageActivityRequest manageActivity = new ManageActivityRequest();
                manageActivity.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                manageActivity.RoleID = Application.Current.Properties["RoleID"].ToString();
                var content = new StringContent(JsonConvert.SerializeObject(manageActivity), Encoding.UTF8, "application/json");
                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.PRODUCT_ROLE_WISE, content);
                var data = response.Content.ReadAsStringAsync().Result;
                ProductResponse objResponse = new ProductResponse();
                objResponse = JsonConvert.DeserializeObject<ProductResponse>(data);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_product.ItemsSource = objResponse.Details;
                }
            }
            catch (Exception ex)
            {
                _ = ex.Message.ToString();
            }
            indicator7.IsVisible = false;
            indicator7.IsRunning = false;
        }

        private void OnStatusChange(object sender, EventArgs e)
        {
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            // Called before the index check, so it runs even when the status picker is cleared.
            // The branches below then only switch sections on, plus a few explicit hides.
            ViewInVisible();
            if (selectedIndex != -1)
            {
                OutcomeStatus objState = (OutcomeStatus)picker.ItemsSource[selectedIndex];
                // Branches are tested top to bottom and only the first match applies.
                // SubactivityTypeId is compared as a string. For example, StatusId 3 with "1"
                // fails the two status 1/2 branches and lands in the fourth branch, showing six
                // sections.
                if (objState.StatusId == 4 && SubactivityTypeId == "1")
                {
                    stc_followup.IsVisible = true;
                }
                else if ((objState.StatusId == 1 || objState.StatusId == 2) && SubactivityTypeId == "1")
                {
                    stc_fileupload.IsVisible = true;
                }
                else if ((objState.StatusId == 1 || objState.StatusId == 2)
                    && SubactivityTypeId != "16" && SubactivityTypeId != "14" && SubactivityTypeId != "17" && SubactivityTypeId != "18" && SubactivityTypeId != "19" && SubactivityTypeId != "20" && SubactivityTypeId != "22")
                {
                    stc_fileupload.IsVisible = true;
                }
                else if (objState.StatusId == 3 && SubactivityTypeId == "1")
                {
                    stc_subject_title.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                    stc_order_type.IsVisible = true;
                    stc_Add_Product.IsVisible = true;
                    stc_followup.IsVisible = true;
                    stc_closure_date.IsVisible = true;
                }
                else if (objState.StatusId == 3 && SubactivityTypeId == "2")
                {
                    stc_subject_title.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                    stc_order_type.IsVisible = true;
                    stc_Add_Product.IsVisible = true;
                    stc_followup.IsVisible = true;
                    stc_closure_date.IsVisible = true;
                }
                else if (objState.StatusId == 3 && SubactivityTypeId == "3")
                {
                    stc_subject_title.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                    stc_order_type.IsVisible = true;
                    stc_Add_Product.IsVisible = true;
                    stc_followup.IsVisible = true;
                }

                else if (objState.StatusId == 4 && (SubactivityTypeId == "3" || SubactivityTypeId == "13" || String.IsNullOrEmpty(SubactivityTypeId)))
                {
                    stc_followup.IsVisible = true;
                }

                else if (objState.StatusId == 4 && SubactivityTypeId == "2")
                {
                    stc_followup.IsVisible = true;
                }
                else if (objState.StatusId == 4 && SubactivityTypeId == "4")
                {
                    stc_followup.IsVisible = true;
                }
                else if (objState.StatusId == 5 && SubactivityTypeId == "4")
                {
                    stc_newPartner.IsVisible = true;
                    stc_address.IsVisible = true;
                    stc_product.IsVisible = true;
                }
                else if (objState.StatusId == 4 && SubactivityTypeId == "5")
                {
                    stc_followup.IsVisible = true;
                }
                else if (objState.StatusId == 5 && SubactivityTypeId == "5")
                {
                    // Status 5 with subactivity "5" shows the partner, reseller, proprietor,
                    // stc_gst_pan_tin and upload sections, and explicitly hides stc_product.
                    stc_newPartner.IsVisible = true;
                    stc_address.IsVisible = true;
                    stc_product.IsVisible = false;
                    stc_partner.IsVisible = true;
                    stc_Reseller.IsVisible = true;
                    stc_proprietor.IsVisible = true;
                    stc_gst_pan_tin.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                }
                else if (objState.StatusId == 4 && SubactivityTypeId == "6")
                {
                    stc_followup.IsVisible = true;
                }
                else if (objState.StatusId == 5 && SubactivityTypeId == "6")
                {
                    stc_radiolist.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                }
                else if (objState.StatusId == 6 && SubactivityTypeId == "6")
                {
                    stc_fileupload.IsVisible = true;
                }
                else if (objState.StatusId == 1 && (SubactivityTypeId == "16" || SubactivityTypeId == "17" || SubactivityTypeId == "18" || SubactivityTypeId == "19" || SubactivityTypeId == "20" || SubactivityTypeId == "22"))
                {
                    stc_product.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                    lbl_pclear.IsVisible = false;
                    lbl_star.IsVisible = true;
                    stc_footfall.IsVisible = true;
                    stc_mono_color.IsVisible = true;
                }
                else if (objState.StatusId == 2 && (SubactivityTypeId == "16" || SubactivityTypeId == "17" || SubactivityTypeId == "18" || SubactivityTypeId == "19" || SubactivityTypeId == "20" || SubactivityTypeId == "22"))
                {
                    stc_fileupload.IsVisible = true;
                }
                else if (objState.StatusId == 1 && SubactivityTypeId == "14")
                {
                    stc_competitorName.IsVisible = true;
                    stc_fileupload.IsVisible = true;
                }
            }
        }

        private async void Upload_Clicked(object sender, EventArgs e)
        {
            // The file lists are recreated only when no files are counted. If files were already
            // picked, the existing static lists are kept and the upload page adds to them.
            if (UploadFiles.FileCount == 0)
            {
                UploadFiles.mediaFileList = new ObservableCollection<FileUploadModel>();
                UploadFiles.fileDataList = new ObservableCollection<FileUploadModel>();
                UploadFiles.index = 1;
                UploadFiles.FileCount = 0;
            }
            await Navigation.PushAsync(new UploadFiles());
        }

        private async void SelectedProduct_Click(object sender, EventArgs e)
        {
            // Opens the page listing products already chosen for this activity; that page's data
            // is not handled here.
            await Navigation.PushAsync(new ActivityProductModelList());
        }

        private async void Add_Product_Click(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddActivityProduct());
        }

        private void PClear_clicked(object sender, EventArgs e)
        {
            // Setting -1 deselects the product without touching ddl_product's items.
            ddl_product.SelectedIndex = -1;
        }

        private void StateClear_clicked(object sender, EventArgs e)
        {
            // The city is cleared together with the state because the city list depends on the
            // chosen state; ddl_city's ItemsSource is left as it was.
            ddl_state.SelectedIndex = -1;
            ddl_city.SelectedIndex = -1;
        }

        /// <summary>
        /// Posts the new competitor name and shows the server's message whether or not it
        /// succeeded. On success the picker is emptied before BindCompetitor reloads it. Since
        /// BindCompetitor is async void and not awaited, this method returns before the new list
        /// arrives. No indicator is shown during the add itself.
        /// </summary>
        public async void AddCompetitor(string name)
        {
            if (Plugin.Connectivity.CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    var content = new StringContent(JsonConvert.SerializeObject(new UserIdResult { CompetitorName = name }), Encoding.UTF8, "application/json");
                    var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.ADD_COMPETITOR, content);
                    var data = response.Content.ReadAsStringAsync().Result;
                    CommonResonse objResponse = new CommonResonse();
                    objResponse = JsonConvert.DeserializeObject<CommonResonse>(data);
                    if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                    {
                        XFToast.ShortMessage(objResponse.Message);
                        ddl_competitor.ItemsSource = null;
                        BindCompetitor();
                    }
                    else
                    {
                        XFToast.ShortMessage(objResponse.Message);
                    }
                }
                catch (Exception ex)
                {
                    _ = ex.Message.ToString();
                }

            }
            else
            {
                XFToast.ShortMessage(AlertStrings.Error_no_enternet);
            }
        }
    }
}
