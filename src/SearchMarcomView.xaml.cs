/*
 * Shows the details of one marketing creative, chosen by the id given to the constructor, and lets
 * the user ask for a download link by email. The constructor stores the id and starts Creative,
 * which posts the id to the service and fills the thumbnail and labels from the reply.
 * Creative_Clicked reuses the same HttpClient, whose base address and headers Creative normally
 * sets first, and sends a GET with the id, user name and email. Both calls show the busy indicator
 * while they run and report results with short toasts.
 */
using System;
using System.Text;
using System.Net.Http;
using System.Net.Http.Headers;

using Newtonsoft.Json;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using QuadaRo.Helpers;


namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchMarcomView : ContentPage
    {
        /// <summary>
        /// Creative id from the constructor, read later by Creative_Clicked to build the link
        /// request.
        /// </summary>
        int IDS = 0;
        /// <summary>
        /// Shared by both service calls, so base address and auth headers are set on it once and
        /// then reused.
        /// </summary>
        HttpClient _Client = new HttpClient();
        public SearchMarcomView(int id)
        {
            InitializeComponent();
            this.IDS = id;
            // Creative is async void and is not awaited, so the constructor returns at once and
            // the labels fill in when the reply arrives.
            Creative(id);





        }
        protected override async void OnAppearing()
        {
            QuadaRo.viewModel.GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom View");

        }
        private async void ListItemSelected(object sender, EventArgs e)
        {
            // The tapped button's CommandParameter, turned into a string, is what
            // TrainingVideoPlay receives.
            TrainingVideoPlay video = new TrainingVideoPlay(((object)((Button)sender).CommandParameter).ToString());
            await Navigation.PushAsync(video);

        }
        private void Download()
        {
            if (!string.IsNullOrEmpty(imgcreative.Source.ToString()))
            {

            }
        }
        public async void Creative_Clicked(object sender, EventArgs e)
        {
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            try
            {
                // UserName and EmailID come from Application.Current.Properties; if either key is
                // absent the lookup throws, the catch below absorbs it, and no request is sent.
                string serviceUrl = "MARCOM/SendMailDownloadLink?URL=http://portal.example/MarcomPortal/download_creative.aspx?Appid=" + IDS.ToString() + "&LoginName=" + Application.Current.Properties["UserName"].ToString() + "&EmailID=" + Application.Current.Properties["EmailID"].ToString() + "";
                var uri = serviceUrl;

                // Skips setup when Creative has already configured the client, so the Accept and
                // AuthToken headers are not added a second time.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new System.Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }

                var mydeserializedclass = JsonConvert.DeserializeObject<LeadDataOject>(await _Client.GetStringAsync(uri));

                // Only a "success" status gives feedback; any other status ends silently.
                if (mydeserializedclass.Status == "success")
                {
                    XFToast.ShortMessage(mydeserializedclass.Message);
                }
            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            // Placed after the try/catch, so the indicator is hidden on success and on failure
            // alike.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }
        private async void Creative(int VPD)
        {
            MarcomViewRootObject mydeserializedclass = new MarcomViewRootObject();
            try
            {


                indicator.IsRunning = true;
                indicator.IsVisible = true;
                string serviceUrl = "MARCOM/ViewCreativeandFileDetails";
                var uri = serviceUrl;

                // Set without a check, because this runs once per page, from the constructor,
                // before any other use of the client.
                _Client.BaseAddress = new System.Uri(GlobalVariables.BaseAddress);
                _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);


                var content = new StringContent(JsonConvert.SerializeObject(new MarcomSearchViewSend()
                {
                    CreativeID = VPD

                   
                }), Encoding.UTF8, "application/json");
                HttpContent stringContent1 = content;

                HttpResponseMessage response1 = await _Client.PostAsync(uri, stringContent1);
                // The body is read whatever the HTTP status code is, so an error reply goes
                // through the same JSON parse and status check.
                var result = response1.Content.ReadAsStringAsync().Result;
                mydeserializedclass = new MarcomViewRootObject();
                mydeserializedclass = Newtonsoft.Json.JsonConvert.DeserializeObject<MarcomViewRootObject>(result);

                if (mydeserializedclass.Status == "success")
                {
                    imgcreative.Source = ImageSource.FromUri(new Uri(GlobalVariables.MarcomImage + mydeserializedclass.Result.thumbnail));
                    lblcategory_name.Text = mydeserializedclass.Result.category_name;
                    lblProduct_name.Text = mydeserializedclass.Result.Product_name;
                    lblmodel_name.Text = mydeserializedclass.Result.model_name;
                    lblspecification_name.Text = mydeserializedclass.Result.specification_name;
                    lblcaption.Text = mydeserializedclass.Result.caption;
                    lbldateofupload.Text = mydeserializedclass.Result.dateofupload;
                    lblfiletype_name.Text = mydeserializedclass.Result.filetype_name;
                    lblsize.Text = mydeserializedclass.Result.size;
                }
                else
                {
                    XFToast.ShortMessage(mydeserializedclass.Message);
                }
            }
            catch {
                // Any failure in the block, whether the network, the JSON parse or a missing
                // Result, ends here with this one fixed toast.
                XFToast.ShortMessage("No Netword found");
            }
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

    }


}
