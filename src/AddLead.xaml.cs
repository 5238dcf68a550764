/*
 * Xamarin.Forms page that collects a sales lead and posts it to a web service. Each time it
 * appears it loads the lead source, product category, vertical, customer type and state lists into
 * pickers. Choosing a lead source, product category or state sends a follow-up request that fills
 * the activity number, model number or city picker. All requests go through one HttpClient whose
 * base address and headers are set by whichever method first finds the base address unset. Saving
 * checks the required pickers and text fields, where a red text colour counts as invalid, then
 * posts the lead and opens a thank-you page with the server's result.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.Connectivity;
using System;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddLead : ContentPage
    {

        private ObservableCollection<LeadDataOject> _LeadDataOject;
        /// <summary>
        /// One client per page instance, shared by every request method. Its headers are added only
        /// inside the BaseAddress-null guard, so they are set once. The AuthToken value is captured
        /// on the first request, and later changes to GlobalVariables.AuthToken do not reach this
        /// instance.
        /// </summary>
        private readonly HttpClient _Client = new HttpClient();
        public AddLead()
        {
            InitializeComponent();
        }
        #region[Page Event]
        /// <summary>
        /// Runs every time the page becomes visible, including when it is shown again after a
        /// pushed page is popped. The lookup lists are therefore fetched again on each return.
        /// </summary>
        protected override async void OnAppearing()
        {
            // binddata is async void and is not awaited, so the following lines run before its
            // request completes.
            binddata();
            // Selects the first entry of the title picker so a title is always chosen by default.
            ddltitle.SelectedIndex = 0;
            // Records a screen view under the "Add Lead" name through the shared GlobalVariables
            // helper.
            GlobalVariables.FirebaseScreenTrack("Add Lead",   "Add Lead");

        }
        #endregion
        #region[Bind Data]
        /// <summary>
        /// Fetches all the form's lookup lists in one GET. A single response object carries five
        /// lists, and each is assigned to its own picker.
        /// </summary>
        public async void binddata()
        {
            // When offline, no request is attempted and only a toast is shown. The same pattern is
            // repeated in every network method on this page.
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    string RequestUri = "LeadManagement/LeadEnteryFormDetailBind";

                    // Whichever request method runs first configures the shared client. The later
                    // guards then skip this block, so the headers are not added twice.
                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    // GetStringAsync throws on a non-success HTTP status. That exception, like a
                    // deserialization failure, lands in the catch below and no message is shown to
                    // the user.
                    var response = await _Client.GetStringAsync(RequestUri);
                    var _datalist = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadDataOject>(response);
                    // The status comparison is an exact, case-sensitive string match. Any other
                    // status leaves the pickers with whatever items they already had.
                    if (_datalist.Status == "success")
                    {
                        ddlleadsource.ItemsSource = _datalist.LeadSourceData;
                        ddlproductcategory.ItemsSource = _datalist.ProductCategory;
                        ddlvertial.ItemsSource = _datalist.VerticalDetails;
                        ddlcustomerType.ItemsSource = _datalist.CustomerTypeData;
                        ddlstate.ItemsSource = _datalist.StateData;

                    }
                }
                catch (Exception ex)
                {
                    var m = ex.Message.ToString();
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        #endregion
        #region[Bind Activity No]
        /// <summary>
        /// Loads the activity numbers for one lead source. It posts the lead source ID together
        /// with the logged-in user's ID.
        /// </summary>
        public async void BindActivityNo(int LeadSourceID)
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    string RequestUri = "LeadManagement/BindActivityNumber";

                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    // UserID is kept as an object in Application.Current.Properties, so it is
                    // converted to a string and then parsed as an int. A missing key or a
                    // non-numeric value throws, and the catch below swallows the exception
                    // silently.
                    var _data = new SendDatatogetActivityNo { LeadSourceID = LeadSourceID, UserID = System.Convert.ToInt32((Application.Current.Properties["UserID"].ToString())) };
                    HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(_data), Encoding.UTF8, "application/json");
                    HttpResponseMessage _ms = await _Client.PostAsync(RequestUri, content);
                    // The body is read whatever the HTTP status code. An error body either fails
                    // to deserialize, which is caught, or lacks the "success" status, which leaves
                    // the picker untouched.
                    var result = _ms.Content.ReadAsStringAsync().Result;
                    var _activityNo = new ActivityNoDetails();
                    _activityNo = Newtonsoft.Json.JsonConvert.DeserializeObject<ActivityNoDetails>(result);
                    if (_activityNo.Status == "success")
                    {
                        // Replacing ItemsSource swaps the whole activity list for the newly chosen
                        // lead source.
                        ddlactivityno.ItemsSource = _activityNo.Result;
                    }

                }
                catch (Exception ex)
                {
                    var m = ex.Message.ToString();
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        #endregion
        #region[Bind Model No]
        /// <summary>
        /// Loads the model numbers for one product category and posts only the product ID. Its flow
        /// matches BindActivityNo.
        /// </summary>
        public async void BindModelNo(int ProductID)
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    string RequestUri = "LeadManagement/BindModel";

                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    var _data = new ModelNoSendData { ProductId = ProductID };
                    HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(_data), Encoding.UTF8, "application/json");
                    HttpResponseMessage _ms = await _Client.PostAsync(RequestUri, content);
                    var result = _ms.Content.ReadAsStringAsync().Result;
                    var _ModelNo = new ModelNoDataBind();
                    _ModelNo = Newtonsoft.Json.JsonConvert.DeserializeObject<ModelNoDataBind>(result);
                    if (_ModelNo.Status == "success")
                    {
                        ddlmodelno.ItemsSource = _ModelNo.Result;
                    }

                }
                catch (Exception ex)
                {
                    var m = ex.Message.ToString();
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        #endregion
        #region[Bind City]
        /// <summary>
        /// Loads the cities for one state into the city picker. It follows the same post,
        /// deserialize and status-check flow as the other Bind methods.
        /// </summary>
        public async void BindCity(int StateID)
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    string RequestUri = "LeadManagement/BindCity";

                    if (_Client.BaseAddress == null)
                    {
                        _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                        _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                        _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                    }
                    var _data = new CitySendData { StateID = StateID };
                    HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(_data), Encoding.UTF8, "application/json");
                    HttpResponseMessage _ms = await _Client.PostAsync(RequestUri, content);
                    var result = _ms.Content.ReadAsStringAsync().Result;
                    var _ModelNo = new CityDataObject();
                    _ModelNo = Newtonsoft.Json.JsonConvert.DeserializeObject<CityDataObject>(result);
                    if (_ModelNo.Status == "success")
                    {
                        ddlcity.ItemsSource = _ModelNo.Result;
                    }

                }
                catch (Exception ex)
                {
                    var m = ex.Message.ToString();
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        #endregion
        #region[Check Data]
        #region[LeadClick]
        /// <summary>
        /// Chains the lead source picker to the activity picker. A selection of -1 means nothing is
        /// chosen, so no request is sent.
        /// </summary>
        private void OnLeadSourceChange(object sender, System.EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                // The cast depends on binddata having filled this picker with LeadSourceData
                // items.
                var LeadSourceId = (LeadSourceData)picker.ItemsSource[selectedIndex];
                BindActivityNo(LeadSourceId.LeadSource_ID);
            }
        }
        #endregion
        #region[Product]
        /// <summary>
        /// Chains the product category picker to the model number picker, using the ProductCategory
        /// items loaded by binddata.
        /// </summary>
        private void OnProductCategoryChange(object sender, System.EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                var ProductID = (ProductCategory)picker.ItemsSource[selectedIndex];
                BindModelNo(ProductID.ProductID);
            }
        }
        #endregion
        #region[State]
        /// <summary>
        /// Chains the state picker to the city picker. Until a state is picked, the city picker has
        /// no items, so the city can never be chosen before the state.
        /// </summary>
        private void OnStateChange(object sender, System.EventArgs e)
        {
            var picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;

            if (selectedIndex != -1)
            {
                var stateid = (StateData)picker.ItemsSource[selectedIndex];
                BindCity(stateid.StateID);
            }
        }
        #endregion
        #endregion
        #region[Save Data]
        /// <summary>
        /// Validates the form, builds a LeadInsertData payload and posts it. The activity and model
        /// pickers are optional, and every other picker and the four main text fields are required.
        /// </summary>
        private async void SaveClick(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    // A text field passes when its Text is not null and its colour is not red. An
                    // empty string is not null, so it passes this check. The landline, remark and
                    // URL fields are not checked here.
                    if (ddlleadsource.SelectedIndex > -1 && ddlstate.SelectedIndex > -1 && ddlcity.SelectedIndex > -1 && ddlproductcategory.SelectedIndex > -1 && ddlcustomerType.SelectedIndex > -1 && ddlvertial.SelectedIndex > -1 && txtemailid.Text != null && txtemailid.TextColor != Color.Red && txtname.Text != null && txtname.TextColor != Color.Red && txtmobileno.Text != null && txtmobileno.TextColor != Color.Red && txtorgnisatinname.Text != null && txtorgnisatinname.TextColor != Color.Red)
                    {
                        // Each cast must match the item type that binddata or BindCity put into
                        // that picker. CityResult comes from the BindCity response.
                        var leadsource = (LeadSourceData)ddlleadsource.ItemsSource[ddlleadsource.SelectedIndex];
                        var product = (ProductCategory)ddlproductcategory.ItemsSource[ddlproductcategory.SelectedIndex];
                        var vertical = (VerticalDetail)ddlvertial.ItemsSource[ddlvertial.SelectedIndex];
                        var state = (StateData)ddlstate.ItemsSource[ddlstate.SelectedIndex];
                        var city = (CityResult)ddlcity.ItemsSource[ddlcity.SelectedIndex];
                        var customertype = (CustomerTypeData)ddlcustomerType.ItemsSource[ddlcustomerType.SelectedIndex];

                        string RequestUri = "LeadManagement/LeadEntry";

                        if (_Client.BaseAddress == null)
                        {
                            _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                            _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                            _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                        }
                        var _data = new LeadInsertData();
                        // The entry date uses the device clock and current culture: a two-digit
                        // day, the full month name and a four-digit year.
                        _data.ENTRYDATE = DateTime.Now.ToString("dd MMMM yyyy");
                        // This reads UserID the same way as BindActivityNo, so a missing or
                        // non-numeric value throws into this method's catch.
                        _data.CREATEDBY = System.Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                        _data.LEADSOURCE_ID = leadsource.LeadSource_ID;
                        // No activity chosen sends ACTIVITY_ID 0 instead of leaving the field
                        // unset.
                        if (ddlactivityno.SelectedIndex > -1)
                        {
                            var _activityno = (ActivityData)ddlactivityno.ItemsSource[ddlactivityno.SelectedIndex];
                            _data.ACTIVITY_ID = _activityno.Id;
                        }
                        else
                        {
                            _data.ACTIVITY_ID = 0;
                        }
                        _data.PRODUCT_ID = product.ProductID;
                        _data.VERTICAL_ID = vertical.Vertical_ID;
                        _data.COMPANYNAME = txtorgnisatinname.Text;
                        _data.MOBILE = txtmobileno.Text;
                        _data.EMAILID = txtemailid.Text;
                        _data.ADDRESS = "";
                        _data.STATEID = state.StateID;
                        _data.CITYID = city.CityID;
                        // The model number follows the same rule as the activity: 0 is sent when
                        // nothing is selected.
                        if (ddlmodelno.SelectedIndex > -1)
                        {
                            var _modelnumber = (ModelNoRecord)ddlmodelno.ItemsSource[ddlmodelno.SelectedIndex];
                            _data.PRODUCTMODEL_ID = _modelnumber.Id;
                        }
                        else
                        {
                            _data.PRODUCTMODEL_ID = 0;
                        }
                        _data.CUSTOMERTYPE_ID = customertype.CustomerTypeID;
                        _data.CUSTOMERNAME = txtname.Text;
                        // The landline is optional, and a null value is sent as an empty string.
                        // The remark on the next lines is passed through as is, so it may be null.
                        _data.PHONENO = txtlandline.Text != null ? txtlandline.Text : "";
                        _data.PIN = "";
                        _data.CUSTOMERREMARK = txtreamrk.Text;
                        _data.STATUS = 1;
                        _data.SR = 1;
                        // The URL is optional and follows the same null-to-empty rule as the
                        // landline.
                        _data.URL = txturl.Text != null ? txturl.Text : "";
                        _data.SUB_USERTYPE = 0;
                        _data.SUB_USERID = 0;
                        _data.reqQTY = "";





                        HttpContent content = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(_data), Encoding.UTF8, "application/json");
                        HttpResponseMessage _ms = await _Client.PostAsync(RequestUri, content);
                        // As in the Bind methods, the body is deserialized whatever the HTTP
                        // status code.
                        var result = _ms.Content.ReadAsStringAsync().Result;
                        var _insertstatus = new LeadInsertObject();
                        _insertstatus = Newtonsoft.Json.JsonConvert.DeserializeObject<LeadInsertObject>(result);
                        // Only a "success" status moves the user on. Any other status leaves the
                        // form as it is with no message.
                        if (_insertstatus.Status == "success")
                        {
                            // The server's Result is passed to ThankYouPage, and the form page
                            // stays on the stack beneath it.
                            await Navigation.PushAsync(new ThankYouPage(_insertstatus.Result));
                        }
                    }
                    else
                    {
                        #region[CheckingData]
                        // These checks run in a different order from the combined condition above.
                        // Only the first failing field gets a toast, so a missing customer type
                        // and a missing name together report only the customer type.
                        if (ddlcustomerType.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select customer type");
                        }
                        else if (txtname.Text == null || txtname.TextColor == Color.Red)
                        {
                            XFToast.ShortMessage("Please enter name");
                        }
                        else if (ddlleadsource.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select lead source");
                            // Only the lead source error also moves focus to the offending
                            // control.
                            ddlleadsource.Focus();
                        }
                        else if (ddlproductcategory.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select product");
                        }
                        else if (ddlvertial.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select vertical");
                        }
                        else if (ddlstate.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select state");
                        }
                        else if (ddlcity.SelectedIndex == -1)
                        {
                            XFToast.ShortMessage("Please select city");
                        }
                        else if (txtorgnisatinname.Text == null || txtorgnisatinname.TextColor == Color.Red)
                        {
                            XFToast.ShortMessage("Please enter organization name");
                        }
                        else if (txtemailid.Text == null || txtemailid.TextColor == Color.Red)
                        {
                            XFToast.ShortMessage("Please enter email ID");
                        }
                        else if (txtmobileno.Text == null || txtmobileno.TextColor == Color.Red)
                        {
                            XFToast.ShortMessage("Please enter mobile no");
                        }
                        else
                        {
                            XFToast.ShortMessage("Please enter valid data");
                        }
                        #endregion
                    }
                }
                catch (Exception ex)
                {
                    // Unlike the Bind methods, a failure while saving is reported to the user with
                    // a generic toast.
                    var m = ex.Message.ToString();
                    XFToast.ShortMessage("Unable to save lead. Please try again.");
                }
            }
            else
            {
                XFToast.ShortMessage("Please check internet connection.");
            }
        }
        #endregion
        #region[Navigate Login]
        /// <summary>
        /// Pushes a new Login page on top of the current stack, so this page stays underneath it.
        /// </summary>
        public async void Navigatebutton()
        {
            await Navigation.PushAsync(new Login());
        }
        #endregion
    }
}
