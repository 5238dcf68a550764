/*
 * Loads communication records for an admin from the server, filtered by a date range and a subject
 * search, and shows them in a list. Each record can be opened on a detail page. The constructor
 * sets the date pickers from the passed parameters and starts the first load, and the search
 * button repeats that load. The HttpClient is set up on the first load and reused after that. The
 * view button looks up its record in placeobject, which holds the most recently parsed response.
 */
using QuadaRo.viewModel;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationAdmin : ContentPage
    {
        /// <summary>
        /// Shared by every load, so the base address and headers are only added once, when
        /// BaseAddress is still null.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Replaced by each parsed server response, and read later by btnView_Clicked to find the
        /// selected record by ID.
        /// </summary>
        AdminCommunicationObject placeobject = new AdminCommunicationObject();
        ObservableCollection<PriceListViewObject> _post;
        private bool _isBusy;

        /// <summary>
        /// Runs each time the page is shown, so returning from the detail page records another
        /// screen view.
        /// </summary>
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Communication", "Communication Dashboard");
        }

        public CommunicationAdmin(AdminCommunicationSendParamerter acsp)
        {
            InitializeComponent();            

            txtFromDate.Date = acsp.FromDate;
            txtToDate.Date = acsp.ToDate;
            // The call is not awaited, so the constructor returns while the request is still
            // running.
            this.BindCommunicationForAdmin();
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                OnPropertyChanged("IsBusy");
            }
        }

        /// <summary>
        /// Server Communication Implementation 
        /// </summary>
        public async void BindCommunicationForAdmin()
        {
            // Shows the spinner for the whole request; it is hidden again once a response
            // has been parsed or the request has failed.
            this.indicator.IsRunning = true;
            this.indicator.IsVisible = true;
            string api = "Communication/AdminCommunicationBind";
            if (_Client.BaseAddress == null)
            {
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
            }
            AdminCommunicationSendParamerter p = new AdminCommunicationSendParamerter();
            // The picker dates are turned into strings and then parsed back into DateTime values
            // before being sent.
            DateTime FromDate = Convert.ToDateTime(txtFromDate.Date.ToString());
            p.FromDate = Convert.ToDateTime(txtFromDate.Date.ToString());
            DateTime ToDate = Convert.ToDateTime(txtToDate.Date.ToString());
            p.ToDate = Convert.ToDateTime(txtToDate.Date.ToString());
            // This expects a numeric "UserID" entry in the application properties; a missing or
            // non-numeric entry throws here, before the request is sent.
            p.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            // An empty search box sends an empty subject instead of null.
            p.Subject = (txtsearchproduct.Text == null ? "" : txtsearchproduct.Text);
            var Json = new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(p), Encoding.UTF8, "application/json");
            string result;
            try
            {
                var response = await _Client.PostAsync(api, Json);
                result = response.Content.ReadAsStringAsync().Result;
            }
            catch (Exception)
            {
                Helpers.XFToast.ShortMessage("Unable to reach the server.");
                this.indicator.IsRunning = false;
                this.indicator.IsVisible = false;
                return;
            }
            placeobject = Newtonsoft.Json.JsonConvert.DeserializeObject<AdminCommunicationObject>(result);
            if (placeobject.Status == "success")
            {
                // The list is only replaced on success; after a failed response the previous items
                // stay on screen.
                listviewCommunication.ItemsSource = placeobject.Result;
            }
            else
            {
                Helpers.XFToast.ShortMessage(placeobject.Message);
            }
            this.indicator.IsRunning = false;
            this.indicator.IsVisible = false;
        }

        public async void btnSearch_Clicked(object sender, EventArgs e)
        {
            this.BindCommunicationForAdmin();
        }

        private async void btnView_Clicked(object sender, EventArgs e)
        {
            var btn = (Button)sender;
            var Data = btn.CommandParameter;
            // Matches the button's CommandParameter against the last loaded results; this gives
            // null when Result is null or no ID matches.
            AdminCommunicationViewResult postEmail = placeobject.Result?.Where(x => x.Communication_ID == Convert.ToInt32(Data)).Select(x => x).FirstOrDefault();
            if (postEmail == null)
            {
                return;
            }
            CommunicationTextView ctv = new CommunicationTextView(postEmail.DownloadType, postEmail.PageFile, postEmail.EmailSubject, postEmail.EmailText);
            // The detail page's binding context is the pressed button, not the record.
            ctv.BindingContext = sender;
            await this.Navigation.PushAsync(ctv);
        }

    }
}
