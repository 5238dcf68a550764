/*
 * Shows a projection dashboard whose charts are filled from a single server call. The constructor
 * calls BindManage right away. BindManage posts the user ID and date range as JSON to the
 * projection endpoint, then binds three lists from the response to the chart series. The filter
 * button opens a popup that receives this page instance. A busy indicator is shown during the
 * request and hidden on both success and failure.
 */
using System;
using System.Linq;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Syncfusion.SfChart.XForms;
using System.Net.Http;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using QuadaRo.Helpers;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageProjectionGraph : ContentPage
    {
        /// <summary>
        /// Holds this page so the filter handler can pass it to the popup; it is set in the
        /// constructor after InitializeComponent.
        /// </summary>
        ManageProjectionGraph contex;
        ManageActivityRequest searchRequest = new ManageActivityRequest();
        public ManageProjectionGraph(ManageActivityRequest searchRequest)
        {
            InitializeComponent();
            contex = this;
            BindManage(searchRequest);
        }

        protected override async void OnAppearing()
        {
            // Only records a screen-tracking event; chart data is loaded by the constructor, not
            // on each appearance.
            GlobalVariables.FirebaseScreenTrack("Manage Projection", "Manage Projection");
        }
        private async void FilterClick(System.Object sender, System.EventArgs args)
        {
            FilterMethod(new ManageProjectionFilterPopup(contex));
        }
        private async void FilterMethod(ManageProjectionFilterPopup page)
        {
            // Pushes the popup over the page's current navigation stack using Rg.Plugins.Popup.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PushPopupAsync(Navigation, page);
        }
        public async void BindManage(ManageActivityRequest searchRequest)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                // Copies only UserID and the two dates; each date goes through ToString and
                // Convert.ToDateTime, which parses with the current culture.
                var searchdata = new ManageActivityRequest()
                {
                    UserID = searchRequest.UserID,
                    StartDate = Convert.ToDateTime(searchRequest.StartDate.ToString()),
                    EndDate = Convert.ToDateTime(searchRequest.EndDate.ToString()),
                };

                var contents = new StringContent(JsonConvert.SerializeObject(searchdata), Encoding.UTF8, "application/json");
                var response = await GlobalVariables.Client().PostAsync(GlobalAPIURL.MANAGE_PROJECTION, contents);
                var resultContent = response.Content.ReadAsStringAsync().Result;
                ManageProjectionResponse managepro = new ManageProjectionResponse();
                managepro = JsonConvert.DeserializeObject<ManageProjectionResponse>(resultContent);
                // Status is compared case-insensitively; any other value shows a toast and leaves
                // the existing chart sources unchanged.
                if (managepro.Status.ToUpper() == Strings.success.ToUpper())
                {
                    // Revenues are shown in units of 100000, rounded with decimal Math.Round's
                    // banker's rounding: 2550000 gives 25.5 and then 26, while 2450000 gives 24.5
                    // and then 24.
                    var TotalProjectionExpWin = managepro.ExpProj.Select(a => new { a.ExpectedRevenue, a.AchiveRevenue, a.MonthValue, a.Month }).Select(a => new
                    {
                        ExpectedRevenue = Math.Round(Convert.ToDecimal(a.ExpectedRevenue) / 100000),
                        AchiveRevenue = Math.Round(Convert.ToDecimal(a.AchiveRevenue) / 100000),
                        a.MonthValue,
                        a.Month
                    }).ToList();

                    var TotalAccOpp = managepro.TotalAccOpp.Select(a => new { a.Label, a.Count }).ToList();
                    var TotalAccOppMonth = managepro.TotalAccOppMonth.Select(a => new { a.CountActivity, a.CountOpportuinity, a.MonthValue, a.Month }).ToList();
                    // Both projection series share one list, and both stage series share
                    // TotalAccOppMonth.
                    Opt_projection_series1.ItemsSource = TotalProjectionExpWin;
                    Opt_projection_series2.ItemsSource = TotalProjectionExpWin;
                    Opt_Month.ItemsSource = TotalAccOpp;
                    Opt_Stages1.ItemsSource = TotalAccOppMonth;
                    Opt_Stages2.ItemsSource = TotalAccOppMonth;
                }
                else
                {
                    XFToast.ShortMessage("No Record found");
                }

                // These lines run only when no exception is thrown; after a failure the catch
                // stops the indicator.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                // Any exception, including a failed parse or a null list in the response, hides
                // the indicator and shows the exception message as a toast.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(ex.Message);
            }
        }
    }
}
