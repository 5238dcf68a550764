/*
 * Shows the outcome form for one activity, checks it, and posts it as one multipart request. The
 * constructor takes the activity ids from whichever list row it was given and resets the shared
 * product list before filling the dropdowns. OnAppearing then reads the counts that the product
 * and upload pages leave in Utils and UploadFiles. Save_Clicked runs IsValid, which checks only
 * the sections now visible, before Submit copies every visible field into an
 * ActivityOutcomeRequest and attaches the picked files. On success, Submit sets shared Utils flags
 * and pops back to the page underneath.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityOutcome : ContentPage
    {
        /// <summary>
        /// Ids of the activity being closed, kept as the strings the list row carried and turned
        /// into numbers only when the request is built.
        /// </summary>
        string ActivityID, ActivityTypeId, SubactivityTypeId;
        /// <summary>
        /// Follow-up dates in Format, written by the date picker handlers; Submit joins each one
        /// with its picker's time.
        /// </summary>
        string SelectedfStartDate, SelectedfEndDate;
        /// <summary>
        /// DisplayFormat is what the date entries show, and Format is the form sent to the server;
        /// each picked date is written in both.
        /// </summary>
        string DisplayFormat = "dd MMM yyyy";
        string Format = "dd/MM/yyyy";
        /// <summary>
        /// Set to 1 by radP and to 2 by radS.
        /// </summary>
        int endcustomerRadioId;
        ActivityOutcome context;
        SegmentVerticalResponse objResponse = new SegmentVerticalResponse();
        StateResponse objState = new StateResponse();
        CityResponse objCity = new CityResponse();

        /// <summary>
        /// Opens the outcome form for one activity row: a row of the dashboard list
        /// (ManageActivityandResult) or of the activity list (ManageActivityListResult); the
        /// other argument is null.
        /// </summary>
        public ActivityOutcome(ManageActivityandResult activity, ManageActivityListResult listActivity)
        {
            InitializeComponent();
            context = this;
            // One argument is expected to be non-null; the dashboard row wins when both are given,
            // and two nulls throw here.
            if (activity != null)
            {
                ActivityID = activity.Activity_ID;
                ActivityTypeId = activity.ActivityType_ID;
                SubactivityTypeId = activity.SubActivityType_ID;
            }
            else
            {
                ActivityID = listActivity.activityID;
                ActivityTypeId = listActivity.activityTypeId;
                SubactivityTypeId = listActivity.subActivityTypeId;
            }
            // Starts a fresh shared product list so picks from an earlier form do not carry into
            // this one; OnAppearing, IsValid and Submit all read this same list.
            Utils.UpdatedOppotunityProductsVMList = new ObservableCollection<AddOppotunityProductsVM>();
            Utils.addOppotunityProductsVM = null;
            // Convert.ToInt32 throws on a non-numeric id and gives 0 for null.
            BindStatus(Convert.ToInt32(ActivityID));
            BindOrderCategoryType();
            BindProduct();
            BindPartenr();
            BindState();
            BindSegmentVertical();
            BindCompetitor();
        }

        /// <summary>
        /// Back from the product or upload pages: shows the count of selected products and of
        /// picked files.
        /// </summary>
        protected override void OnAppearing()
        {
            // Only entries not flagged IsDeleted are counted: three entries with one deleted show
            // "Selected Product(2)", and a count of 0 hides both the label and the
            // selected-product stack.
            if (Utils.Add == "ADD")
            {
                int count = Utils.UpdatedOppotunityProductsVMList.Count(x => x.IsDeleted == false);
                stc_Product_Selected.IsVisible = count > 0;
                lbl_selected.IsVisible = count > 0;
                lbl_selected.Text = "Selected Product(" + count + ")";
            }
            // lbl_delete is shown only while at least one file is picked, together with the file
            // count.
            if (Utils.File_upload == "ADD")
            {
                lbl_file_selected.IsVisible = UploadFiles.FileCount > 0;
                lbl_delete.IsVisible = UploadFiles.FileCount > 0;
                lbl_file_selected.Text = "Selected Files(" + UploadFiles.FileCount + ")";
            }
            // Both flags are cleared on every appearance, so the labels change again only after
            // another page sets a flag.
            Utils.Add = "";
            Utils.File_upload = "";
        }

        /// <summary>
        /// Radio 1, a new partner: its details, address, GST/PAN/TIN and proprietor.
        /// </summary>
        private void radP_Checked(object sender, EventArgs e)
        {
            // A new partner hides the partner dropdown stack along with the reseller and segment
            // stacks.
            endcustomerRadioId = 1;
            stc_newPartner.IsVisible = true;
            stc_address.IsVisible = true;
            stc_gst_pan_tin.IsVisible = true;
            stc_proprietor.IsVisible = true;
            stc_partner.IsVisible = false;
            stc_Reseller.IsVisible = false;
            stc_segment.IsVisible = false;
        }

        /// <summary>
        /// Radio 2, a new reseller: as a new partner, plus the partner it comes under.
        /// </summary>
        private void radS_Checked(object sender, EventArgs e)
        {
            endcustomerRadioId = 2;
            stc_newPartner.IsVisible = true;
            stc_address.IsVisible = true;
            stc_gst_pan_tin.IsVisible = true;
            stc_proprietor.IsVisible = true;
            // Unlike radP, this shows stc_partner, whose dropdown fills PartnerId in Submit.
            stc_partner.IsVisible = true;
            stc_Reseller.IsVisible = false;
            stc_segment.IsVisible = false;
        }

        // Follow-up dates: the entry shows "dd MMM yyyy", the hidden date picker behind it sets
        // SelectedfStartDate / SelectedfEndDate in "dd/MM/yyyy".
        private void StartDatef_Focused(object sender, FocusEventArgs e)
        {
            // Focus moves from the text entry to the hidden date picker, which opens the picker.
            edt_fstart_date.Unfocus();
            txt_fstart_date.Focus();
            // Any end date shown is cleared because the new start may fall after it, and the end
            // picker's minimum then follows the start.
            edt_fend_date.Text = "";
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                txt_fend_Date.MinimumDate = txt_fstart_date.Date;
            }
        }
        private void Handle_Tapped_fStart_Date(object sender, EventArgs e)
        {
            // Taps reuse the focus handler; the null event argument is never read there.
            StartDatef_Focused(sender, null);
        }
        private void StartDatef_DateSelected(object sender, DateChangedEventArgs e)
        {
            // Writes the same date in both formats so the entry and the value Submit sends stay in
            // step.
            edt_fstart_date.Text = e.NewDate.ToString(DisplayFormat);
            SelectedfStartDate = e.NewDate.ToString(Format);
        }
        private void StartDatef_Unfocused(object sender, FocusEventArgs e)
        {
            // If the picker closes without a selection filling the entry, its current date counts
            // as chosen, which keeps the entry, SelectedfStartDate and the end minimum consistent.
            if (string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                edt_fstart_date.Text = txt_fstart_date.Date.ToString(DisplayFormat);
                SelectedfStartDate = txt_fstart_date.Date.ToString(Format);
                txt_fend_Date.MinimumDate = txt_fstart_date.Date;
            }
        }
        private void EndDatef_Focused(object sender, FocusEventArgs e)
        {
            edt_fend_date.Unfocus();
            txt_fend_Date.Focus();
            // Once a start is shown, the end picker cannot go earlier than it.
            if (!string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                txt_fend_Date.MinimumDate = txt_fstart_date.Date;
            }
        }
        private void Handle_Tapped_fEnd_Date(object sender, EventArgs e)
        {
            EndDatef_Focused(sender, null);
        }
        private void EndDatef_DateSelected(object sender, DateChangedEventArgs e)
        {
            edt_fend_date.Text = e.NewDate.ToString(DisplayFormat);
            SelectedfEndDate = e.NewDate.ToString(Format);
        }
        private void EndDatef_Unfocused(object sender, FocusEventArgs e)
        {
            // As with the start date, a closed picker with an empty entry takes the picker's
            // current date.
            if (string.IsNullOrEmpty(edt_fend_date.Text))
            {
                edt_fend_date.Text = txt_fend_Date.Date.ToString(DisplayFormat);
                SelectedfEndDate = txt_fend_Date.Date.ToString(Format);
            }
        }

        // Submit Button
        public async void Submit()
        {
            // Any exception while building, sending or reading lands in the catch and shows a
            // generic toast, for example a missing UserID or a non-numeric footfall; the loader
            // shown next is closed after the try in both outcomes.
            try
            {
                await Navigation.PushPopupAsync(new CustomLoaderPopup());
            ActivityOutcomeRequest outcomeRequest = new ActivityOutcomeRequest();

            // The string ids are converted here, and a non-numeric id throws into the catch.
            outcomeRequest.activityID = Convert.ToInt64(ActivityID);
            outcomeRequest.activityTypeId = Convert.ToInt16(ActivityTypeId);
            outcomeRequest.subActivityTypeId = Convert.ToInt16(SubactivityTypeId);
            // Application.Current.Properties must hold "UserID"; a missing key throws
            // KeyNotFoundException into the catch.
            outcomeRequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());

            // Each dropdown is read only when something is selected, because SelectedIndex is -1
            // otherwise and the request field then stays null; the selected item is cast to the
            // model type the dropdown was filled with.
            if (ddl_status.SelectedIndex > -1)
            {
                var StatusId = (OutcomeStatus)ddl_status.ItemsSource[ddl_status.SelectedIndex];
                outcomeRequest.outComeStatusId = StatusId.StatusId;
            }
            if (ddl_Order_Type.SelectedIndex > -1)
            {
                var OrderTypeId = (OrderTypeDetail)ddl_Order_Type.ItemsSource[ddl_Order_Type.SelectedIndex];
                outcomeRequest.orderTypeId = OrderTypeId.OrderTypeId;
            }
            if (ddl_opt_type.SelectedIndex > -1)
            {
                var OpportunitytypeId = (OpportunityTypeDetail)ddl_opt_type.ItemsSource[ddl_opt_type.SelectedIndex];
                outcomeRequest.opportunityTypeId = OpportunitytypeId.A_ID;
            }
            if (ddl_opt_category.SelectedIndex > -1)
            {
                var CategoryId = (CategoryDetail)ddl_opt_category.ItemsSource[ddl_opt_category.SelectedIndex];
                outcomeRequest.categoryId = CategoryId.CategoryId;
            }
            if (ddl_product.SelectedIndex > -1)
            {
                var ProductId = (Product)ddl_product.ItemsSource[ddl_product.SelectedIndex];
                outcomeRequest.ProductId = ProductId.PID;
            }

            //Closure Date
            if (stc_order_type.IsVisible)
            {
               // The closure date depends on the order-type stack, the same stack that makes order
               // type, category and type required in IsValid.
               outcomeRequest.expectedClosureDate = Convert.ToString(txt_closure_Date.Date.ToString("dd/MM/yyyy"));
            }
            //Subject Title
            if (stc_subject_title.IsVisible)
            {
                outcomeRequest.subjectTitle = edt_sub_title.Text;
            }

            //Add Product List...
            if (stc_Product_Selected.IsVisible)
            {
                // The whole shared list is sent, each entry with its IsDeleted flag; with no
                // entries the field stays null.
                if (Utils.UpdatedOppotunityProductsVMList.Count > 0)
                {
                    outcomeRequest.AddOppotunityProductsVMList = Utils.UpdatedOppotunityProductsVMList;
                }
            }
            //Address
            if (ddl_state.SelectedIndex > -1)
            {
                var StateId = (State)ddl_state.ItemsSource[ddl_state.SelectedIndex];
                outcomeRequest.StateId = StateId.StateID;
            }
            if (ddl_city.SelectedIndex > -1)
            {
                var CityId = (City)ddl_city.ItemsSource[ddl_city.SelectedIndex];
                outcomeRequest.CityId = CityId.CityID;
            }
            //New Partner and old Partner
            if (stc_newPartner.IsVisible)
            {
                // Organisation, contact, tax and partner fields go out only while the new-partner
                // stack is visible, as radP and radS make it.
                outcomeRequest.OrganisationName = edt_organisation.Text;
                outcomeRequest.Name = edt_ContactName.Text;
                outcomeRequest.EmailId = edt_emailid.Text;
                outcomeRequest.Address = edt_address.Text;
                outcomeRequest.Phone = edt_mobileno.Text;
                outcomeRequest.CompetitorName = edt_competitor.Text;

                outcomeRequest.GST = edt_gst.Text;
                outcomeRequest.PAN = edt_pan.Text;
                outcomeRequest.TIN = edt_tin.Text;
                outcomeRequest.Proprietor = edt_proprietor.Text;
                if (ddl_partner.SelectedIndex > -1)
                {
                    var edt_partner = (Partenr)ddl_partner.ItemsSource[ddl_partner.SelectedIndex];
                    outcomeRequest.PartnerId = edt_partner.PartnerID;
                }
                if (ddl_reseller.SelectedIndex > -1)
                {
                    var edt_reseller = (Reseller)ddl_reseller.ItemsSource[ddl_reseller.SelectedIndex];
                    outcomeRequest.ResellerId = edt_reseller.id;
                }
                if (ddl_segment.SelectedIndex > -1)
                {
                    var edt_segment = (SegmentResult)ddl_segment.ItemsSource[ddl_segment.SelectedIndex];
                    outcomeRequest.SegmentId = edt_segment.Segment_id;
                }
                if (ddl_vertical.SelectedIndex > -1)
                {
                    var edt_vertical = (VerticalResult)ddl_vertical.ItemsSource[ddl_vertical.SelectedIndex];
                    outcomeRequest.VerticaltId = edt_vertical.Vertical_ID;
                }
            }
            if (stc_footfall.IsVisible)
            {
                // IsValid ensures the text is not empty but not that it holds digits, so a
                // non-numeric footfall or one above 32767 throws into the catch.
                outcomeRequest.footFall = Convert.ToInt16(edt_footfall.Text);
                outcomeRequest.Mono = edt_mono.Text;
                outcomeRequest.Color = edt_color.Text;

            }
            if (ddl_competitor.SelectedIndex > -1)
            {
                var CompretitorId = (Competitor)ddl_competitor.ItemsSource[ddl_competitor.SelectedIndex];
                outcomeRequest.competitorId = CompretitorId.CompetitorId;
            }
            if (stc_followup.IsVisible)
            {
                    // A TimeSpan for a time of day prints as "hh:mm:ss", so Substring(0, 5) keeps
                    // hours and minutes: 09:30:00 becomes "09:30", giving a value like "dd/MM/yyyy
                    // 09:30".
                    outcomeRequest.FolloupStartDate = Convert.ToString(SelectedfStartDate) + " " + Convert.ToString(txt_fstart_time.Time).Substring(0, 5);
                    outcomeRequest.FolloupEndDate = Convert.ToString(SelectedfEndDate) + " " + Convert.ToString(txt_fend_time.Time).Substring(0, 5);
                }
            // Start and end are sent whichever sections are visible.
            outcomeRequest.startDate = Convert.ToString(txt_start_date.Date.ToString("dd/MM/yyyy")) + " " + Convert.ToString(txt_start_time.Time).Substring(0, 5);
            outcomeRequest.endDate = Convert.ToString(txt_end_Date.Date.ToString("dd/MM/yyyy")) + " " + Convert.ToString(txt_end_time.Time).Substring(0, 5);

            outcomeRequest.remarks = edt_remarks.Text;
            #region IMAGE & FILE UPLOAD
                // The request travels as a JSON part named ActivityOutcomeVM inside a multipart
                // body, next to the file parts.
                var content = new MultipartFormDataContent();
                HttpContent strUserContent = new StringContent(JsonConvert.SerializeObject(outcomeRequest), Encoding.UTF8, "application/json");
                strUserContent.Headers.Add("Content-Disposition", "form-data; name=\"ActivityOutcomeVM\"");
                content.Add(strUserContent, "ActivityOutcomeVM");
                //for file upload
                content.Headers.ContentType.MediaType = "multipart/form-data";
            if (UploadFiles.FileCount > 0)
            {
                // x numbers the file parts across both lists, media first, so every name is
                // unique: two photos and one document become file0, file1 and file2. A null entry
                // is skipped without using a number.
                int x = 0;
                foreach (var mediaFile in UploadFiles.mediaFileList)
                {
                    if (mediaFile != null)
                    {
                        content.Add(new StreamContent(mediaFile.mediaData.GetStream()), "\"file" + x + "\"", $"\"{mediaFile.mediaData.Path}\"");
                        x = x + 1;
                    }
                }
                foreach (var file in UploadFiles.fileDataList)
                {
                    if (file != null)
                    {
                        content.Add(new StreamContent(file.files.GetStream()), "\"file" + x + "\"", $"\"{file.files.FilePath}\"");
                        x = x + 1;
                    }
                }
            }
            #endregion
            // The reply body is read whatever the HTTP status and parsed as CommonResonse; a body
            // that does not parse, or that has no Status, throws into the catch.
            var strResult = (await GlobalVariables.Client().PostAsync(GlobalAPIURL.ACTIVITY_OUTCOME, content)).Content.ReadAsStringAsync().Result;
            CommonResonse commonResonse = new CommonResonse();
            commonResonse = JsonConvert.DeserializeObject<CommonResonse>(strResult);
            // Status is compared without regard to case by upper-casing both sides.
            if (commonResonse.Status.ToUpper() == Strings.success.ToUpper())
            {
                XFToast.ShortMessage(commonResonse.Message);
                // These shared flags and Utils.Type are set before the page is popped, so they are
                // in place when the page underneath appears.
                Utils.Add_Outcome = "ADD";
                Utils.Add_Activity = "ADD";
                Utils.Type = 1;
                await Navigation.PopAsync();
                // Attachments and the product list are reset only after a successful reply,
                // so a failed submit keeps the files the user picked.
                lbl_selected.Text = "";
                lbl_selected.IsVisible = false;
                UploadFiles.mediaFile = null;
                UploadFiles.fileData = null;
                UploadFiles.mediaFileList = new ObservableCollection<FileUploadModel>();
                UploadFiles.fileDataList = new ObservableCollection<FileUploadModel>();
                UploadFiles.index = 1;
                UploadFiles.FileCount = 0;
                Utils.UpdatedOppotunityProductsVMList = new ObservableCollection<AddOppotunityProductsVM>();
            }
            else
            {
                // On failure the server's message is shown, and the form, files and products stay
                // as they were.
                XFToast.ShortMessage(commonResonse.Message);
            }
            }
            catch(Exception e)
            {
                e.Message.ToString();
                XFToast.ShortMessage("Sorry! Please Try again.");
            }
            // Closes the loader pushed at the start of the try, after success, failure or an
            // exception.
            await Navigation.PopPopupAsync(true);

        }

        private void Save_Clicked(object sender, EventArgs e)
        {
            // Submit is async void and is not awaited, so this handler returns at Submit's first
            // await.
            if (IsValid())
            {
                Submit();
            }
        }
        private bool IsValid()
        {
            // Checks run in a fixed order in one else-if chain, so only the first missing field is
            // toasted and focused. Most checks apply only while their section is visible, but
            // status and remarks are always required.
            bool result = true;
            if (ddl_status.SelectedIndex == -1)
            {
                //Required Activity status
                XFToast.ShortMessage(AlertStrings.Alert_Activity_status);
                ddl_status.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_sub_title.Text) && stc_subject_title.IsVisible == true)
            {
                //Required subject_title
                XFToast.ShortMessage(AlertStrings.Alert_sub_activity_name);
                edt_sub_title.Focus();
                result = false;
            }
            else if (ddl_Order_Type.SelectedIndex == -1 && stc_order_type.IsVisible == true)
            {
                //Required order type
                XFToast.ShortMessage(AlertStrings.Alert_order_type);
                ddl_Order_Type.Focus();
                result = false;
            }
            else if (ddl_opt_category.SelectedIndex == -1 && stc_order_type.IsVisible == true)
            {
                //Required category
                XFToast.ShortMessage(AlertStrings.Alert_opportunity_category);
                ddl_opt_category.Focus();
                result = false;
            }
            else if (ddl_opt_type.SelectedIndex == -1 && stc_order_type.IsVisible == true)
            {
                //Required type
                XFToast.ShortMessage(AlertStrings.Alert_opportunity_type);
                ddl_opt_type.Focus();
                result = false;
            }
            else if (Utils.UpdatedOppotunityProductsVMList.Count == 0 && stc_Add_Product.IsVisible == true)
            {
                //Required product
                XFToast.ShortMessage(AlertStrings.Alert_add_product);
                result = false;
            }
            else if (ddl_product.SelectedIndex == -1 && lbl_star.IsVisible == true)
            {
                //Required product
                XFToast.ShortMessage(AlertStrings.Alert_Product);
                ddl_product.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_footfall.Text) && stc_footfall.IsVisible == true)
            {
                //Required footfall
                XFToast.ShortMessage(AlertStrings.Alert_footfall);
                edt_footfall.Focus();
                result = false;
            }
            else if (stc_followup.IsVisible == true && string.IsNullOrEmpty(edt_fstart_date.Text))
            {
                //Required follow up start date
                XFToast.ShortMessage(AlertStrings.Alert_follow_up_start_date);
                edt_fstart_date.Focus();
                result = false;
            }
            else if (stc_followup.IsVisible == true && string.IsNullOrEmpty(edt_fend_date.Text))
            {
                //Required follow up end date
                XFToast.ShortMessage(AlertStrings.Alert_follow_up_end_date);
                edt_fend_date.Focus();
                result = false;
            }
            else if (string.IsNullOrEmpty(edt_remarks.Text))
            {
                //Required remarks
                XFToast.ShortMessage(AlertStrings.Alert_remarks);
                edt_remarks.Focus();
                result = false;
            }
            return result;
        }
        private void keyFocus()
        {
        }
        private void ViewInVisible()
        {
            // Hides every optional section and unchecks all three radios to return the form to its
            // bare layout; stc_tin and lbl_pclear are the ones set visible.
            stc_followup.IsVisible = false;
            stc_fileupload.IsVisible = false;
            stc_subject_title.IsVisible = false;
            stc_order_type.IsVisible = false;
            stc_order_type.IsVisible = false;
            stc_product.IsVisible = false;
            stc_Add_Product.IsVisible = false;
            stc_Product_Selected.IsVisible = false;
            stc_newPartner.IsVisible = false;
            stc_address.IsVisible = false;
            stc_partner.IsVisible = false;
            stc_Reseller.IsVisible = false;
            stc_competitor.IsVisible = false;
            stc_gst_pan_tin.IsVisible = false;
            stc_radiolist.IsVisible = false;
            stc_segment.IsVisible = false;
            stc_tin.IsVisible = true;
            stc_proprietor.IsVisible = false;
            radC.IsChecked = false;
            radP.IsChecked = false;
            radS.IsChecked = false;
            lbl_pclear.IsVisible = true;
            lbl_star.IsVisible = false;
            stc_footfall.IsVisible = false;
            stc_mono_color.IsVisible = false;
            stc_competitorName.IsVisible = false;
            lbl_selected.IsVisible = false;
            lbl_delete.IsVisible = false;
            lbl_file_selected.IsVisible = false;
            stc_closure_date.IsVisible = false;
            // Only the single picked-file references are dropped here; mediaFileList, fileDataList
            // and FileCount are left as they are.
            if (UploadFiles.mediaFile != null)
            {
            UploadFiles.mediaFile = null;
            }
            if (UploadFiles.fileData != null)
            {
                UploadFiles.fileData = null;
            }
            // The shared product list is replaced only when it holds entries.
            if (Utils.UpdatedOppotunityProductsVMList.Count > 0)
            {
                Utils.UpdatedOppotunityProductsVMList = new ObservableCollection<AddOppotunityProductsVM>();
                Utils.addOppotunityProductsVM = null;
            }
        }
    }
}
