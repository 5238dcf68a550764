/*
 * Shows one event's details: the constructor starts a POST of the event ID to the server, and the
 * JSON reply fills the page's labels and material list. A busy indicator is shown for the duration
 * of the request, and any failure is reported as a short toast. Each time the page appears, it is
 * also recorded as a screen view.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using Newtonsoft.Json;
using System.Text;
using QuadaRo.viewModel;
using QuadaRo.Helpers;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventDetails : ContentPage
    {
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// The load is not awaited, so the page is built and returned before the data arrives.
        /// </summary>
        public EventDetails(int EventID)
        {
            InitializeComponent();
            EventSearchData(EventID);

            
        }
        /// <summary>
        /// This runs on every appearance, so returning to the page logs another screen view.
        /// </summary>
        protected async override void OnAppearing()
        {
            //Below Code was Added for Firebase
            GlobalVariables.FirebaseScreenTrack("Events", "Event details by Employee");
           
        }
        
        /// <summary>
        /// Call this only once per page, because HttpClient rejects a BaseAddress change after its
        /// first request and a second call would end in the catch.
        /// </summary>
        public async void EventSearchData(int EventID)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                // This relative path is resolved against the BaseAddress set on the next line.
                string url = "Event/EmployeeDetailsBYID";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                var EventDetailsByID = new GetEventDetailsByID
                {
                    EventID = EventID
                };
                // The request body is the event ID serialized as a JSON object.
                HttpContent Content = new StringContent(JsonConvert.SerializeObject(EventDetailsByID), Encoding.UTF8, "application/json");
                HttpResponseMessage response = await _Client.PostAsync(url, Content);
                string jsonString = response.Content.ReadAsStringAsync().Result;

                EventDetailsObject EventDetailsObject = new EventDetailsObject();
                EventDetailsObject = JsonConvert.DeserializeObject<EventDetailsObject>(jsonString);
                // A null body or a null PREVIEWREQUEST throws into the catch below, which stops
                // the indicator and shows the error.
                if (EventDetailsObject.Status == "success")
                {

                    lblActivity.Text = EventDetailsObject.PREVIEWREQUEST.Activity_Process;
                    lblreason.Text =EventDetailsObject.PREVIEWREQUEST.Request_Reason;
                    // Activity_Process feeds both the activity label and the activity name label.
                    lblActivityname.Text = EventDetailsObject.PREVIEWREQUEST.Activity_Process;
                    lblActivityno.Text = EventDetailsObject.PREVIEWREQUEST.ActivityNo;
                    lblAppliedDate.Text = EventDetailsObject.PREVIEWREQUEST.CreationDate;
                    lblOrgName.Text = EventDetailsObject.PREVIEWREQUEST.POrganisationName;
                    lblActivityType.Text = EventDetailsObject.PREVIEWREQUEST.LeadSource;
                    lblActivityPeriod.Text = EventDetailsObject.PREVIEWREQUEST.ACTIVITY_PERIOD;
                    lbladdress.Text = EventDetailsObject.PREVIEWREQUEST.Activity_address;
                    lblState.Text = EventDetailsObject.PREVIEWREQUEST.Statename;
                    lblCity.Text = EventDetailsObject.PREVIEWREQUEST.CityName;
                    lblCostOfVenueBooking.Text = EventDetailsObject.PREVIEWREQUEST.BGT.ToString();
                    lblNoAttende.Text = EventDetailsObject.PREVIEWREQUEST.No_Attende.ToString();
                    // If this address is null, ToString throws, and the catch reports the error
                    // instead of filling the rest of the page.
                    lblMaterialDispatchAddress.Text = EventDetailsObject.PREVIEWREQUEST.Material_Dispatch_Address.ToString();
                    // The material request entries become the rows of the list view.
                    lveventdetails.ItemsSource = EventDetailsObject.PREVIEWMaterialReques;

                }
                else
                {
                    // A reply whose status is not "success" still hides the indicator below, and
                    // its Message is shown as the toast.
                    XFToast.ShortMessage(EventDetailsObject.Message);
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                // The exception text is shown to the user.
                string x = ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(x);
            }
        }





    }
}
