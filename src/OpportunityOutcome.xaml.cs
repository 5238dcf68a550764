/*
 * Shows one opportunity, fetched from the server by its id, and lets the user record its outcome:
 * stage, status, category, type, follow-up start and end, closure date, remarks and products, then
 * posts the update. The constructor starts BindDetails, which stores the reply in the objResponse
 * field and, on success, starts BindStage and BindOrderCategoryType; BindStage in turn starts
 * BindStatus, and each of these binders reads objResponse to preselect saved values. Products live
 * in the static Utils.UpdatedOppotunityProductsVMList, and OnAppearing recounts them when
 * Utils.Add is "ADD". Date entries show "dd MMM yyyy" text while SelectedfStartDate and
 * SelectedfEndDate keep the "dd/MM/yyyy" strings that Submit sends.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpportunityOutcome : ContentPage
    {
        ManageActivityListResult ActivityData;
        /// <summary>
        /// Text form shown in the date entries; the Format field below is the form stored in the
        /// Selectedf fields and sent to the server.
        /// </summary>
        string DisplayFormat = "dd MMM yyyy";
        string Format = "dd/MM/yyyy";
        OpportunityOutcome context;
        /// <summary>
        /// Holds the last details reply; BindStage, BindStatus and BindOrderCategoryType read its
        /// Details to preselect items, and Submit resends its expected closure date when an actual
        /// closure date is given.
        /// </summary>
        OpportunityDetailsResponse objResponse = new OpportunityDetailsResponse();
        /// <summary>
        /// Full remarks text, kept untruncated for the read-more popup.
        /// </summary>
        string Remarks;
        int OprtunityID;
        /// <summary>
        /// Follow-up start and end as "dd/MM/yyyy" strings; Submit joins each with its picker's
        /// time.
        /// </summary>
        string SelectedfStartDate;
        string SelectedfEndDate;
        /// <summary>
        /// Number of products counted at the last load or appearance.
        /// </summary>
        int ProductCount;
        public OpportunityOutcome(int ID)
        {
            InitializeComponent();

            context = this;
            // Resets the shared product list and the single product in Utils before loading, so
            // nothing left from an earlier opportunity shows; BindDetails may then replace the
            // list with the server's.
            Utils.UpdatedOppotunityProductsVMList = new ObservableCollection<AddOppotunityProductsVM>();
            Utils.addOppotunityProductsVM = null;
            keyFocus();
            OprtunityID = ID;
            // BindDetails is async void and not awaited, so the constructor carries on while the
            // request runs and the labels fill in later.
            BindDetails(ID);
            // All three date pickers share this fixed earliest selectable date.
            DateTime ss = new DateTime(2019, 4, 1);
            txt_fstart_date.MinimumDate = ss;
            txt_fend_Date.MinimumDate = ss;
            txt_expected_end_Date.MinimumDate = ss;

            // The follow-up start time defaults to the current time of day; Submit keeps only its
            // hours and minutes.
            txt_fstart_time.Time = DateTime.Now.TimeOfDay;
            // Ten minutes after now, on the clock: from 23:50 it wraps past midnight (00:05).
            var fend = DateTime.Now.AddMinutes(10);
            txt_fend_time.Time = new TimeSpan(fend.Hour, fend.Minute, 0);
        }
        protected override async void OnAppearing()
        {
            // Runs on every appearance, including return from pushed pages; the product count is
            // rebuilt only when Utils.Add equals "ADD".
            if (Utils.Add == "ADD")
            {
                // Only items with IsDeleted false are counted, so four items with one deleted show
                // "Selected Product(3)".
                if (Utils.UpdatedOppotunityProductsVMList.Any(x => x.IsDeleted == false))
                {
                    stc_Product_Selected.IsVisible = true;
                    lbl_selected.Text = "Selected Product(" + Utils.UpdatedOppotunityProductsVMList.Count(x => x.IsDeleted == false) + ")";
                    ProductCount = Utils.UpdatedOppotunityProductsVMList.Count(x => x.IsDeleted == false);
                }
                else
                {
                    ProductCount = 0;
                    stc_Product_Selected.IsVisible = false;
                }
            }
            GlobalVariables.FirebaseScreenTrack("Prime CRM Opportunity Outcome", "Prime CRM Opportunity Outcome");
            // Cleared so later appearances skip the recount until Utils.Add is set to "ADD" again.
            Utils.Add = "";
        }
        private async void Add_Product_Click(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new UpdateOpportunityProduct());
        }
        private async void SelectedProduct_Click(object sender, EventArgs e)
        {

            await Navigation.PushAsync(new OpportunityProductModelList());
        }
        private void Handle_Tapped_Closure_Date(object sender, EventArgs e)
        {
            // Tapping the closure-date row opens its date picker.
            txt_expected_end_Date.Focus();
        }
        /// <summary>
        /// The text entry only displays the date: focus moves at once to the date picker so the
        /// value is chosen through its dialog.
        /// </summary>
        private void StartDatef_Focused(object sender, FocusEventArgs e)
        {
            edt_fstart_date.Unfocus();
            txt_fstart_date.Focus();
            // The end date is cleared so it has to be chosen again after the start changes and
            // cannot stay before a new start.
            edt_fend_date.Text = "";
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                edt_fstart_date.Text = edt_fstart_date.Text;
                // Parses the displayed text back to refresh the stored "dd/MM/yyyy" value and to
                // keep the end picker from offering days before the start.
                SelectedfStartDate = Convert.ToDateTime(edt_fstart_date.Text).ToString(Format);
                txt_fend_Date.MinimumDate = Convert.ToDateTime(edt_fstart_date.Text);
            }

        }
        /// <summary>
        /// Same steps as StartDatef_Focused, run when the start row is tapped instead of the entry.
        /// </summary>
        private void Handle_Tapped_fStart_Date(object sender, EventArgs e)
        {
            txt_fstart_date.Focus();
            edt_fend_date.Text = "";
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                edt_fstart_date.Text = edt_fstart_date.Text;
                SelectedfStartDate = Convert.ToDateTime(edt_fstart_date.Text).ToString(Format);
                txt_fend_Date.MinimumDate = Convert.ToDateTime(edt_fstart_date.Text);
            }
        }
        private void StartDatef_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            // Keeps both forms in step: the entry gets "dd MMM yyyy" text and SelectedfStartDate
            // the "dd/MM/yyyy" string.
            edt_fstart_date.Text = Convert.ToString(e.NewDate.ToString(DisplayFormat));
            SelectedfStartDate = e.NewDate.ToString(Format);
        }

        private void StartDatef_Unfocused(object sender, FocusEventArgs e)
        {
            // Leaving the start empty fills in today in both forms and limits the end picker to
            // today onward.
            if (string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                edt_fstart_date.Text = Convert.ToString(DateTime.Now.ToString(DisplayFormat));
                SelectedfStartDate = Convert.ToString(DateTime.Now.ToString(Format));
                txt_fend_Date.MinimumDate = Convert.ToDateTime(edt_fstart_date.Text);
            }
        }

        /// <summary>
        /// Sends focus to the end picker, first resetting its minimum to the current start date so
        /// it cannot go earlier.
        /// </summary>
        private void EndDatef_Focused(object sender, FocusEventArgs e)
        {
            edt_fend_date.Unfocus();
            txt_fend_Date.Focus();
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                txt_fend_Date.MinimumDate = Convert.ToDateTime(edt_fstart_date.Text);
            }
            if (!string.IsNullOrEmpty(edt_fend_date.Text) && !string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                // When the end equals the start, SelectedfEndDate takes the start in the
                // "dd/MM/yyyy" form.
                if (Convert.ToDateTime(edt_fend_date.Text) == Convert.ToDateTime(edt_fstart_date.Text))
                {
                    edt_fend_date.Text = edt_fstart_date.Text;
                    SelectedfEndDate = SelectedfStartDate;
                }
            }
        }

        /// <summary>
        /// Same steps as EndDatef_Focused, run when the end row is tapped.
        /// </summary>
        private void Handle_Tapped_fEnd_Date(object sender, EventArgs e)
        {
            edt_fend_date.Unfocus();
            txt_fend_Date.Focus();
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                txt_fend_Date.MinimumDate = Convert.ToDateTime(edt_fstart_date.Text);
            }
            if (!string.IsNullOrEmpty(edt_fend_date.Text) && !string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                if (Convert.ToDateTime(edt_fend_date.Text) == Convert.ToDateTime(edt_fstart_date.Text))
                {
                    edt_fend_date.Text = edt_fstart_date.Text;
                    SelectedfEndDate = SelectedfStartDate;
                }
            }
        }
        private void EndDatef_DateSelected(object sender, Xamarin.Forms.DateChangedEventArgs e)
        {
            edt_fend_date.Text = Convert.ToString(e.NewDate.ToString(DisplayFormat));
            SelectedfEndDate = e.NewDate.ToString(Format);
        }
        private void EndDatef_Unfocused(object sender, FocusEventArgs e)
        {
            // An empty end date takes the start date in both forms; with no start either, only the
            // entry text is set to today.
            if (string.IsNullOrEmpty(edt_fend_date.Text))
            {
                if (!string.IsNullOrEmpty(edt_fstart_date.Text))
                {
                    edt_fend_date.Text = edt_fstart_date.Text;
                    SelectedfEndDate = SelectedfStartDate;
                }
                if (string.IsNullOrEmpty(edt_fstart_date.Text))
                {
                    edt_fend_date.Text = Convert.ToString(DateTime.Now.ToString(DisplayFormat));
                }
            }
        }
        /// <summary>
        /// Loads the stage list into ddl_stage; when the saved details hold a positive stageId,
        /// that stage is selected and its statuses are loaded.
        /// </summary>
        public async void BindStage()
        {
            try
            {
                indicator.IsVisible = true;
                indicator.IsRunning = true;
                var Response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.OPPORTUNITY_STAGE);
                var stage = Response.Content.ReadAsStringAsync().Result;
                // This local objResponse hides the field of the same name, so this.objResponse
                // below means the saved opportunity details.
                StageResponse objResponse = new StageResponse();
                objResponse = JsonConvert.DeserializeObject<StageResponse>(stage);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_stage.ItemsSource = objResponse.Details;
                    if (this.objResponse.Details.stageId > 0)
                    {
                        ddl_stage.SelectedItem = objResponse.Details.FirstOrDefault(x => x.StageId == this.objResponse.Details.stageId);
                        BindStatus(this.objResponse.Details.stageId);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the request, parsing or reading the reply is caught and dropped
                // here; the indicator is still hidden below.
                ex.Message.ToString();
            }
            indicator.IsVisible = false;
            indicator.IsRunning = false;
        }
        /// <summary>
        /// Each stage change first restores the follow-up section and the expected-closure label,
        /// then reloads statuses; SelectedIndex is -1 when nothing is chosen.
        /// </summary>
        void OnStageChange(Object sender, EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            stc_folowup.IsVisible = true;
            lbl_exp_date.Text = Strings.Expected_Closure_date;
            if (selectedIndex != -1)
            {
                var selectedStage = (Stage)picker.ItemsSource[selectedIndex];
                BindStatus(selectedStage.StageId);
                // For the stage whose id is 3 the follow-up section is hidden and the label shows
                // the actual closure date; Submit checks both to decide which dates to send.
                if (selectedStage.StageId == 3)
                {
                    stc_folowup.IsVisible = false;
                    lbl_exp_date.Text = Strings.Actual_Closure_date;
                }
            }
        }
        /// <summary>
        /// Posts the stage id and fills ddl_status with the returned statuses, replacing any
        /// earlier list; both BindStage and OnStageChange call it.
        /// </summary>
        public async void BindStatus(int? stageId)
        {
            try
            {
                indicator1.IsVisible = true;
                indicator1.IsRunning = true;
                var RequestPost = new Stage()
                {
                    StageId = stageId
                };
                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(RequestPost), Encoding.UTF8, "application/json");
                var Response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.OPPORTUNITY_STATUS, contentPost);
                var Status = Response.Content.ReadAsStringAsync().Result;
                StatusResponse objResponse = new StatusResponse();
                objResponse = JsonConvert.DeserializeObject<StatusResponse>(Status);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_status.ItemsSource = objResponse.Details;
                    if (this.objResponse.Details.statusId > 0)
                    {
                        // When the saved statusId is not in the returned list, FirstOrDefault
                        // gives null and no status is selected.
                        ddl_status.SelectedItem = objResponse.Details.FirstOrDefault(x => x.StatusId == this.objResponse.Details.statusId);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator1.IsVisible = false;
            indicator1.IsRunning = false;
        }
        /// <summary>
        /// Posts the opportunity id, stores the reply in the objResponse field and fills the
        /// labels; the other binders start only after this succeeds, because they read that field.
        /// </summary>
        public async void BindDetails(int optId)
        {
            try
            {
                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(new UserIdResult() { opportunityId = optId }), Encoding.UTF8, "application/json");
                var Response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.OPPORTUNITY_DETAILS, contentPost);
                var Details = Response.Content.ReadAsStringAsync().Result;
                objResponse = JsonConvert.DeserializeObject<OpportunityDetailsResponse>(Details);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // The id is shown with an "O-" prefix, so 57 becomes "O-57".
                    lbl_OID.Text = "O-" + optId;
                    lbl_subject_title.Text = objResponse.Details.subjectTitle;
                    // The currency text is appended with no space, so 5000 shows as "5000INR".
                    lbl_value.Text = objResponse.Details.expectedValue + "INR";
                    lbl_quantity.Text = objResponse.Details.quantity + "";
                    lbl_contactName.Text = objResponse.Details.Contact;
                    lbl_organisation.Text = objResponse.Details.organisationName;
                    lbl_subject.Text = objResponse.Details.subjectTitle;
                    txt_expected_end_Date.Date = objResponse.Details.expectedClosureDate;

                    if (objResponse.Details.remarks != null)
                    {
                        // Remarks longer than 28 characters show their first 28 followed by ".."
                        // and the read-more link; a 40-character remark loses its last 12.
                        if (objResponse.Details.remarks.Length > 28)
                        {
                            lbl_remarks.Text = objResponse.Details.remarks.Substring(0, 28) + "..";
                            lbl_more.IsVisible = true;
                        }
                        else
                        {
                            lbl_remarks.Text = objResponse.Details.remarks;
                            lbl_more.IsVisible = false;
                        }
                        Remarks = objResponse.Details.remarks;
                    }
                    if (objResponse.Details.AddOppotunityProductsVMList != null)
                    {
                        // The server's product list replaces the shared list; this count includes
                        // every item, whatever its IsDeleted value.
                        Utils.UpdatedOppotunityProductsVMList = objResponse.Details.AddOppotunityProductsVMList;
                        lbl_selected.Text = "Selected Product(" + Utils.UpdatedOppotunityProductsVMList.Count + ")";
                        stc_Product_Selected.IsVisible = true;
                        ProductCount = Utils.UpdatedOppotunityProductsVMList.Count;
                    }
                    // Neither loader is awaited, so this method returns while they run.
                    BindStage();
                    BindOrderCategoryType();
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        private async void ReadMore_Click(object sender, EventArgs e)
        {
            // Shows the full text kept in Remarks rather than the truncated label.
            await this.Navigation.PushPopupAsync(new RemakesReadMorePopup("Remarks", Remarks));
        }

        /// <summary>
        /// Fills the category and opportunity-type pickers from one reply and preselects the saved
        /// categoryId and opportunityTypeId when positive; opportunity types are matched on A_ID.
        /// </summary>
        public async void BindOrderCategoryType()
        {
            try
            {
                var Response = await GlobalVariables.Client().GetAsync(GlobalAPIURL.ACTIVITY_CAT_TYPE_ORDER);
                var user = Response.Content.ReadAsStringAsync().Result;
                OrderCategoryOptTypeResponse objResponse = new OrderCategoryOptTypeResponse();
                objResponse = JsonConvert.DeserializeObject<OrderCategoryOptTypeResponse>(user);
                if (objResponse.Status.ToUpper() == Strings.success.ToUpper())
                {
                    ddl_category.ItemsSource = objResponse.CategoryDetails;
                    ddl_type.ItemsSource = objResponse.OpportunityTypeDetails;
                    if (this.objResponse.Details.categoryId > 0)
                    {
                        ddl_category.SelectedItem = objResponse.CategoryDetails.FirstOrDefault(x => x.CategoryId == this.objResponse.Details.categoryId);
                    }

                    if (this.objResponse.Details.opportunityTypeId > 0)
                    {
                        ddl_type.SelectedItem = objResponse.OpportunityTypeDetails.FirstOrDefault(x => x.A_ID == this.objResponse.Details.opportunityTypeId);

                    }

                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }
        /// <summary>
        /// Builds an OpportunityRequest from the form and posts it; each picker value is read by
        /// SelectedIndex from its ItemsSource, and a field keeps its default when its picker has no
        /// selection.
        /// </summary>
        async void Submit()
        {
            // The loader popup is popped after the request, whether it succeeds or throws.
            await this.Navigation.PushPopupAsync(new CustomLoaderPopup());
            OpportunityRequest RequestPost = new OpportunityRequest();
            RequestPost.opportunityId = OprtunityID;
            // The user id stored in the application properties is read as text and parsed to an
            // int.
            RequestPost.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

            if (ddl_stage.SelectedIndex > -1)
            {
                var stage = (Stage)ddl_stage.ItemsSource[ddl_stage.SelectedIndex];
                RequestPost.stageId = stage.StageId;
            }
            if (ddl_status.SelectedIndex > -1)
            {
                var status = (Status)ddl_status.ItemsSource[ddl_status.SelectedIndex];
                RequestPost.statusId = status.StatusId;
            }
            if (ddl_category.SelectedIndex > -1)
            {
                var category = (CategoryDetail)ddl_category.ItemsSource[ddl_category.SelectedIndex];
                RequestPost.categoryId = category.CategoryId;
            }
            if (ddl_type.SelectedIndex > -1)
            {
                var type = (OpportunityTypeDetail)ddl_type.ItemsSource[ddl_type.SelectedIndex];
                RequestPost.opportunityTypeId = type.A_ID;
            }
            // Products are sent only when the shared list holds at least one item, deleted ones
            // included.
            if (Utils.UpdatedOppotunityProductsVMList != null)
            {
                if (Utils.UpdatedOppotunityProductsVMList.Count > 0)
                {
                    RequestPost.AddOppotunityProductsVMList = Utils.UpdatedOppotunityProductsVMList;
                }
            }
            // Follow-up dates are sent only while that section is shown; each time prints as
            // "hh:mm:ss" and keeps its first five characters, so 09:30:00 yields "09:30" after the
            // date and a space.
            if (stc_folowup.IsVisible)
            {
                RequestPost.startDate = Convert.ToString(SelectedfStartDate) + " " + Convert.ToString(txt_fstart_time.Time).Substring(0, 5);
                RequestPost.endDate = Convert.ToString(SelectedfEndDate) + " " + Convert.ToString(txt_fend_time.Time).Substring(0, 5);
            }
            // With the actual-closure label, the picker's date goes as ActualCloseDate and the
            // expected date loaded by BindDetails is sent back unchanged; otherwise the picker's
            // date becomes the new expected date.
            if (lbl_exp_date.Text == Strings.Actual_Closure_date)
            {
                RequestPost.ActualCloseDate = Convert.ToString(txt_expected_end_Date.Date.ToString("dd/MM/yyyy"));
                RequestPost.expectedClosureDate = Convert.ToString(objResponse.Details.expectedClosureDate.ToString("dd/MM/yyyy"));
            }
            else
            {
                RequestPost.expectedClosureDate = Convert.ToString(txt_expected_end_Date.Date.ToString("dd/MM/yyyy"));
            }
            RequestPost.remarks = edt_remarks.Text;

            HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(RequestPost), Encoding.UTF8, "application/json");
            try
            {
                var Response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.OPPORTUNITY_UPDATE, contentPost);
                var Details = Response.Content.ReadAsStringAsync().Result;
                CommonResonse Response1 = new CommonResonse();
                Response1 = JsonConvert.DeserializeObject<CommonResonse>(Details);
                // On success the server message is shown, Utils.Add_Outcome is set to "ADD" and
                // the page closes; otherwise only the message is shown and the form stays open.
                if (Response1.Status.ToUpper() == Strings.success.ToUpper())
                {
                    XFToast.ShortMessage(Response1.Message);
                    Utils.Add_Outcome = "ADD";
                    await Navigation.PopAsync();
                }
                else
                {
                    XFToast.ShortMessage(Response1.Message);
                }
            }
            catch (Exception)
            {
                // Request or parse errors show a generic message and leave the form open.
                XFToast.ShortMessage("Something went wrong. Please try after some time.");
            }
            await this.Navigation.PopPopupAsync();
        }
        private void Save_Clicked(object sender, EventArgs e)
        {
            // Submit is not awaited and runs only when IsValid returns true.
            if (IsValid())
            {
                Submit();
            }
        }
    }
}
