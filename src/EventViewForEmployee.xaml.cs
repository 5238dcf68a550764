/*
 * A Xamarin.Forms page that posts the filter given to its constructor to the
 * Event/EmployeeViewEvent endpoint and shows the returned events in a list view. The deserialized
 * response is kept in placeobject, and the button and image tap handlers look entries up there by
 * Id to choose the next page. Handlers therefore see whatever the latest search stored.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System.Net.Http;
using Newtonsoft.Json;
using Plugin.FirebasePushNotification;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EventViewForEmployee : ContentPage
	{
        /// <summary>
        /// Replaced as a whole by each search response; the tap handlers read its Result list.
        /// </summary>
        EventSearchObject placeobject = new EventSearchObject();
        HttpClient _Client = new HttpClient();

        public EventViewForEmployee(EventPostData lsds)
        {
            InitializeComponent();

            // The search runs as async void and is not awaited, so the page can show before
            // results arrive.
            EventSearchData(lsds);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Events", "Event Filter for Partner");
        }

        async void FilterClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new EventFilterforEmployee());
        }

        public async void ButtonSelected(object sender, EventArgs e)
        {

            var picker = (Button)sender;
            // CommandParameter is converted to an int and matched against Id; the first match is
            // taken, or null if none matches.
            var image1 = placeobject.Result.Where(x => x.Id == Convert.ToInt32(picker.CommandParameter)).Select(x => x).FirstOrDefault();

            // A "Proceed" label sends the user to the approval page, and any other label opens the
            // details page.
            if (image1.Text == "Proceed")
            {
                await Navigation.PushAsync(new EventApproveForEmployee(image1.Id));
            }
            else
            {

                await Navigation.PushAsync(new EventDetails(image1.Id));
            }
        }

        public async void ListItemSelected(object sender, EventArgs e)
        {
            var image = (Image)sender;
            // The image's BindingContext must be convertible by Convert.ToInt32 to match an event
            // Id.
            var image1 = placeobject.Result.Where(x => x.Id == Convert.ToInt32(image.BindingContext)).Select(x => x).FirstOrDefault();

            await Navigation.PushAsync(new EventDetails(image1.Id));

        }

        public async void EventSearchData(EventPostData lsds)
        {
            try
            {
                indicator.IsRunning = true;
                indicator. IsVisible = true;
                string Url="Event/EmployeeViewEvent";

                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                // Only these five fields of the incoming filter are copied into the request body.
                var content = new StringContent(JsonConvert.SerializeObject(new EventPostData()
                {
                    UserID = lsds.UserID,
                    FromDate = lsds.FromDate,
                    ToDate = lsds.ToDate,
                    Status = lsds.Status,
                    ActivityNo = lsds.ActivityNo
                }), System.Text.Encoding.UTF8, "application/json");
                HttpResponseMessage resultsms = await _Client.PostAsync(Url, content);
                var Response = resultsms.Content.ReadAsStringAsync().Result;

                placeobject = JsonConvert.DeserializeObject<EventSearchObject>(Response);

                // Only the exact Status "success" fills the list; any other status shows the
                // server's Message instead.
                if (placeobject.Status == "success")
                {
                    lveventdetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    XFToast.ShortMessage(placeobject.Message);
                }
                indicator.IsRunning = false;
                indicator.IsVisible = false;

            }
            catch (Exception ex)
            {
                // On failure the indicator is hidden and the error message is shown as a toast.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                XFToast.ShortMessage(ex.Message);
            }
        }
    }
}
