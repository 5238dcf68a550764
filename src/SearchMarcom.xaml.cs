/*
 * Backs a filter page for marketing creatives. The constructor fills a year picker locally and
 * starts loading the product list from the server. Choosing a product loads that product's
 * creative types into a second picker. The search button packs the caption, product, creative
 * type, month and year into a request object and opens the results page with it. Both loaders
 * share one HttpClient whose base address and headers are set on first use.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchMarcom : ContentPage
    {
        /// <summary>
        /// Shared by BindProduct and BindCreative. Whichever call runs first sets the base address
        /// and default headers, and the BaseAddress null check keeps the headers from being added a
        /// second time.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public SearchMarcom()
        {
            InitializeComponent();
            // The year list needs no server call. BindProduct returns at its first await, so the
            // constructor does not wait for the product list.
            YearBind();
            BindProduct();
        }
        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom Filter");
        }
        public void YearBind()
        {
            List<string> lstyear = new List<string>();
            // Index 0 is the "--All--" entry, so OnSearchClick treats SelectedIndex 0 as no year
            // filter. For example, in 2025 the list holds "--All--" plus 2012 through 2025, which
            // is 15 entries.
            lstyear.Add("--All--");
            for (var i = 2012; i <= System.DateTime.Now.Year; i++)
            {
                lstyear.Add(i.ToString());
            }
            ddlyear.ItemsSource = lstyear;
        }
            async void OnSearchClick(object sender, EventArgs args)
        {
            MarcomSearchSend objdata = new MarcomSearchSend();
           
            // A caption left empty arrives as null and is sent as an empty string.
            objdata.capdesc = (txtcaption.Text != null) ? txtcaption.Text : "";

            objdata.CreativeID = 0;

            // A SelectedIndex of -1 means no product is chosen, and ProductId 0 is sent instead.
            if (ddlproducta.SelectedIndex > -1)
            {
                MarcomSearchProductResult obj = (MarcomSearchProductResult)ddlproducta.ItemsSource[ddlproducta.SelectedIndex];
                objdata.ProductId = obj.product_id;
            }
            else
            {
                objdata.ProductId = 0;
            }

            if (ddlCreative.SelectedIndex > -1)
            {
                MarcomCreativeResult objcreative = (MarcomCreativeResult)ddlCreative.ItemsSource[ddlCreative.SelectedIndex];
                objdata.CreativeID = objcreative.filetype_id;
            }
            else
            {
                objdata.CreativeID = 0;
            }

            // The picker index itself is sent as the month number, so index 3 is sent as "3".
            // Index 0 yields an empty string, meaning no month filter.
            objdata.Month = (ddlmonth.SelectedIndex > 0) ? ddlmonth.SelectedIndex.ToString() : "";
            // The year is sent as the selected text, such as "2015", not as its index.
            objdata.Year = (ddlyear.SelectedIndex > 0) ? ddlyear.SelectedItem.ToString() : "";
            await Navigation.PushAsync(new SearchMarcomList(objdata));
        }
        public async void BindProduct()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                var urlAddress = "MARCOM/MARCOMEProductandDetailsBind";

                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                // UserID must already be stored in the application properties. A missing key or a
                // non-numeric value throws and lands in the catch, so the product picker is not
                // filled.
                int UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                MarcomSearchProductSend objdata = new MarcomSearchProductSend(){ UserID= UserID };
                var serialized = JsonConvert.SerializeObject(objdata);

                HttpContent res_content = new StringContent(serialized, Encoding.UTF8, "application/json");
                var res = await _Client.PostAsync(urlAddress, res_content);
                string responseJsonString = res.Content.ReadAsStringAsync().Result;
                MarcomSearchProductObject obj = new MarcomSearchProductObject();
                obj = JsonConvert.DeserializeObject<MarcomSearchProductObject>(responseJsonString);
                // Only a "success" status replaces the picker items. Any other status leaves the
                // items as they were.
                if (obj.Status == "success")
                {
                    ddlproducta.ItemsSource = obj.Result;
                }
                
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
            // Runs after the try/catch, so the indicator is turned off whether the request
            // succeeded or failed.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        void OnProductSourceChange(object sender, EventArgs e)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            Picker picker = (Picker)sender;
            int selectedIndex = picker.SelectedIndex;
            if (selectedIndex != -1)
            {
                // The items here are the MarcomSearchProductResult objects that BindProduct placed
                // in the picker.
                MarcomSearchProductResult objproduct = (MarcomSearchProductResult)picker.ItemsSource[selectedIndex];
                // Each product change sends a new request, and on success the creative list is
                // replaced.
                BindCreative(objproduct.product_id);
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        public async void BindCreative(int ProductID)
        {
            try
            {
                var urlAddress = "MARCOM/ProductWiseCreatiVeBind";

                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                MarcomCreativeSend objdata = new MarcomCreativeSend();
                // The request carries only the product id, so the server returns the creatives for
                // that one product.
                objdata.ProductId = ProductID;
                var serialized = JsonConvert.SerializeObject(objdata);

                HttpContent res_content = new StringContent(serialized, Encoding.UTF8, "application/json");

                var res = await _Client.PostAsync(urlAddress, res_content);
                string responseJsonString = res.Content.ReadAsStringAsync().Result;
                MarcomCreativeResultObject obj = new MarcomCreativeResultObject();
                obj = JsonConvert.DeserializeObject<MarcomCreativeResultObject>(responseJsonString);
                if (obj.Status == "success")
                {
                    ddlCreative.ItemsSource = obj.Result;
                }
            }
            catch (Exception e)
            {
                e.Message.ToString();
            }
        }
       
    }
}
