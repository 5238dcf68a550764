/*
 * Shows a partner's view of one event. The constructor starts loading with the given ID, and
 * OnAppearing records a screen-view analytics event. EventSearchData posts the ID as JSON with the
 * shared auth token and deserializes the reply into event and courier lists, or shows the server's
 * message as a toast. The busy indicator is shown during the request and hidden after both success
 * and failure.
 */
namespace QuadaRo {
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class EventDetailsForPartner : global::Xamarin.Forms.ContentPage {
        private global::System.Net.Http.HttpClient _Client = new global::System.Net.Http.HttpClient();
        
        public EventDetailsForPartner(int ID) {
            this.InitializeComponent();
            // The load is not awaited, so the constructor returns before any data arrives and the
            // lists fill in later.
            this.EventSearchData(ID);
        }
        
        protected async override void OnAppearing() {
            QuadaRo.viewModel.GlobalVariables.FirebaseScreenTrack("Events" ,"Event details by Partner");
        }
        
        public async void EventSearchData(int EventID) {
            try {
                this.indicator.IsRunning = true;
                this.indicator.IsVisible = true;
                var _BaseAddress = "Event/PartnerDetailsBYID";
                this._Client.BaseAddress = new global::System.Uri(QuadaRo.viewModel.GlobalVariables.BaseAddress);
                this._Client.DefaultRequestHeaders.Accept.Add(new global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                this._Client.DefaultRequestHeaders.Add("AuthToken", QuadaRo.viewModel.GlobalVariables.AuthToken);
                var contentpost = new global::System.Net.Http.StringContent(global::Newtonsoft.Json.JsonConvert.SerializeObject(new global::QuadaRo.viewModel.GetEventDetailsByID {
                    EventID = EventID
                }), global::System.Text.Encoding.UTF8, "application/json");
                var response = await this._Client.PostAsync(_BaseAddress, contentpost);
                var content = response.Content.ReadAsStringAsync().Result;
                global::QuadaRo.viewModel.PartnerCourierObject ObjMdl = new global::QuadaRo.viewModel.PartnerCourierObject();
                ObjMdl = global::Newtonsoft.Json.JsonConvert.DeserializeObject<global::QuadaRo.viewModel.PartnerCourierObject>(content);
                // The comparison is exact and case-sensitive, so any other status text takes the
                // toast branch.
                if (ObjMdl.Status == "success") {
                    this.lveventdetails.ItemsSource = ObjMdl.EventDetails;
                    // Each event row is given 120 units of height, so 3 events give the list a
                    // height of 360.
                    this.lveventdetails.HeightRequest = ObjMdl.EventDetails.Count * 120;
                    this.lvcourierdetails.ItemsSource = ObjMdl.CourierDetails;
                }
                else {
                    global::QuadaRo.Helpers.XFToast.ShortMessage(ObjMdl.Message);
                }
                this.indicator.IsRunning = false;
                this.indicator.IsVisible = false;
            }
            catch (global::System.Exception ex) {
                // Any exception only hides the indicator, and no message is shown to the user.
                ex.Message.ToString();
                this.indicator.IsRunning = false;
                this.indicator.IsVisible = false;
            }
        }
    }
}
