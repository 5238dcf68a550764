/*
 * Filter popup for the activity and opportunity list. The constructor restores the last date range
 * and search text from Utils and starts loading the employee picker. The search button stores the
 * chosen filters back into Utils, builds a request, passes it to the page given to the constructor
 * and closes the popup. BindEmployee fetches the employees and preselects either the last chosen
 * user or the logged-in user, so Utils carries the filter state from one opening of the popup to
 * the next.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityOptPopup : PopupPage
    {
        /// <summary>
        /// Each popup has its own client, and BindEmployee sets its base address and headers before
        /// sending its one request.
        /// </summary>
        HttpClient _Client = new HttpClient();

        ManageActivityResponse objResponse = new ManageActivityResponse();
        ManageActivityandOpportunity opportunity;
        EmployeeResponse EmployeeResponse = new EmployeeResponse();

        public ManageActivityOptPopup(ManageActivityandOpportunity manageAO)
        {
            InitializeComponent();

            txtFromDate.Date = Utils.StartDate;
            txtToDate.Date = Utils.EndDate;
            edt_search.Text = Utils.SearchFilterValue;
            // BindEmployee is not awaited, so the constructor returns while the employee request
            // is still pending and the picker fills later.
            BindEmployee();
            opportunity = manageAO;
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            ManageActivityRequest request = new ManageActivityRequest();
            request.StartDate = txtFromDate.Date;
            request.EndDate = txtToDate.Date;
            request.SearchBy = edt_search.Text.Trim();
            Utils.SearchFilterValue = edt_search.Text.Trim();

            // There is no selection when the list has not loaded yet, the request failed, or
            // FindIndex found no match, so the logged-in user's ID is used instead.
            if (ddlEmployee.SelectedIndex > -1)
            {
                // ItemsSource is the Result list set in BindEmployee, so each item is an
                // EmployeeResult.
                EmployeeResult objEmp = (EmployeeResult)ddlEmployee.ItemsSource[ddlEmployee.SelectedIndex];
                request.UserID = objEmp.UserID;
            }
            else
            {
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            }

            // Saved so the next popup opens with the same values; BindEmployee reads Utils.UserId
            // to preselect this employee.
            Utils.StartDate = txtFromDate.Date;
            Utils.EndDate = txtToDate.Date;
            Utils.UserId = request.UserID;

            // The owning page reloads its list with the new filters before the popup is closed.
            opportunity.BindManageActivity(request);

            await Navigation.PopPopupAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Tracking happens only when a saved search text exists, and that text is appended to
            // the event name.
            if (!string.IsNullOrEmpty(Utils.SearchFilterValue))
            {
                GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity and Opportunity Search - " + Utils.SearchFilterValue,
                    "Prime CRM Manage Activity and Opportunity Search - " + Utils.SearchFilterValue);
            }
        }

        public async void BindEmployee()
        {
            try
            {

                // Shown while the employee list loads; it is hidden after the try/catch, whether
                // or not the request succeeds.
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                ManageActivityRequest request = new ManageActivityRequest();

                // The request carries the logged-in user's ID read from the application
                // properties.
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());

                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                var stringContent = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(GlobalAPIURL.MANAGE_EMPLOYEE, stringContent);

                string responseResult = response.Content.ReadAsStringAsync().Result;

                EmployeeResponse = JsonConvert.DeserializeObject<EmployeeResponse>(responseResult);

                // Any status other than "success" leaves the picker empty, so OnSearchClick falls
                // back to the logged-in user.
                if (EmployeeResponse.Status == "success")
                {
                    ddlEmployee.ItemsSource = EmployeeResponse.Result;

                    // For example, when Utils.UserId is 0 because nothing has been chosen yet, the
                    // logged-in user is selected. After a search for employee 57, the next popup
                    // selects 57. When the ID is not in the list, FindIndex returns -1 and nothing
                    // is selected.
                    if (Utils.UserId > 0)
                    {
                        ddlEmployee.SelectedIndex = EmployeeResponse.Result.FindIndex(x => x.UserID == Utils.UserId);
                    }
                    else
                    {
                        ddlEmployee.SelectedIndex = EmployeeResponse.Result.FindIndex(x => x.UserID == request.UserID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the request or in parsing ends here and leaves the picker
                // unfilled.
                ex.Message.ToString();
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        #region Overriden PopupPage methods

        /// <summary>
        /// The overrides in this region only call the base implementation and add no behaviour of
        /// their own.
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
            // Return false if you don't want to close this popup page when a back button is pressed
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return base.OnBackgroundClicked();
        }

        #endregion
    }
}
