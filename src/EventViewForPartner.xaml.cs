/*
 * Sends the caller's event search criteria to the partner event endpoint as JSON, then shows the
 * returned events in the list and toggles a busy indicator around the request. The response is
 * kept in a field so that when an event's button is tapped, its id can be looked up there before
 * the detail page for that event is opened. A separate filter page can be pushed from this one.
 */
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http.Headers;
using System.Text;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventViewForPartner : ContentPage
    {
        /// <summary>
        /// Holds the last deserialized response; ButtonSelected searches its Result, so before the
        /// first request finishes that list is whatever this default instance holds.
        /// </summary>
        PartnerViewEventObject placeobject = new PartnerViewEventObject();
        HttpClient _Client = new HttpClient();

        public EventViewForPartner(EventPostData lsds)
        {
            InitializeComponent();
            // Not awaited: the constructor returns while the request is still running, and the
            // indicator shows progress meanwhile.
            EventSearchData(lsds);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Events", "Event View for Partner");
        }

        private async void FilterClick(object sender, EventArgs args)
        {
            await Navigation.PushAsync(new EventFilterByPartner());
        }

        public async void ButtonSelected(object sender, EventArgs e)
        {
            Button picker = (Button)sender;

            // The button's CommandParameter is converted to an int and matched against Id;
            // FirstOrDefault yields null when no event has that id.
            var a = placeobject.Result.Where(x => x.Id == Convert.ToInt32(picker.CommandParameter)).Select(x => x).FirstOrDefault();
            await Navigation.PushAsync(new EventDetailsForPartner(a.Id));
        }

        public async void EventSearchData(EventPostData lsds)
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;

                var loginUrl = "Event/PartnerViewEvent";

                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(
                    new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);

                // Copies five filter fields from the caller but always sends UserType 0, whatever
                // the caller's value.
                var content = new StringContent(JsonConvert.SerializeObject(new EventPostData
                {
                    UserID = lsds.UserID,
                    FromDate = lsds.FromDate,
                    ToDate = lsds.ToDate,
                    Status = lsds.Status,
                    ActivityNo = lsds.ActivityNo,
                    UserType = 0
                }), Encoding.UTF8, "application/json");

                HttpResponseMessage name = await _Client.PostAsync(loginUrl, (HttpContent)content);
                string result = name.Content.ReadAsStringAsync().Result;

                placeobject = JsonConvert.DeserializeObject<PartnerViewEventObject>(result);

                // Only the exact string "success" fills the list; any other status leaves the list
                // as it was and shows the server's message.
                if (placeobject.Status == "success")
                {
                    lveventdetails.ItemsSource = placeobject.Result;
                }
                else
                {
                    XFToast.ShortMessage(placeobject.Message);
                }

                // Reached only when no exception was thrown; after a failure the catch block
                // stops the indicator.
                indicator.IsRunning = false;
                indicator.IsVisible = false;
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
                indicator.IsRunning = false;
                indicator.IsVisible = false;
                // Network, HTTP and deserialization errors all end here and are shown to the user
                // as a short toast of the exception text.
                XFToast.ShortMessage(ex.Message);
            }
        }
    }
}
