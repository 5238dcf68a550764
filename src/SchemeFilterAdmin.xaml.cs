/*
 * Fills a product picker from the price-list category endpoint when the page is built. On search,
 * it packs a date range, subject text and product id into a filter and opens a new SchemeAdmin
 * page with it. The checkbox decides the dates: when checked, the date pickers are shown and read;
 * when unchecked, they are hidden and a fixed start date and the current time are used.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchemeFilterAdmin : ContentPage
    {
        HttpClient _Client;

        public SchemeFilterAdmin()
        {
            InitializeComponent();
            _Client = new HttpClient();
            // Preselects a start six months back, used only once the checkbox shows the date
            // pickers.
            txtFromDate.Date = DateTime.Now.AddMonths(-6);
            // Runs without await, so the picker can still be empty when the page first appears.
            CategoryBind();

        }

        async void chkEmployee_Checked(object sender, EventArgs e)
        {
            Checkbox chk = (Checkbox)sender;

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

        protected async override void OnAppearing()
        {
            QuadaRo.viewModel.GlobalVariables.FirebaseScreenTrack("Scheme", "Scheme Filter");
        }

        public async void CategoryBind()
        {
            try
            {
                string uri = "Pricelist/ProductCategoryBind";
                // The base address and headers go on this page's own client before its single
                // request, since CategoryBind runs once, from the constructor.
                _Client.BaseAddress = new Uri(viewModel.GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", viewModel.GlobalVariables.AuthToken);
                var content = await _Client.GetStringAsync(uri);
                SchemeObject response = JsonConvert.DeserializeObject<SchemeObject>(content);
                // Any other status, or a failure caught below, leaves the picker without items.
                if (response.Status == "success")
                {
                    ddlproduct.ItemsSource = response.Result;
                }
            }
            catch (Exception ex)
            {
                string error = ex.Message.ToString();
            }
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            var schemeFilter = new viewModel.SchemeFilterObject();
            // Here chk is the page's named checkbox, not the local variable from the checked
            // handler.
            schemeFilter.FromDate = chk.IsChecked == false ? Convert.ToDateTime("1/1/2012") : txtFromDate.Date;
            schemeFilter.ToDate = chk.IsChecked == false ? DateTime.Now : txtToDate.Date;
            schemeFilter.Subject = txtsearchproduct.Text != null ? txtsearchproduct.Text : "";
            if (ddlproduct.SelectedIndex > -1)
            {
                // Reads the chosen item back from ItemsSource, which holds the results bound in
                // CategoryBind; with nothing selected the filter carries product 0.
                SchemeResult selectedclass = (SchemeResult)ddlproduct.ItemsSource[ddlproduct.SelectedIndex];
                schemeFilter.Product = selectedclass.ProductID;
            }
            else
            {
                schemeFilter.Product = 0;
            }
            await Navigation.PushAsync(new SchemeAdmin(schemeFilter));
        }
    }
}
