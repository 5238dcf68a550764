/*
 * A filter popup that collects a date range, plus either an employee or a search text, customer
 * type and activity type, and passes them to the ManageActivityListGraph page that opened it. The
 * constructor restores earlier choices from the static viewModel.Utils fields and picks which
 * panels to show from the type argument: 1 is the employee-based graph mode, and any other value
 * is the search-based list mode. In graph mode BindEmployee fills the employee picker in the
 * background from the server. OnSearchClick writes the choices back to Utils so the next popup
 * reopens with them, calls BindSearchListGraph on the owner page and closes the popup.
 */
using System;

using System.Threading.Tasks;

using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityListGraphPopup : PopupPage
    {
        /// <summary>
        /// Owning page whose BindSearchListGraph receives the filters; OnSearchClick calls it
        /// without a null check.
        /// </summary>
        ManageActivityListGraph opportunity;
        int Type;
        /// <summary>
        /// Used only by BindEmployee, which sets its base address and default headers.
        /// </summary>
        System.Net.Http.HttpClient _Client = new System.Net.Http.HttpClient();
        viewModel.ManageActivityResponse objResponse = new viewModel.ManageActivityResponse();

        public ManageActivityListGraphPopup(ManageActivityListGraph manageAO, int type)
        {
            InitializeComponent();
            // Restores the last search text; OnSearchClick always saves a trimmed or empty string
            // here.
            edt_search.Text = viewModel.Utils.SearchFilterValue;
            opportunity = manageAO;
            Type = type;
            if (type == 1)
            {
                txtFromDate.Date = viewModel.Utils.GraphStartDate;
                txtToDate.Date = viewModel.Utils.GraphEndDate;
                // BindEmployee is async void and not awaited, so the constructor returns before
                // the employee picker has items or a selection.
                BindEmployee();
                stc_employee.IsVisible = true;
                stc_search.IsVisible = false;
                Search_list.IsVisible = false;
            }
            else
            {
                // List mode reads StartDate/EndDate, separate from the GraphStartDate/GraphEndDate
                // pair used in graph mode.
                txtFromDate.Date = viewModel.Utils.StartDate;
                txtToDate.Date = viewModel.Utils.EndDate;
                Search_list.IsVisible = true;
                stc_employee.IsVisible = false;
                stc_search.IsVisible = true;
                // Default to the first entry; the checks below may overwrite it.
                dd_type.SelectedIndex = 0;
                // If the saved customer type matches none of the three strings, this code checks
                // no radio button.
                if (viewModel.Utils.CustomerType == viewModel.Strings.Partner)
                {
                    radP.IsChecked = true;
                }
                else if (viewModel.Utils.CustomerType == viewModel.Strings.Reseller)
                {
                    radS.IsChecked = true;
                }
                else if (viewModel.Utils.CustomerType == viewModel.Strings.EndCustomer)
                {
                    radC.IsChecked = true;
                }

                if (viewModel.Utils.ActivityType == viewModel.Strings.All)
                {
                    dd_type.SelectedIndex = 0;
                }
                else if (viewModel.Utils.ActivityType == viewModel.Strings.Open)
                {
                    dd_type.SelectedIndex = 1;
                }
                else if (viewModel.Utils.ActivityType == viewModel.Strings.Scheduled)
                {
                    dd_type.SelectedIndex = 2;
                }
                else if (viewModel.Utils.ActivityType == viewModel.Strings.Closed)
                {
                    dd_type.SelectedIndex = 3;
                }
            }


        }
        private async void OnSearchClick(object sender, EventArgs args)
        {
            viewModel.ManageActivityRequest request = new viewModel.ManageActivityRequest();

            request.StartDate = txtFromDate.Date;
            request.EndDate = txtToDate.Date;
            string searchfilter = "";
            string customerType = "";
            string activityType = "";
            // In list mode the picker never gets items and stays at -1, as it also does when
            // BindEmployee finds no match, so the logged-in user's ID is used; Convert throws if
            // the text is not a number.
            if (ddlEmployee.SelectedIndex > -1)
            {
                viewModel.EmployeeResult resultList = (viewModel.EmployeeResult)ddlEmployee.ItemsSource[ddlEmployee.SelectedIndex];

                request.UserID = resultList.UserID;
            }
            else
            {
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            }
            // A null entry becomes empty, and other text is trimmed, so "  acme " becomes "acme".
            if (edt_search.Text == null)
                searchfilter = "";
            else searchfilter = edt_search.Text.Trim();
            // With no radio checked, customerType stays empty and no customer filter is sent.
            if (radP.IsChecked)
            {
                customerType = viewModel.Strings.Partner;
            }
            else if (radS.IsChecked)
            {
                customerType = viewModel.Strings.Reseller;
            }
            else if (radC.IsChecked)
            {
                customerType = viewModel.Strings.EndCustomer;
            }
            // "All" becomes an empty string, meaning no activity filter; other items such as
            // "Open" are passed as their display text.
            if (dd_type.SelectedIndex > -1)
            {
                string Type = dd_type.SelectedItem.ToString();
                if (Type != "All")
                {
                    activityType = Type;
                }
            }
            // Saved before the owner is called so a later popup restores them; UserId lets
            // BindEmployee reselect this employee next time.
            viewModel.Utils.CustomerType = customerType;
            viewModel.Utils.ActivityType = activityType;
            viewModel.Utils.SearchFilterValue = searchfilter;
            viewModel.Utils.StartDate = txtFromDate.Date;
            viewModel.Utils.EndDate = txtToDate.Date;
            viewModel.Utils.UserId = request.UserID;
            // Graph dates are saved only in graph mode, while StartDate/EndDate above are saved in
            // both modes.
            if (Type == 1)
            {
                viewModel.Utils.GraphStartDate = txtFromDate.Date;
                viewModel.Utils.GraphEndDate = txtToDate.Date;
            }
            // The request carries only dates and user; the three text filters go as separate
            // arguments.
            opportunity.BindSearchListGraph(request, searchfilter, customerType, activityType);
            await Navigation.PopPopupAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Screen tracking is sent only when a previous search left a non-empty filter.
            if (!string.IsNullOrEmpty(viewModel.Utils.SearchFilterValue))
            {
                viewModel.GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity and Opportunity Search - " + viewModel.Utils.SearchFilterValue, "Prime CRM Manage Activity and Opportunity Search - " + viewModel.Utils.SearchFilterValue);
            }
        }

        /// <summary>
        /// Posts the logged-in user's ID as JSON to the employee endpoint with the AuthToken
        /// header, and fills ddlEmployee from the reply.
        /// </summary>
        public async void BindEmployee()
        {
            try
            {
                viewModel.ManageActivityRequest request = new viewModel.ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                _Client.BaseAddress = new Uri(viewModel.GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", viewModel.GlobalVariables.AuthToken);
                var content = new System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(request),
                    System.Text.Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(viewModel.GlobalAPIURL.MANAGE_EMPLOYEE, content);
                var result = response.Content.ReadAsStringAsync().Result;
                viewModel.EmployeeResponse objResponse = new viewModel.EmployeeResponse();
                objResponse = Newtonsoft.Json.JsonConvert.DeserializeObject<viewModel.EmployeeResponse>(result);
                // Only a "success" status fills the picker; any other status leaves it empty, so
                // OnSearchClick falls back to the logged-in user.
                if (objResponse.Status == "success")
                {
                    ddlEmployee.ItemsSource = objResponse.Result;
                    // A positive UserId means an earlier search saved an employee; FindIndex
                    // returns -1 when that ID is absent from the list, leaving nothing selected.
                    if (viewModel.Utils.UserId > 0)
                    {
                        ddlEmployee.SelectedIndex = objResponse.Result.FindIndex(x => x.UserID == viewModel.Utils.UserId);
                    }
                    else
                    {
                        ddlEmployee.SelectedIndex = objResponse.Result.FindIndex(x => x.UserID == request.UserID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the request or parsing ends the method here, and the picker
                // keeps whatever state it had.
                ex.Message.ToString();
            }

        }

        // Invoked when the page is about to appear.
        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }

        // Invoked when the page is appeared.
        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

        // Invoked when the page is about to disappear.
        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();
        }

        // Invoked when the page just disappeared.
        protected override void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
        }

        // Invoked when the page is about to disappear.
        protected override void OnDisappearing()
        {
            // Filter values are saved only by OnSearchClick, so closing the popup by the back
            // button or the background keeps the earlier saved values.
            base.OnDisappearing();
        }

        // Called when about to animate and open the page.
        protected override Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }

        // Called when a page has been animated and has opened.
        protected override Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }

        // Called when about to animate and close the page.
        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }

        // Called when a page has been animated and has closed.
        protected override Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        // Invoked when the background screen is tapped.
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the page is clicked
            return base.OnBackgroundClicked();
        }

        // Invoked when the Hardware BackButton is pressed.
        // Return true if you don't want to close this popup page when the BackButton is pressed.
        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }
    }
}
