/*
 * Lets the user narrow the opportunity graph by date range, employee and stage, and remembers
 * those choices between openings through static Utils fields. The constructor restores the dates
 * and stage from Utils and starts an unawaited employee load that later fills and preselects the
 * picker. On search, the chosen values are packed into a ManageActivityRequest and written back to
 * Utils. The request is then handed to the owning ManageOpportunityListGraph through
 * BindSearchListGraph, and the popup closes.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageOpportunityFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();
        /// <summary>
        /// This is the page that opened the popup, and OnSearchClick passes the finished request to
        /// it.
        /// </summary>
        ManageOpportunityListGraph opportunity;

        public ManageOpportunityFilterPopup(ManageOpportunityListGraph manageAO)
        {
            InitializeComponent();
            txtFromDate.Date = Utils.StartDate;
            txtToDate.Date = Utils.EndDate;
            // This call is async void and is not awaited, so the popup can show before the picker
            // has items.
            BindEmployee();
            opportunity = manageAO;

            // This restores the radio button for the stage that OnSearchClick stored last time; an
            // empty or unmatched value leaves every button unchecked.
            if (Utils.ActivityType == Strings.All)
            {
                rad_all.IsChecked = true;

            }
            else if (Utils.ActivityType == Strings.Open)
            {
                rad_open.IsChecked = true;
            }
            else if (Utils.ActivityType == Strings.Demo)
            {
                rad_demo.IsChecked = true;
            }
            else if (Utils.ActivityType == Strings.Price_Negotiation)
            {
                rad_nego.IsChecked = true;
            }
            else if (Utils.ActivityType == Strings.Closed)
            {
                rad_close.IsChecked = true;
            }
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            string type = "";
            ManageActivityRequest search = new ManageActivityRequest();
            search.StartDate = (DateTime)txtFromDate.Date;
            search.EndDate = (DateTime)txtToDate.Date;

            // SelectedIndex is -1 when nothing is picked, when the list has not loaded yet, or
            // when FindIndex found no match. In those cases the signed-in user's ID from App
            // properties is used.
            if (ddlEmployee.SelectedIndex > -1)
            {
                var selected = (EmployeeResult)ddlEmployee.ItemsSource[ddlEmployee.SelectedIndex];
                search.UserID = selected.UserID;
            }
            else
            {
                search.UserID = Convert.ToInt32(App.Current.Properties["UserID"].ToString());
            }

            // Each stage maps to a fixed code from 1 to 5; if no button is checked, type stays
            // empty and opportunityStages keeps its default.
            if (rad_all.IsChecked)
            {
                search.opportunityStages = 1;
                type = Strings.All;
            }
            else if (rad_open.IsChecked)
            {
                search.opportunityStages = 2;
                type = Strings.Open;
            }
            else if (rad_demo.IsChecked)
            {
                search.opportunityStages = 3;
                type = Strings.Demo;
            }
            else if (rad_nego.IsChecked)
            {
                search.opportunityStages = 4;
                type = Strings.Price_Negotiation;
            }
            else if (rad_close.IsChecked)
            {
                search.opportunityStages = 5;
                type = Strings.Closed;
            }

            // These values are stored so the next popup reopens with the same filters. For
            // example, picking employee 42 sets Utils.UserId to 42, and BindEmployee preselects
            // that user next time.
            Utils.ActivityType = type;
            Utils.StartDate = (DateTime)txtFromDate.Date;
            Utils.EndDate = (DateTime)txtToDate.Date;
            Utils.UserId = search.UserID;
            opportunity.BindSearchListGraph(search);
            await Navigation.PopPopupAsync();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // If ActivityType is empty, as on first use or after a search with no stage checked,
            // no screen view is logged.
            if(!string.IsNullOrEmpty(Utils.ActivityType))
            {
                GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity and Opportunity Search - " + Utils.ActivityType, "Prime CRM Manage Activity and Opportunity Search - " + Utils.ActivityType);
            }           
        }

        public async void BindEmployee()
        {
            try
            {
                var request = new ManageActivityRequest();

                request.UserID = Convert.ToInt32(App.Current.Properties["UserID"].ToString());
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                var objcontent = new StringContent(
                           JsonConvert.SerializeObject(request),
                           Encoding.UTF8,
                           "application/json"
                       );
                var result = await _Client.PostAsync(GlobalAPIURL.MANAGE_EMPLOYEE, objcontent);
                var jsonResult = result.Content.ReadAsStringAsync().Result;
                var objresult = new EmployeeResponse();
                objresult = JsonConvert.DeserializeObject<EmployeeResponse>(jsonResult);
                // Only a Status of exactly "success" fills the picker; any other status, or an
                // exception, leaves it empty.
                if (objresult.Status == "success")
                {
                    ddlEmployee.ItemsSource = objresult.Result;
                    // A UserId above zero comes from an earlier search, so that employee is
                    // preselected; otherwise the signed-in user is. A failed FindIndex gives -1,
                    // which leaves nothing selected.
                    if (Utils.UserId > 0)
                    {
                        ddlEmployee.SelectedIndex = objresult.Result.FindIndex(x => x.UserID == Utils.UserId);
                    }
                    else
                    {
                        ddlEmployee.SelectedIndex = objresult.Result.FindIndex(x => x.UserID == request.UserID);
                    }
                    
                }
            }
            catch (Exception ex)
            {
                // The message is read but never shown, so the user sees an empty picker and a
                // search falls back to the signed-in user.
                string m = ex.Message.ToString();
            }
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

        /// <summary>
        /// The back button and a background tap keep the library's default handling, and closing
        /// this way leaves the stored Utils filters unchanged.
        /// </summary>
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
