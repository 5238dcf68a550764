/*
 * Lets the user narrow a partner search by location and product, then opens a filtered partner
 * list with those choices. The constructor fills the two product pickers with a GET request. The
 * national and region tabs switch panels. The region tab rebuilds a list of region checkboxes from
 * the same endpoint, and each toggle rebuilds a comma-separated region string that is POSTed to
 * fetch states. Picking a state POSTs for its cities. One HttpClient serves every call, and the
 * submit handler gathers the selections, with blanks for anything unset, into a PartnerSendData
 * for the next page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http.Headers;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using QuadaRo.viewModel;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskQuesPartnerFilter : ContentPage
    {
        /// <summary>
        /// One client for the page's whole life; HttpClient only accepts a BaseAddress before its
        /// first request, so only the constructor's load sets it unguarded and later calls
        /// configure it just when it is still null.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Value handed in by the caller and passed on untouched to the next page on submit.
        /// </summary>
        string shared = "";
        FinalQuestionSend _finalQuesSend = new FinalQuestionSend();
        /// <summary>
        /// IDs of the currently checked region boxes, in the order they were checked.
        /// </summary>
        List<string> RegionID = new List<string>();
        /// <summary>
        /// Comma-joined form of RegionID sent to the state lookup and on submit; it stays null
        /// until a region is toggled or the region tab is opened.
        /// </summary>
        string strAllRegions;
        public AskQuesPartnerFilter(string shareWith, FinalQuestionSend finalQuesData)
        {
            InitializeComponent();
            shared = shareWith;
            DropDownBindOnLoad();
            // DropDownBindOnLoad is async void, so it returns at its first await and this
            // assignment runs before the product pickers are filled.
            _finalQuesSend = finalQuesData;
        }

        /// <summary>
        /// Records a screen view each time the page comes into view, not only on first load.
        /// </summary>
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Channel Speak", "Channel Speak Partner Filter");
        }

        public async void DropDownBindOnLoad()
        {
            try
            {
                string _allRegionSendURI = "ChannelSpeak/CSPDepartmentAreaRegionPartnerCategoryProductBind";
                // This runs first on a fresh client, so the header and base address are added
                // exactly once; the guarded copies in later methods skip this block.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                HttpResponseMessage _Response;
                _Response = await _Client.GetAsync(_allRegionSendURI);
                string _Content = _Response.Content.ReadAsStringAsync().Result;
                AskQuestionObject AllRegionobj = new AskQuestionObject();
                AllRegionobj = JsonConvert.DeserializeObject<AskQuestionObject>(_Content);
                // Only a "success" status fills the pickers; any other status leaves them empty.
                if (AllRegionobj.Status == "success")
                {
                    this.ddlProductCat.ItemsSource = AllRegionobj.ProductCategoryData;
                    this.ddlProductProCat.ItemsSource = AllRegionobj.ProductData;

                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a network error or unparsable JSON, is caught here and the
                // pickers keep their previous sources.
                ex.Message.ToString();
            }
        }

        public async void RegionsBind()
        {
            try
            {
                string _allRegionSendURI = "ChannelSpeak/CSPDepartmentAreaRegionPartnerCategoryProductBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                HttpResponseMessage _Response;
                _Response = await _Client.GetAsync(_allRegionSendURI);
                string _Content = _Response.Content.ReadAsStringAsync().Result;
                AskQuestionObject AllRegionobj = new AskQuestionObject();
                AllRegionobj = JsonConvert.DeserializeObject<AskQuestionObject>(_Content);
                // Besides refilling the product pickers, this builds a checkbox with a label
                // beside it for each region returned.
                if (AllRegionobj.Status == "success")
                {
                    this.ddlProductCat.ItemsSource = AllRegionobj.ProductCategoryData;
                    this.ddlProductProCat.ItemsSource = AllRegionobj.ProductData;

                    Checkbox CheckBox = new Checkbox();
                    Label lbl = new Label();
                    foreach (RegionData regdata in AllRegionobj.RegionData)
                    {
                        // The box carries its region ID in BindingContext, and the change handler
                        // reads it back from there; the name shows in the separate label.
                        CheckBox = new Checkbox { IsChecked = false, Margin = -5, BindingContext = regdata.RegionID };
                        CheckBox.Checked += _chk_RegionChecked;
                        lbl = new Label { Margin = -2, Text = regdata.RegionName, LineBreakMode = LineBreakMode.NoWrap };
                        stkRegionChk.Children.Add(CheckBox);
                        stkRegionChk.Children.Add(lbl);
                    }

                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        /// <summary>
        /// Handles both directions: a checked box adds its ID and an unchecked one removes it. For
        /// example, checking 3 then 7 gives "3,7", and unchecking 3 then gives "7".
        /// </summary>
        void _chk_RegionChecked(object sender, EventArgs e)
        {
            // Any toggle reveals the state and product sections, even one that leaves no region
            // checked, and the states are then requested with an empty region string.
            stkDdlState.IsVisible = true;
            stkProducts.IsVisible = true;
            Checkbox chk = (Checkbox)sender;
            if (chk.IsChecked)
            {
                RegionID.Add(Convert.ToString(chk.BindingContext));
            }
            else
            {
                RegionID.Remove(Convert.ToString(chk.BindingContext));
            }
            string[] myarray = RegionID.ToArray();
            strAllRegions = string.Join(",", myarray);
            DdlStateBind();
        }

        public async void DdlStateBind()
        {
            try
            {
                string _allStateSendURI = "ChannelSpeak/CSPStateBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var _StateFetchBindObject = new StateSend() { Region = strAllRegions };
                var json = JsonConvert.SerializeObject(_StateFetchBindObject);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage _StateResponse;
                _StateResponse = await _Client.PostAsync(_allStateSendURI, content);
                string _StateContent = _StateResponse.Content.ReadAsStringAsync().Result;
                StateObject StateResult = new StateObject();
                StateResult = JsonConvert.DeserializeObject<StateObject>(_StateContent);
                if (StateResult.Status == "success")
                {
                    this.ddlState.ItemsSource = StateResult.Result;
                }
            }
            catch (Exception)
            {

            }
        }

        async void TabNationalClick(object sender, EventArgs args)
        {
            // Which radio option is on is stored only as the image file name, so every check
            // compares against "ic_radiobuttonon.png".
            if (((FileImageSource)imgNationalRadioBtn.Source).File != "ic_radiobuttonon.png")
            {
                imgNationalRadioBtn.Source = "ic_radiobuttonon.png";
                imgRegionRadioBtn.Source = "ic_radiobuttonof.png";
            }
            // Only switches panels here; regions checked earlier stay in strAllRegions and are
            // still sent on submit.
            this.stkProducts.IsVisible = true;
            this.stkRegion.IsVisible = false;
        }

        async void TabRegionClick(object sender, EventArgs args)
        {
            // Reloading happens only when switching from national, so tapping an already active
            // region tab keeps the current ticks.
            if (((FileImageSource)imgRegionRadioBtn.Source).File != "ic_radiobuttonon.png")
            {
                imgRegionRadioBtn.Source = "ic_radiobuttonon.png";
                imgNationalRadioBtn.Source = "ic_radiobuttonof.png";
                // Old boxes and IDs are cleared before RegionsBind adds fresh ones, so stale
                // regions cannot remain in the joined string.
                stkRegionChk.Children.Clear();
                RegionID.Clear();
                strAllRegions = "";
                RegionsBind();
            }
            this.stkRegion.IsVisible = true;
            this.stkProducts.IsVisible = false;
        }

        async void Index_changeddlState(System.Object sender, System.EventArgs args)
        {
            stkDdlCity.IsVisible = true;
            StateDataa StateSelected = new StateDataa();
            Picker myPicker = (Picker)sender;
            int selectedIndex = myPicker.SelectedIndex;
            // With no selection (-1), a fresh StateDataa is sent, so the city request carries that
            // object's default StateID.
            if (selectedIndex != -1)
            {
                StateSelected = (StateDataa)myPicker.ItemsSource[selectedIndex];
            }

            try
            {
                string _allCitySendURI = "ChannelSpeak/CSPCityBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                var _CityFetchBindObject = new StateSend() { StateID = Convert.ToString(StateSelected.StateID) };
                var json = JsonConvert.SerializeObject(_CityFetchBindObject);
                var content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage _CityResponse;

                _CityResponse = await _Client.PostAsync(_allCitySendURI, content);
                string _CityContent = _CityResponse.Content.ReadAsStringAsync().Result;
                CityObject CityResult = new CityObject();
                CityResult = JsonConvert.DeserializeObject<CityObject>(_CityContent);
                if (CityResult.Status == "success")
                {
                    this.ddlCity.ItemsSource = CityResult.Result;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
        }

        async void btnSubmit_clicked(object sender, EventArgs e)
        {
            StateDataa StateSelectedForSend = new StateDataa();
            CityResult1 CitySelectedForSend = new CityResult1();
            // State and city count only when the state section is shown and both pickers have a
            // choice; otherwise the default objects reach the checks against 0 below, and those
            // send empty strings.
            if (stkDdlState.IsVisible == true && ddlState.SelectedIndex != -1 && ddlCity.SelectedIndex != -1)
            {
                StateSelectedForSend = (StateDataa)this.ddlState.ItemsSource[this.ddlState.SelectedIndex];
                CitySelectedForSend = (CityResult1)this.ddlCity.ItemsSource[this.ddlCity.SelectedIndex];
            }
            string loc = "";
            // The location type is whatever the active radio image's BindingContext holds, read as
            // a string.
            if (((FileImageSource)imgNationalRadioBtn.Source).File != "ic_radiobuttonon.png")
            {
                loc = Convert.ToString(imgRegionRadioBtn.BindingContext);
            }
            else
            {
                loc = Convert.ToString(imgNationalRadioBtn.BindingContext);
            }

            PartnerSendData BindAPIData = new PartnerSendData();

            ProductCategoryData SelectedProductCatToSend = new ProductCategoryData();
            if (ddlProductCat.SelectedIndex != -1)
            {
                SelectedProductCatToSend = (ProductCategoryData)this.ddlProductCat.ItemsSource[this.ddlProductCat.SelectedIndex];
                // Product takes the chosen category's ProductID, and PartnerCategoryType below
                // takes the second picker's PartnerID, or 0 when nothing is picked.
                BindAPIData.Product = Convert.ToString(SelectedProductCatToSend.ProductID);
            }
            else
            {
                BindAPIData.Product = "";
            }
            ProductData SelectedProductToSend = new ProductData();
            if (ddlProductProCat.SelectedIndex != -1)
            {
                SelectedProductToSend = (ProductData)this.ddlProductProCat.ItemsSource[this.ddlProductProCat.SelectedIndex];
                BindAPIData.PartnerCategoryType = Convert.ToInt32(SelectedProductToSend.PartnerID);
            }
            else
            {
                BindAPIData.PartnerCategoryType = 0;
            }
            if (StateSelectedForSend.StateID != 0)
            {
                BindAPIData.StateID = Convert.ToString(StateSelectedForSend.StateID);
            }
            else
            {
                BindAPIData.StateID = "";
            }
            // Normalises a never-set region string from null to empty so RegionID is never sent as
            // null.
            if (strAllRegions == null || strAllRegions == "")
            {
                strAllRegions = "";
            }
            if (CitySelectedForSend.CityID != 0)
            {
                BindAPIData.CityID = Convert.ToString(CitySelectedForSend.CityID);
            }
            else
            {
                BindAPIData.CityID = "";
            }
            BindAPIData.LocationType = loc;
            BindAPIData.RegionID = strAllRegions;
            // These filter fields are always sent blank from this page.
            BindAPIData.UserName = "";
            BindAPIData.UserType = "";
            BindAPIData.PartnerCategory = "";

            // The question data given to the constructor goes on unchanged together with the built
            // filter, so the next page receives both.
            await this.Navigation.PushAsync(new FilteredPartnerListCP(_finalQuesSend, BindAPIData, shared));

        }
    }
}
