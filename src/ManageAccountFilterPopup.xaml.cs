/*
 * A popup lets the user pick a date range and an employee, then passes that filter back to the
 * ManageAccountListGraph that opened it. The constructor fills the date pickers from
 * Utils.StartDate and Utils.EndDate and starts BindEmployee. BindEmployee posts the logged-in
 * user's id to the employee endpoint, fills the picker and preselects an employee. OnSearchClick
 * builds a ManageActivityRequest from the pickers, calls Account.BindManage and closes the popup.
 * Every override except OnAppearing just calls its base implementation.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using Plugin.DeviceInfo;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageAccountFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        ManageAccountListGraph Account;
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();
        /// <summary>
        /// BindEmployee is async void and is not awaited, so it runs only until its first await;
        /// the employee picker is filled later, after the constructor has returned.
        /// </summary>
        public ManageAccountFilterPopup(ManageAccountListGraph manageAO)
        {
            InitializeComponent();

            txtFromDate.Date = Utils.StartDate;
            txtToDate.Date = Utils.EndDate;
            BindEmployee();
            Account = manageAO;
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            ManageActivityRequest request = new ManageActivityRequest();
            request.StartDate = txtFromDate.Date;
            request.EndDate = txtToDate.Date;
            // SelectedIndex is -1 when nothing is chosen, for example if the employee list failed
            // to load or FindIndex found no match. The request then falls back to the logged-in
            // user's id from Application.Current.Properties.
            if (ddlEmployee.SelectedIndex > -1)
            {
                var selectedEmployee = (EmployeeResult)ddlEmployee.ItemsSource[ddlEmployee.SelectedIndex];
                request.UserID = selectedEmployee.UserID;
            }
            else
            {
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            }
            // The chosen id is kept in the shared Utils.UserId so the next popup's BindEmployee
            // preselects the same employee.
            Utils.UserId = request.UserID;
            Account.BindManage(request);
            await Navigation.PopPopupAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity and Opportunity", "Prime CRM Manage Activity and Opportunity");

        }


        /// <summary>
        /// Loads the employees the current user may filter by into ddlEmployee and chooses the
        /// initial selection.
        /// </summary>
        public async void BindEmployee()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                ManageActivityRequest request = new ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(GlobalAPIURL.MANAGE_EMPLOYEE, content);
                var strResponse = response.Content.ReadAsStringAsync().Result;
                EmployeeResponse objEmployeeResponse = new EmployeeResponse();
                objEmployeeResponse = JsonConvert.DeserializeObject<EmployeeResponse>(strResponse);
                // The Status string must equal "success" exactly; any other value leaves the
                // picker without items.
                if (objEmployeeResponse.Status == "success")
                {
                    ddlEmployee.ItemsSource = objEmployeeResponse.Result;
                    // A positive Utils.UserId means an earlier search picked an employee. For
                    // example, if Utils.UserId is 42 and the employee with UserID 42 is at
                    // position 3, SelectedIndex becomes 3. If no entry matches, FindIndex returns
                    // -1 and the picker stays unselected.
                    if (Utils.UserId > 0)
                    {
                        ddlEmployee.SelectedIndex = objEmployeeResponse.Result.FindIndex(x => x.UserID == Utils.UserId);
                    }
                    else
                    {
                        ddlEmployee.SelectedIndex = objEmployeeResponse.Result.FindIndex(x => x.UserID == request.UserID);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();

            }
            // The indicator is reset after the try/catch, so it is hidden both after a successful
            // load and after a caught exception.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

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
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            return base.OnBackgroundClicked();
        }
    }
}
