/*
 * Fetches a price list from a web service and shows it in a list. The constructor seeds the date
 * pickers from the passed parameter and calls LoadData, which the search button also calls. The
 * checkbox decides whether the date range is shown and used in the request. LoadData picks an
 * endpoint by the stored user type, sets up the shared HttpClient on first use, posts the filter
 * as JSON, and then either binds the rows or shows a toast. Tapping View on a row opens a detail
 * page for it.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.DeviceInfo;
using Plugin.Media.Abstractions;
using Rg.Plugins.Popup.Services;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PriceListViewAdmin : ContentPage
    {
        ObservableCollection<PriceListViewObject> _post = null;

        private bool _isBusy;

        protected override async void OnAppearing()
        {
            // Records a screen view each time the page appears, not only on first load.
            GlobalVariables.FirebaseScreenTrack("Price List", "Price List View");
        }

        private async void chkEmployee_Checked(object sender, EventArgs e)
        {
            Checkbox chk = (Checkbox)sender;
            // The checkbox state is read again in LoadData to choose between the picker dates and
            // the fixed default range.
            if (chk.IsChecked)
            {
                chk.BindingContext = 1;
                stackdate.IsVisible = true;
            }
            else
            {
                chk.BindingContext = 0;
                stackdate.IsVisible = false;
            }
        }

        private HttpClient _Client = new HttpClient();
        public PriceListViewAdmin(PriceListViewSendParameter spa)
        {
            InitializeComponent();
            txtFromDate.Date = spa.fromdate;
            txtToDate.Date = spa.todate;
            LoadData();
        }

        /// <summary>
        /// Raises a change notification so that bound views refresh when the value changes.
        /// </summary>
        public bool IsBusy

        {
            get
            {

                return _isBusy;

            }
            set
            {
                _isBusy = value;

                OnPropertyChanged("IsBusy");

            }
        }

        public async void LoadData()
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;

            string UserID = "";
            string PostURL = "Pricelist/AdminSearchPricelist";
            //Employee Login
            if (Application.Current.Properties["UserTypeID"].ToString() == "5") /*EMPLOYEE USER TYPE ID*/
            {
                UserID = Application.Current.Properties["UserID"].ToString();
                PostURL = "Pricelist/EmployeeSearchPricelist";
            }
            else
            {
                UserID = Application.Current.Properties["UserID"].ToString();
                PostURL = "Pricelist/PartnerSearchPricelist";
            }


            // The client is a field reused across searches, so it is configured only once;
            // repeating this would add the Accept and AuthToken headers again on every call.
            if (_Client.BaseAddress == null)
            {
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
            }


            PriceListViewSendParameter spa = new PriceListViewSendParameter
            {
                fromdate = chk.IsChecked == false ? Convert.ToDateTime("1/1/2012") : txtFromDate.Date,
                todate = chk.IsChecked == false ? DateTime.Now : txtToDate.Date,
                UserID = UserID,
                fileType = "ALL",
                subject = txtsearchproduct.Text == null ? "" : txtsearchproduct.Text,
                projectId = ""

            };

            var jsonqsImage = Newtonsoft.Json.JsonConvert.SerializeObject(spa);
            HttpContent postDatacont = new StringContent(jsonqsImage, Encoding.UTF8, "application/json");
            HttpResponseMessage dataPosted = await _Client.PostAsync(PostURL, postDatacont);
            string dataRetrived = dataPosted.Content.ReadAsStringAsync().Result;

            PriceListViewObject respdata = new PriceListViewObject();
            respdata = Newtonsoft.Json.JsonConvert.DeserializeObject<PriceListViewObject>(dataRetrived);


            // Rows are bound only when the status is "success"; otherwise the server message is
            // shown and the list keeps its previous items.
            if (respdata.Status == "success")
            {
                listviewPricelist.ItemsSource = respdata.Result;
            }
            else
            {
                XFToast.ShortMessage(respdata.Message);
            }

            // Reached after either branch, so the indicator is hidden whether or not the search
            // succeeded.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }



        public async void btnSearch_Clicked(object sender, EventArgs e)
        {
            LoadData();
        }

        private async void btnView_Clicked(object sender, EventArgs e)
        {
            Object o = ((Button)sender).CommandParameter;
            // The detail page gets the row's command parameter, and the tapped button as its
            // binding context.
            var createcontactPage = new PricelistViewTextAdmin(o) { BindingContext = sender };
            await Navigation.PushAsync(createcontactPage);
        }
    }
}
