/*
 * Shows one price list's text in a web view. The constructor hands its argument to LoadData, which
 * posts the ID as JSON to the server and reads the reply. When the reply's status is "success",
 * the returned HTML is rendered, while a busy indicator spins during the request.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class PricelistViewTextAdmin : ContentPage
	{
        /// <summary>
        /// LoadData configures this client, and HttpClient refuses BaseAddress changes after its
        /// first request, so LoadData runs once per page.
        /// </summary>
        private HttpClient _Client = new HttpClient();
        const string url = "Pricelist/EmployeePartnerPricelistTextView";

        public PricelistViewTextAdmin (object a)
		{
			InitializeComponent ();
            // LoadData is async void, so the constructor returns at the first await and the page
            // appears with the indicator running.
            LoadData(a);
		}
        System.Collections.ObjectModel.ObservableCollection<PriceListViewTextObject> _post;

        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Price List","Price List Text");
        }

        public async void LoadData(object ID)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;

            _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
            _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
            PriceListViewTextSendParameter _param = new PriceListViewTextSendParameter()
            {
                PriceListID = Convert.ToInt32(ID)
            };
            var collection = new StringContent(JsonConvert.SerializeObject(_param), Encoding.UTF8, "application/json");
            var Response = await _Client.PostAsync(url, collection);

            var content = Response.Content.ReadAsStringAsync().Result;
            PriceListViewTextObject read = new PriceListViewTextObject();

            read = JsonConvert.DeserializeObject<PriceListViewTextObject>(content);
            // Any other status leaves the web view empty.
            if (read.Status == "success")
            {
                articleweb.Source = new HtmlWebViewSource()
                {
                    Html = read.Result.PriceListText
                };

            }



            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
    }
}
