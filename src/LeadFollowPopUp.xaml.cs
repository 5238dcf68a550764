/*
 * Lets the user record the next follow-up on one lead, either as still in process or as closed.
 * The constructor fills the Yes/No pickers and posts the lead ID to LeadCloseActivityProductBind,
 * whose reply fills the header labels and the product, closing-status and activity pickers;
 * picking a product then loads its models. The text of lblradiostatus, "0" or "1", is the mode
 * flag read by the toggle, validation and submit code. On submit, ISValidate checks the fields,
 * then every field is posted to InsertDetailsForNextFolloup, and success opens a ThankYouPage. All
 * requests share one HttpClient, configured by whichever request runs first.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class LeadFollowPopUp : ContentPage
    {
        /// <summary>
        /// Shared by all three requests; its base address and headers are set once, by the first
        /// request that finds BaseAddress null.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Lead ID kept from the constructor so OnSubmitClick can send it back with the follow-up.
        /// </summary>
        int LeadIDNext;
        public LeadFollowPopUp(int LeadID)
        {
            InitializeComponent();
            // Keeps the next follow-up date from being set before today.
            pickerdate.MinimumDate = DateTime.Today;
            // SetButton flips whatever mode the XAML starts the flag in, so the page opens in the
            // opposite mode.
            SetButton();
            AccessoriesBind();
            // This async void call is not awaited: it runs until its first await, so LeadIDNext is
            // assigned while the request is still pending, and the pickers fill in later.
            LeadFollowupdataBind(LeadID);
            LeadIDNext = LeadID;
        }
        protected async override void OnAppearing()
        {
#pragma warning disable CS0618 // Type or member is obsolete
            GlobalVariables.FirebaseScreenTrack("Lead", "Lead followup page");
#pragma warning restore CS0618 // Type or member is obsolete
        }
        /// <summary>
        /// Both pickers share one list in which index 0 is Yes and index 1 is No; OnSubmitClick
        /// relies on that order when it maps SelectedIndex to "Y" or "N".
        /// </summary>
        public void AccessoriesBind()
        {
            LeadAccessories YesObj = new LeadAccessories()
            {
                Name = "Yes",
                Value = "Y"
            };
            LeadAccessories NoObj = new LeadAccessories()
            {
                Name = "No",
                Value = "N"
            };
            List<LeadAccessories> LList = new List<LeadAccessories>();
            LList.Add(YesObj);
            LList.Add(NoObj);
            ddlaccessories.ItemsSource = LList;
            ddlconsumable.ItemsSource = LList;
        }
        /// <summary>
        /// Shows the consumable detail entry only while the consumable picker holds the item whose
        /// Value is "Y".
        /// </summary>
        public void consumableIndexChanged(object sender, EventArgs e)
        {
            if (((LeadAccessories)ddlconsumable.ItemsSource[ddlconsumable.SelectedIndex]).Value == "Y")
            {
                stackconsumable.IsVisible = true;
            }
            else
            {
                stackconsumable.IsVisible = false;
            }
        }
        /// <summary>
        /// Same rule for accessories: the detail entry is visible only while "Y" is chosen.
        /// </summary>
        public void accessorieIndexChanged(object sender, EventArgs e)
        {
            if (((LeadAccessories)ddlaccessories.ItemsSource[ddlaccessories.SelectedIndex]).Value == "Y")
            {
                stackaccessories.IsVisible = true;
            }
            else
            {
                stackaccessories.IsVisible = false;
            }
        }


        /// <summary>
        /// Runs when a product category is picked and replaces the model picker's items with the
        /// models the server returns for that product's Product_ID.
        /// </summary>
        private async void BindModel(object sender, EventArgs args)
        {
            try
            {
                // Read before the indicator is shown, so a failure here skips straight to the
                // catch.
                ProductDetailFollowUPPopUp obj = (ProductDetailFollowUPPopUp)ddlProductCategory.ItemsSource[ddlProductCategory.SelectedIndex];
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string ApiUrl = "LeadManagement/LeadCloseModelBind";

                // A null BaseAddress means no request has run yet; HttpClient refuses a new
                // BaseAddress once it has sent a request, and adding AuthToken again would repeat
                // the header.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }

                HttpContent content = new StringContent(JsonConvert.SerializeObject(new BindModelNoSendData()
                {
                    ProductID = obj.Product_ID
                }), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(ApiUrl, content);
                string jsonresult = response.Content.ReadAsStringAsync().Result;
                BindModelNoObject z = new BindModelNoObject();
                // Status and Result come from the reply body; any other status shows the server's
                // Message as a toast.
                z = JsonConvert.DeserializeObject<BindModelNoObject>(jsonresult);
                if (z.Status == "success")
                {
                    ddlModelNo.ItemsSource = z.Result;
                }
                else
                {
                    XFToast.ShortMessage(z.Message);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        /// <summary>
        /// Loads the lead's header details and the three server-driven pickers; any status other
        /// than "success" leaves the page empty without a message.
        /// </summary>
        public async void LeadFollowupdataBind(int LeadID)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string ApiUrl = "LeadManagement/LeadCloseActivityProductBind";

                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }

                HttpContent content = new StringContent(JsonConvert.SerializeObject(new LeadFolloupSendData()
                {
                    LeadID = LeadID
                }), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(ApiUrl, content);
                string jsonresult = response.Content.ReadAsStringAsync().Result;
                ProductDetailFollowUPPopUpObject z = new ProductDetailFollowUPPopUpObject();
                z = JsonConvert.DeserializeObject<ProductDetailFollowUPPopUpObject>(jsonresult);
                if (z.Status == "success")
                {
                    lblleadno.Text = z.LeadDetails.Lead_No;
                    lbldate.Text = z.LeadDetails.EntryDate;
                    lblproduct.Text = z.LeadDetails.ProductName;
                    lblvertical.Text = z.LeadDetails.VerticalName;
                    // CustomerType may be missing from the reply, in which case "NA" is shown.
                    lblcustomertype.Text = z.LeadDetails.CustomerType!= null ? z.LeadDetails.CustomerType.ToString() :"NA";
                    ddlProductCategory.ItemsSource = z.ProductDetails;
                    // The closing-status list and the activity list fill the two mode sections
                    // separately; ISValidate treats index 0 of the closing-status list specially.
                    ddlleadstatusClosed.ItemsSource = z.LeadStatus;
                    ddlLeadStatusInProcess.ItemsSource = z.ActivityDetails;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        /// <summary>
        /// Tap handler with the same body as SetButton: each call flips the flag between "1",
        /// in-process section shown, and "0", closed section shown, and swaps the radio images to
        /// match.
        /// </summary>
        public void SetradioButton(object sender, EventArgs e)
        {
            if (lblradiostatus.Text == "0")
            {
                lblradiostatus.Text = "1";
                imginprocess.Source = "ic_radiobuttonon.png";
                imgclose.Source = "ic_radiobuttonof.png";
                StackClosed.IsVisible = false;
                StackInProcess.IsVisible = true;
            }
            else
            {
                lblradiostatus.Text = "0";
                imgclose.Source = "ic_radiobuttonon.png";
                imginprocess.Source = "ic_radiobuttonof.png";
                StackClosed.IsVisible = true;
                StackInProcess.IsVisible = false;
            }
        }
        /// <summary>
        /// Called once from the constructor to put the flag, images and sections into a consistent
        /// state.
        /// </summary>
        public void SetButton()
        {
            if (lblradiostatus.Text == "0")
            {
                lblradiostatus.Text = "1";
                imginprocess.Source = "ic_radiobuttonon.png";
                imgclose.Source = "ic_radiobuttonof.png";
                StackClosed.IsVisible = false;
                StackInProcess.IsVisible = true;
            }
            else
            {
                lblradiostatus.Text = "0";
                imgclose.Source = "ic_radiobuttonon.png";
                imginprocess.Source = "ic_radiobuttonof.png";
                StackClosed.IsVisible = true;
                StackInProcess.IsVisible = false;
            }
        }
        /// <summary>
        /// Returns "success" or the message to show as a toast. In-process mode ("1") needs an
        /// activity and a non-null remark. Closed mode needs a remark and a closing status; the
        /// status at index 0 also needs category, model, unit, amount and comment, while any other
        /// status needs only unit, amount and comment.
        /// </summary>
        public string ISValidate()
        {
            if (lblradiostatus.Text == "1")
            {
                if (ddlLeadStatusInProcess.SelectedIndex > -1)
                {
                    var dt = pickerdate.Date;
                    // If an activity is picked but the remark is null, control falls through: the
                    // -1 check below fails and the remark message is returned.
                    if (txtremark.Text != null)
                    {
                        return "success";
                    }
                }
                if (ddlLeadStatusInProcess.SelectedIndex == -1)
                {
                    return "Please Select Lead Activity";
                }
                return "Pelase Enter Remark";
            }

            if (txtremark.Text != null)
            {
                if (ddlleadstatusClosed.SelectedIndex > -1)
                {
                    if (ddlleadstatusClosed.SelectedIndex == 0)
                    {
                        // These success tests check only for null, while the messages below also
                        // treat "" as missing for unit and amount.
                        if (txtremark.Text != null && ddlProductCategory.SelectedIndex > -1 && ddlModelNo.SelectedIndex > -1 && txtunit.Text != null && txtamount.Text != null && txtcomment.Text != null)
                        {
                            return "success";
                        }
                        else
                        {
                            if (txtremark.Text == null)
                            {
                                return "Please Enter Remark";
                            }
                            else if (ddlProductCategory.SelectedIndex <= -1)
                            {
                                return "Please Select Category";
                            }
                            else if (ddlModelNo.SelectedIndex <= -1)
                            {
                                return "Please Select Model";
                            }
                            else if (txtunit.Text == null || txtunit.Text == "")
                            {
                                return "Please Enter Unit";
                            }
                            else if (txtamount.Text == null || txtamount.Text == "")
                            {
                                return "Please Enter Amount";
                            }
                            else
                            {
                                return "Please Enter Comment";
                            }
                        }
                    }
                    else
                    {
                        // LeadStatusClosed writes "0" into unit and amount for statuses other than
                        // "W", so those two fields are already non-null here.
                        if (txtunit.Text != null && txtamount.Text != null && txtcomment.Text != null)
                        {
                            return "success";
                        }
                        else
                        {
                            if (txtunit.Text == null || txtunit.Text == "")
                            {
                                return "Please Enter Unit";
                            }
                            else if (txtamount.Text == null || txtamount.Text == "")
                            {
                                return "Please Enter Amount";
                            }
                            else
                            {
                                return "Please Enter Comment";
                            }
                        }
                    }
                }
                return "Please Select Lead Status";
            }
            return "Please Enter Remark";
        }
        /// <summary>
        /// Validates first; only on "success" does it build and post the follow-up, otherwise the
        /// validation message is shown as a toast.
        /// </summary>
        private async void OnSubmitClick(object sender, EventArgs args)
        {
            try
            {
                string checkserver = ISValidate();
                if (checkserver == "success")
                {
                    indicator.IsRunning = true;
                    indicator.IsVisible = true;
                    string ApiUrl = "LeadManagement/InsertDetailsForNextFolloup";

                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }

                    LeadFollowUPSendData Sd = new LeadFollowUPSendData();

                    Sd.LeadID = LeadIDNext;
                    // Mode flag "1" sends "P" and "0" sends "C" as Lead_status.
                    if (lblradiostatus.Text == "1")
                    {
                        Sd.Lead_status = "P";
                    }
                    else
                    {
                        Sd.Lead_status = "C";
                    }
                    // Both pickers are read whatever the mode, so a choice left in the hidden
                    // section is still sent; nothing picked sends 0 or "".
                    if (ddlLeadStatusInProcess.SelectedIndex > -1)
                    {
                        ActivityDetailFollowUPPopUp obj = (ActivityDetailFollowUPPopUp)ddlLeadStatusInProcess.ItemsSource[ddlLeadStatusInProcess.SelectedIndex];
                        Sd.ActivityId = obj.ID;
                    }
                    else
                    {
                        Sd.ActivityId = 0;
                    }
                    Sd.Followupdate = pickerdate.Date;
                    Sd.Remark = txtremark.Text != null ? txtremark.Text : "";
                    // Needs UserID, UserTypeID and RoleID in the application properties; a missing
                    // key throws and ends in the catch below without a message.
                    Sd.userid = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                    Sd.usertype = Convert.ToInt32(Application.Current.Properties["UserTypeID"].ToString());
                    Sd.roleid = Convert.ToInt32(Application.Current.Properties["RoleID"].ToString());
                    if (ddlleadstatusClosed.SelectedIndex > -1)
                    {
                        LeadStatuFollowUPPopUp obj = (LeadStatuFollowUPPopUp)ddlleadstatusClosed.ItemsSource[ddlleadstatusClosed.SelectedIndex];
                        Sd.LeadStatus = obj.StatusVal.ToString();
                    }
                    else
                    {
                        Sd.LeadStatus = "";
                    }
                    Sd.No_of_Units = txtunit.Text != null ? txtunit.Text : "";
                    if (ddlModelNo.SelectedIndex > -1)
                    {
                        // The same selected model ID is sent as both Source_Model_No and
                        // Actual_Model_No, and Change_Model_No is always "".
                        BindModelNoResult obj = (BindModelNoResult)ddlModelNo.ItemsSource[ddlModelNo.SelectedIndex];
                        Sd.Source_Model_No = obj.Id.ToString();
                    }
                    else
                    {
                        Sd.Source_Model_No = "";
                    }
                    Sd.Change_Model_No = "";
                    if (ddlProductCategory.SelectedIndex > -1)
                    {
                        ProductDetailFollowUPPopUp obj = (ProductDetailFollowUPPopUp)ddlProductCategory.ItemsSource[ddlProductCategory.SelectedIndex];
                        Sd.Product_Category = obj.Product_ID.ToString();
                    }
                    else
                    {
                        Sd.Product_Category = "";
                    }
                    if (ddlModelNo.SelectedIndex > -1)
                    {
                        BindModelNoResult obj = (BindModelNoResult)ddlModelNo.ItemsSource[ddlModelNo.SelectedIndex];
                        Sd.Actual_Model_No = obj.Id.ToString();
                    }
                    else
                    {
                        Sd.Actual_Model_No = "";
                    }
                    Sd.Amount = txtamount.Text != null ? txtamount.Text : "";
                    // Index 0 is "Yes" in the shared list, so only that choice sends "Y"; "No" or
                    // no choice at all (-1) sends "N".
                    if (ddlaccessories.SelectedIndex == 0)
                    {
                        Sd.Non_KM = "Y";
                    }
                    else
                    {
                        Sd.Non_KM = "N";
                    }
                    Sd.Non_KM_Detail = txtaccessories.Text != null ? txtaccessories.Text : "";
                    if (ddlconsumable.SelectedIndex == 0)
                    {
                        Sd.Consumable = "Y";
                    }
                    else
                    {
                        Sd.Consumable = "N";
                    }
                    Sd.Consumable_Detail = txtconsumable.Text != null ? txtconsumable.Text : "";
                    Sd.Brand_Name = txtbrand.Text != null ? txtbrand.Text : "";
                    Sd.Comment = txtcomment.Text != null ? txtcomment.Text : "";
                    HttpContent content = new StringContent(JsonConvert.SerializeObject(Sd), Encoding.UTF8, "application/json");
                    HttpResponseMessage response = await _Client.PostAsync(ApiUrl, content);
                    string jsonresult = response.Content.ReadAsStringAsync().Result;
                    ProductDetailFollowUPPopUpObject z = new ProductDetailFollowUPPopUpObject();
                    // The reply is parsed with the lead-detail type only for its Status and
                    // Message.
                    z = JsonConvert.DeserializeObject<ProductDetailFollowUPPopUpObject>(jsonresult);
                    if (z.Status == "success")
                    {
                        XFToast.ShortMessage(z.Message);
                        // Pushes the thank-you page with "FU" once the server reports success; the
                        // page stays on the stack beneath it.
                        await Navigation.PushAsync(new ThankYouPage("FU"));
                    }
                    else
                    {
                        XFToast.ShortMessage(z.Message);
                    }

                }
                else
                {
                    XFToast.ShortMessage(checkserver);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Also runs after a validation failure, when the indicator was never shown.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Rearranges the closed section for the picked closing status. "W" shows the win/lost
        /// frame, unit, category and product areas and clears unit and amount for typing; "D" and
        /// every other value hide them, show the competitor area and fill unit and amount with "0".
        /// </summary>
        private async void LeadStatusClosed(object sender, EventArgs args)
        {
            if (ddlleadstatusClosed.SelectedIndex > -1)
            {
                LeadStatuFollowUPPopUp obj = (LeadStatuFollowUPPopUp)ddlleadstatusClosed.ItemsSource[ddlleadstatusClosed.SelectedIndex];
                if (obj.StatusVal == "W")
                {
                    stackunit.IsVisible = true;
                    txtunit.Text = "";
                    txtamount.Text = "";

                    frameWinLost.IsVisible = true;
                    stackCompetitor.IsVisible = false;
                    stackcategory.IsVisible = true;
                    // stackunit is already made visible above; setting it again has no further
                    // effect.
                    stackunit.IsVisible = true;
                    stproduct.IsVisible = true;
                }
                else if (obj.StatusVal == "D")
                {
                    frameWinLost.IsVisible = false;
                    stackunit.IsVisible = false;
                    txtunit.Text = "0";
                    txtamount.Text = "0";
                    stackCompetitor.IsVisible = true;
                    stackcategory.IsVisible = false;
                    stproduct.IsVisible = false;
                }
                else
                {
                    frameWinLost.IsVisible = false;
                    stackunit.IsVisible = false;
                    txtunit.Text = "0";
                    txtamount.Text = "0";
                    stackCompetitor.IsVisible = true;
                    stackcategory.IsVisible = false;
                    stproduct.IsVisible = false;
                }
            }
        }
    }
}
