/*
 * Builds a page that, on creation, posts the given filter values to the training video endpoint,
 * binds the returned list to the list view and shows a busy indicator while it waits. Each item's
 * button opens a player page with its command parameter as text, and the filter button opens a
 * filter page.
 */
using Newtonsoft.Json;
using QuadaRo.Helpers;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TrainingVideosList : ContentPage
	{
        /// <summary>
        /// One client per page; VideoBind sets its base address and headers.
        /// </summary>
        HttpClient _Client = new HttpClient();

        public TrainingVideosList(VideoPostData VPD)
		{
			InitializeComponent ();
            // VideoBind is async void, so the constructor returns before the list arrives.
            VideoBind(VPD);
        }
        protected override async void OnAppearing() {
            GlobalVariables.FirebaseScreenTrack("Training", "Training Videos List");
        }

         async void ListItemSelected(object sender, EventArgs e)
        {
            // The sender must be a Button, or the cast throws.
            var scanbutton = ((Button)sender);
            var commndpram = scanbutton.CommandParameter;
            TrainingVideoPlay Tvp = new TrainingVideoPlay(commndpram.ToString());
            await Navigation.PushAsync(Tvp);
        }
        async void FilterClick(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new TrainingVideoFilter());
        }
        async void VideoBind(VideoPostData VPD) {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string endpoint = "TrainingVideo/TrainingVideo";
                _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                // Only these four fields are copied, so only they go into the request body.
                VideoPostData VD = new VideoPostData();
                VD.ModelID = VPD.ModelID;
                VD.ProductID = VPD.ProductID;
                VD.VideoID = VPD.VideoID;
                VD.Specification = VPD.Specification;
                HttpContent content = new StringContent(JsonConvert.SerializeObject(VD), Encoding.UTF8, "application/json");
                var response = await _Client.PostAsync(endpoint,content);
                string result = response.Content.ReadAsStringAsync().Result;
                VideoObject VO = new VideoObject();
                VO = JsonConvert.DeserializeObject<VideoObject>(result);
                // Any other status shows the server's message and leaves the list as it was.
                if (VO.Status == "success")
                {
                    lvtrainingviceos.ItemsSource = VO.Result;
                }
                else
                {
                    XFToast.ShortMessage(VO.Message);
                }
            }
            catch
            {
                // Every exception, including one from parsing or a missing response body, ends
                // here with this same message.
                XFToast.ShortMessage("No Netword found");
            }
            // Runs after both the success and failure paths, since the catch swallows errors.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
 
    }
}
