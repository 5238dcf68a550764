/*
 * Loads and shows marcom search results: the constructor posts the given search criteria, plus the
 * stored user ID, as JSON to a server endpoint and binds the returned items to the list view. A
 * button on each item opens a detail page for its upload ID, and the filter button opens the
 * search page. One HttpClient per page carries the base address and auth headers.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Plugin.FilePicker;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchMarcomList : ContentPage
    {

        HttpClient _Client = new HttpClient();

        public SearchMarcomList(MarcomSearchSend VPD)
        {
            InitializeComponent();
            // MarcomBind is async void, so the constructor returns before the results arrive, and
            // the indicator shows while they load.
            MarcomBind(VPD);
        }
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom List");
        }

        async void ListItemSelected(object sender, EventArgs e)
        {
            // The button's CommandParameter holds the upload ID; Convert.ToInt32 turns a null
            // parameter into 0.
            var uploadid = Convert.ToInt32(((Button)sender).CommandParameter);
            SearchMarcomView SMV = new SearchMarcomView(uploadid);//create a new page of typeof(SearchMarcomView)
            await Navigation.PushAsync(SMV);

        }

        async void FilterClick(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new SearchMarcom());
        }

        async void MarcomBind(MarcomSearchSend VPD)
        {

            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string Uri = "MARCOM/SearchMarcomDetails";
                // BaseAddress cannot be changed after the client sends a request, so this setup
                // relies on MarcomBind running once per page.
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                // A missing UserID property throws here, and the catch handles it.
                HttpContent content = new StringContent(JsonConvert.SerializeObject(new MarcomSearchSend
                {
                    UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString()),
                    Year = VPD.Year,
                    Month = VPD.Month,
                    ProductId = VPD.ProductId,
                    capdesc = VPD.capdesc,
                    CreativeID = VPD.CreativeID

                }), System.Text.Encoding.UTF8, "application/json");

                HttpResponseMessage Response = await _Client.PostAsync(Uri, content);
                var result4 = Response.Content.ReadAsStringAsync().Result;

                MarcomSearchObject Result = new MarcomSearchObject();
                Result = JsonConvert.DeserializeObject<MarcomSearchObject>(result4);
                // The list is bound only on a "success" status; otherwise the server's message is
                // shown.
                if (Result.Status == "success")
                {
                    lvmarcom.ItemsSource = Result.Result;

                }
                else
                {
                    XFToast.ShortMessage(Result.Message);
                }
            }
            catch
            {
                // Any failure shows this same toast, including a parse error or a missing user ID.
                XFToast.ShortMessage("No Netword found");
            }
            // This runs after both the success path and the catch, so the indicator always stops.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
    }
}
