/*
 * Filter popup for a projection graph that loads employees from the server into a dropdown,
 * preselects the signed-in user and offers a date range. On search it builds a request from the
 * dates and the chosen employee, passes it to the graph page that opened it, then closes itself.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class ManageProjectionFilterPopup : Rg.Plugins.Popup.Pages.PopupPage

    {
        /// <summary>
        /// Graph page that opened the popup; it receives the filter request on search.
        /// </summary>
        ManageProjectionGraph Account;
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();
        public ManageProjectionFilterPopup(ManageProjectionGraph manageAO)
        {
            InitializeComponent();
            // The default range runs from one month back to two months ahead, so a popup opened on
            // 15 May shows 15 April to 15 July.
            txtFromDate.Date = DateTime.Now.AddMonths(-1);
            txtToDate.Date = DateTime.Now.AddMonths(2);
            // Started without awaiting, so the constructor finishes while the employee list is
            // still loading.
            BindEmployee();
            Account = manageAO;
        }
        async void OnSearchClick(object sender, EventArgs args)
        {
            ManageActivityRequest request = new ManageActivityRequest();
            request.StartDate = txtFromDate.Date; request.EndDate = txtToDate.Date;
            // SelectedIndex is -1 when nothing is chosen, including when the signed-in user was
            // not found in the loaded list.
            if (ddlEmployee.SelectedIndex > -1)
            {
                // The items are the list set in BindEmployee, so each entry is an EmployeeResult.
                EmployeeResult emp = (EmployeeResult)ddlEmployee.ItemsSource[ddlEmployee.SelectedIndex];
                request.UserID = emp.UserID;
            }
            else
            {
                // Falls back to the signed-in user's ID, which is stored as a value in the
                // application properties and parsed from its string form.
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            }
            // The filter is handed to the graph page before the popup is dismissed.
            Account.BindManage(request);
            await Navigation.PopPopupAsync();
        }
        protected async override void OnAppearing()
        {
            base.OnAppearing();
            QuadaRo.viewModel.GlobalVariables.FirebaseScreenTrack("Manage Projection", "Manage Projection");
        }
        public async void BindEmployee()
        {
            try
            {
                indicator.IsRunning = true; indicator.IsVisible = true;
                // The request carries the signed-in user's ID, which is reused below to preselect
                // that user.
                ManageActivityRequest request = new ManageActivityRequest(); request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress); _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json")); _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                HttpContent stringContent = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(GlobalAPIURL.MANAGE_EMPLOYEE, stringContent);
                string stringData = response.Content.ReadAsStringAsync().Result;
                EmployeeResponse objEmp = new EmployeeResponse();
                objEmp = JsonConvert.DeserializeObject<EmployeeResponse>(stringData);
                // With any other status the dropdown gets no items.
                if (objEmp.Status == "success")
                {
                    ddlEmployee.ItemsSource = objEmp.Result;
                    // FindIndex returns -1 when the signed-in user is not in the list, which
                    // leaves nothing selected, so OnSearchClick then uses the stored ID.
                    ddlEmployee.SelectedIndex = objEmp.Result.FindIndex(x => x.UserID == request.UserID);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Placed after the try and catch, so the busy indicator is hidden after a successful
            // load and after a caught exception alike.
            indicator.IsRunning = false; indicator.IsVisible = false;
        }
        /// <summary>
        /// This and every override below only calls the base popup page, so appearing, animation,
        /// back-button and background-tap behaviour stays that of the base class.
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
        protected override System.Threading.Tasks.Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }
        protected override System.Threading.Tasks.Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }
        protected override System.Threading.Tasks.Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }
        protected override System.Threading.Tasks.Task OnDisappearingAnimationEndAsync()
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
