/*
 * Works as a filter popup for an opportunity list page. The constructor loads the last-used
 * filters from static `Utils` fields into the date pickers, search box, customer-type radios and
 * stage dropdown. `OnSearchClick` reads the controls into a `ManageActivityRequest`, writes the
 * same values back to `Utils`, hands them to the owning `OpportunityList` and closes the popup.
 * Because the filters live in `Utils` statics, each new popup instance starts from the previous
 * search. `BindEmployee` fills `ddlEmployee` from a JSON POST, and the lifecycle overrides only
 * forward to the popup base class.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Rg.Plugins.Popup.Pages;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using System.Net.Http;
using QuadaRo.viewModel;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OpportunityListPopup : PopupPage
    {
        /// <summary>
        /// The page that opened this popup; `OnSearchClick` returns the chosen filters by calling
        /// its `BindOpportunityList`.
        /// </summary>
        OpportunityList Olist;
        /// <summary>
        /// `BindEmployee` adds headers to `DefaultRequestHeaders` on this instance, so repeated
        /// calls add to the same collection.
        /// </summary>
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();
        public OpportunityListPopup(OpportunityList manage)
        {
            InitializeComponent();

            // Restoring from `Utils` makes a reopened popup show the filters of the last search.
            txtFromDate.Date = Utils.StartDate;
            txtToDate.Date = Utils.EndDate;
            edt_search.Text = Utils.SearchFilterValue;
            this.Olist = manage;
            // Index 0 is the fallback when the saved `ActivityType` matches none of the branches
            // below.
            dd_type.SelectedIndex = 0;
            // If the saved customer type matches no option, no radio is checked, and
            // `OnSearchClick` then passes an empty customer type.
            if (Utils.CustomerType == Strings.Partner)
            {
                radP.IsChecked = true;
            }
            else if (Utils.CustomerType == Strings.Reseller)
            {
                radS.IsChecked = true;
            }
            else if (Utils.CustomerType == Strings.EndCustomer)
            {
                radC.IsChecked = true;
            }
            // `OnSearchClick` saves `ActivityType` as the dropdown item text, so these `Strings`
            // constants must equal those texts and follow the dropdown's order for the right index
            // to be restored.
            if (Utils.ActivityType == Strings.All)
            {
                dd_type.SelectedIndex = 0;
            }
            else if (Utils.ActivityType == Strings.Open)
            {
                dd_type.SelectedIndex = 1;
            }
            else if (Utils.ActivityType == Strings.Demo)
            {
                dd_type.SelectedIndex = 2;
            }
            else if (Utils.ActivityType == Strings.Price_Negotiation)
            {
                dd_type.SelectedIndex = 3;
            }
            else if (Utils.ActivityType == Strings.Closed)
            {
                dd_type.SelectedIndex = 4;
            } 
            
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            ManageActivityRequest request = new ManageActivityRequest();
            request.StartDate = txtFromDate.Date;
            request.EndDate = txtToDate.Date;
            // Needs a `UserID` entry in the application properties; the dictionary indexer throws
            // if the key is missing.
            request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

            string searchval = "";
            string cTypeV = "";
            // Radio buttons map to stage codes 1 (all) through 5 (closed); if nothing is checked,
            // the request keeps its default stage.
            if (rad_all.IsChecked)
            {
                request.opportunityStages = 1;
            }
            else if (rad_open.IsChecked)
            {
                request.opportunityStages = 2;
            }
            else if (rad_demo.IsChecked)
            {
                request.opportunityStages = 3;
            }
            else if (rad_nego.IsChecked)
            {
                request.opportunityStages = 4;
            }
            else if (rad_close.IsChecked)
            {
                request.opportunityStages = 5;
            }
            // A null `Text` becomes an empty string so `Trim` is never called on null.
            if (edt_search.Text == null)
            {
                searchval = "";
            }
            else
            {
                searchval = edt_search.Text.Trim();
            }
            if (radP.IsChecked)
            {
                cTypeV = Strings.Partner;
            }
            else if (radS.IsChecked)
            {
                cTypeV = Strings.Reseller;
            }
            else if (radC.IsChecked)
            {
                cTypeV = Strings.EndCustomer;
            }

            // A selected dropdown item overrides the radio choice: with `rad_open` checked (2) and
            // "Closed" selected, the stage sent is 5. Text matching no literal leaves the radio
            // value, but it is still saved as `ActivityType`.
            if (dd_type.SelectedIndex > -1)
            {
                string val = dd_type.SelectedItem.ToString();
                if (val == "All")
                {
                    request.opportunityStages = 1;
                }
                else if (val == "Open")
                {
                    request.opportunityStages = 2;
                }
                else if (val == "Demo")
                {
                    request.opportunityStages = 3;
                }
                else if (val == "Price Negotiation")
                {
                    request.opportunityStages = 4;
                }
                else if (val == "Closed")
                {
                    request.opportunityStages = 5;
                }
                Utils.ActivityType = val;
            }
            // Saving to `Utils` before binding lets the next popup restore these values; `cTypeV`
            // stays empty when no customer radio is checked.
            Utils.CustomerType = cTypeV;
            Utils.SearchFilterValue = searchval;
            Utils.StartDate = txtFromDate.Date;
            Utils.EndDate = txtToDate.Date;
            Utils.UserId = request.UserID;

            // Search text and customer type are passed beside the request because the request
            // object carries neither.
            this.Olist.BindOpportunityList(request, searchval, cTypeV);

            // The call above is not awaited, so the popup closes as soon as `BindOpportunityList`
            // returns.
            await Navigation.PopPopupAsync(true);
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // `SearchFilterValue` is written only by `OnSearchClick`, so the tracked term is the
            // one from the previous search, and nothing is logged when it is empty.
            if (!string.IsNullOrEmpty(Utils.SearchFilterValue))
            {
                GlobalVariables.FirebaseScreenTrack("Prime CRM Opportunity Search - " + Utils.SearchFilterValue, "Prime CRM Opportunity Search - " + Utils.SearchFilterValue);
            }
        }

        /// <summary>
        /// Posts the current user's ID and, on a "success" status, lists the returned employees
        /// with the current user preselected.
        /// </summary>
        public async void BindEmployee()
        {
            try
            {
                ManageActivityRequest request = new ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                HttpContent content = new StringContent(JsonConvert.SerializeObject(request), System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(GlobalAPIURL.MANAGE_EMPLOYEE, content);
                // `.Result` blocks until the response body has been read as a string.
                string loginRes = response.Content.ReadAsStringAsync().Result;
                EmployeeResponse res = new EmployeeResponse();
                res = JsonConvert.DeserializeObject<EmployeeResponse>(loginRes);
                if (res.Status == "success")
                {
                    this.ddlEmployee.ItemsSource = res.Result;
                    // `FindIndex` gives -1 when the current user is not in the returned list,
                    // which leaves the dropdown with no selection.
                    this.ddlEmployee.SelectedIndex = res.Result.FindIndex(x => x.UserID == request.UserID);
                }
            }
            catch (Exception ex)
            {
                // Network, parse or null-result errors end here, and only the message is kept, so
                // a failure leaves the dropdown unchanged.
                var V = ex.Message.ToString();
            }

        }
        /// <summary>
        /// This override and the animation overrides below only call the base implementation.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();
        }

        protected override void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
        }

        protected override Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }

        protected override Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return base.OnBackButtonPressed();
        }

        // Invoked when background is clicked
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return base.OnBackgroundClicked();
        }

    }
}
