/*
 * Loads a filtered price list for the signed-in user and shows it, or shows a no-record panel. The
 * constructor passes the filter to LoadData. LoadData picks a search endpoint from the stored user
 * type, posts the filter as JSON with the shared auth token, and binds the returned list. The
 * list's buttons and the filter tap each push another page.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SchemeAdmin : ContentPage
    {
        private ObservableCollection<PriceListViewObject> _post;
        SchemeFilterObject objdata;

        /// <summary>
        /// One client serves the page; LoadData gives it the base address, the JSON Accept header
        /// and the AuthToken header before it posts.
        /// </summary>
        HttpClient _Client = new HttpClient();

        public SchemeAdmin(SchemeFilterObject objdata)
        {

            InitializeComponent();
            // LoadData is async void, so the constructor returns before the request finishes and
            // the list fills in once the response arrives.
            LoadData(objdata);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Scheme", "Scheme List");
        }
        private async void btnView_Clicked(object sender, EventArgs e)
        {
            // The tapped button's CommandParameter goes to the detail page, and the button itself
            // becomes that page's binding context.
            Button button = (Button)sender;

            var res = button.CommandParameter;

            PricelistViewTextAdmin pg = new PricelistViewTextAdmin(res);
            pg.BindingContext = sender;
            await Navigation.PushAsync(pg);


        }

        private async void OnTapGestureRecognizerTapped(object sender, EventArgs args)
        {
            // Both the tap gesture and the continue button open the filter page.
            await Navigation.PushAsync(new SchemeFilterAdmin());
        }


        private async void btncontinue(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new SchemeFilterAdmin());
        }

        public async void LoadData(SchemeFilterObject objdata)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string _Userid = "";
                string _type = "Pricelist/AdminSearchPricelist";
                // User type "5" posts to the employee search and any other type posts to the
                // partner search, each with the stored user ID; a missing key throws and lands in
                // the catch below.
                if (Application.Current.Properties["UserTypeID"].ToString() == "5")
                {
                    _Userid = Application.Current.Properties["UserID"].ToString();
                    _type = "Pricelist/EmployeeSearchPricelist";
                }

                else
                {
                    _Userid = Application.Current.Properties["UserID"].ToString();
                    _type = "Pricelist/PartnerSearchPricelist";
                }


                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);

                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                PriceListViewSendParameter s = new PriceListViewSendParameter();
                var fromdate = Convert.ToDateTime(objdata.FromDate.ToString());
                var todate = Convert.ToDateTime(objdata.ToDate.ToString());
                s.fromdate = Convert.ToDateTime(objdata.FromDate.ToString());
                s.todate = Convert.ToDateTime(objdata.ToDate.ToString());
                s.UserID = _Userid;
                s.fileType = "PS";
                // A null subject is sent as an empty string.
                s.subject = objdata.Subject == null ? "" : objdata.Subject;
                s.projectId = objdata.Product.ToString();

                HttpContent contentPost = new StringContent(JsonConvert.SerializeObject(s), Encoding.UTF8, "application/json");

                var resPricelist = await _Client.PostAsync(_type, contentPost);

                string _contentPricelist = resPricelist.Content.ReadAsStringAsync().Result;

                PriceListViewObject listpricelist = new PriceListViewObject();
                listpricelist = JsonConvert.DeserializeObject<PriceListViewObject>(_contentPricelist);

                // Only the status "success" hides the no-record panel; any other status still
                // binds Result, which may be empty, and shows the panel.
                if (listpricelist.Status == "success")
                {
                    stacknorecord.IsVisible = false;
                    listviewscheme.ItemsSource = listpricelist.Result;
                }
                else
                {
                    listviewscheme.ItemsSource = listpricelist.Result;
                    stacknorecord.IsVisible = true;
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }

            // The indicator is turned off after the try/catch, so it stops both after a response
            // and after a caught exception.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }


    }
}
