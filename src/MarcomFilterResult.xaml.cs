/*
 * Posts the user's search criteria to a price-list search endpoint and shows the returned items in
 * a list, where each item can then be opened. The constructor starts LoadData, which stores the
 * response in placeobject; btnView_Clicked later looks up the tapped item there by its ID. Items
 * of type "Communication" open a text view built from their email fields, and all others open a
 * price-list view given the raw ID.
 */
using System;
using QuadaRo.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using System.Net.Http;
using Newtonsoft.Json;
using System.Linq;
using System.Text;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcomFilterResult : ContentPage
    {
        bool _isBusy;
        public MarcomFilterResult(MarcomFilterSendData msd)
        {
            // This runs before LoadData because LoadData sets the indicator and list elements
            // declared in the XAML.
            InitializeComponent();
            // LoadData is async void, so the constructor returns before the search response
            // arrives.
            LoadData(msd);
        }
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Holds the last search response; until LoadData succeeds, button lookups search this
        /// empty default object.
        /// </summary>
        MarcomFilterObject placeobject = new MarcomFilterObject();
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom Filter Result");
        }

        public bool IsBusy
        {
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
            get
            {
                return _isBusy;
            }
        }
        private async void SearchCommandBinding(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new MarcomFilter());
        }
        public async void LoadData(MarcomFilterSendData msd)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
            // Throws if no "UserID" property is stored; the catch below then only hides the
            // spinner.
            var UserID = Xamarin.Forms.Application.Current.Properties["UserID"].ToString();

            var url = "Pricelist/MarcomSearch";
            _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
            _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
            _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

            MarcomFilterSendData searchParam = new MarcomFilterSendData();
            DateTime dtFromDate = Convert.ToDateTime(msd.FromDate.ToString());
            searchParam.FromDate = Convert.ToDateTime(msd.FromDate.ToString());
            DateTime dtToDate = Convert.ToDateTime(msd.ToDate.ToString());
            searchParam.ToDate = Convert.ToDateTime(msd.ToDate.ToString());
            searchParam.UserID = UserID;
            // A null subject is sent as an empty string so the JSON carries "" rather than null.
            searchParam.Emailsubject = msd.Emailsubject == null ? "" : msd.Emailsubject;
            HttpContent content = new StringContent(JsonConvert.SerializeObject(searchParam), Encoding.UTF8, "application/json");
          
            var json = await _Client.PostAsync(url, content);
            var responseJ = json.Content.ReadAsStringAsync().Result;
            placeobject = JsonConvert.DeserializeObject<MarcomFilterObject>(responseJ);

            indicator.IsRunning = false;
            indicator.IsVisible = false;
            // Any status other than "success" shows the server's message as a toast and leaves the
            // list unchanged.
            if (placeobject.Status == "success")
            {  
                    listviewPricelist.ItemsSource = placeobject.Result;
                
            }
            else
            {
                XFToast.ShortMessage(placeobject.Message);
            }
            }
            catch (Exception)
            {
                // Any failure here (missing user, network or JSON error) stops the spinner without
                // any message.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
        }

        private async void btnView_Clicked(object sender, EventArgs e)
        {
            var Btn = (Button)sender;
            var Data = Btn.CommandParameter;
            // The button's CommandParameter is converted with Convert.ToInt32 for each comparison,
            // so a parameter of "42" selects the first item whose PriceList_ID is 42.
            var selectUAPS = placeobject.Result.Where(x => x.PriceList_ID == Convert.ToInt32(Data)).Select(x => x).FirstOrDefault();
            if (selectUAPS.FileType == "Communication")
            {

                await Navigation.PushAsync(new CommunicationTextView(selectUAPS.DownloadType,selectUAPS.EmailAttachment,selectUAPS.EmailSubject,selectUAPS.EmailText));
            }
            else
            {

                // Unlike the lookup above, the ID is passed on in its original, unconverted form.
                await Navigation.PushAsync(new PricelistViewTextAdmin(Data));
            }
        }
    }
}
