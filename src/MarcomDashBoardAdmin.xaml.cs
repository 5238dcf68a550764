/*
 * Shows an admin dashboard that fetches three item counts for a chosen date range and a row of
 * tiles for marketing items. Both loaders are started from the constructor. They share one HTTP
 * client, and whichever loader reaches it first sets its address and headers. The search button
 * re-runs only the count loader with the currently picked dates. The three view handlers open list
 * pages with their own fixed filters, not the dashboard's dates.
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
    public partial class MarcomDashBoardAdmin : ContentPage
    {
        /// <summary>
        /// One client per page instance, reused by both loaders, so its base address and headers
        /// are set once and then kept.
        /// </summary>
        HttpClient _Client = new HttpClient();
        /// <summary>
        /// Both loaders are async void, so each returns at its first await and the two requests
        /// then run interleaved.
        /// </summary>
        public MarcomDashBoardAdmin(string Search)
        {
            InitializeComponent();

            txtsearchproduct.Text = "";
            // The window's start defaults to 30 days before now, so the first counts request
            // covers roughly the last month.
            txtFromDate.Date = DateTime.Now.AddDays(-30);
            txtFromDate.Date = DateTime.Now.AddDays(-30);
            MarcomDashBoardBind();
            MarketingDataBind();
        }
        protected override async void OnAppearing()
        {
            QuadaRo.viewModel.GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom DashBoard");
        }

        /// <summary>
        /// Posts the picked date range and, when the reply's status is "success", writes the three
        /// counts into their labels.
        /// </summary>
        public async void MarcomDashBoardBind()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                String url = "Pricelist/MarcomeDashboardCount";
                // Only the first loader to get here configures the client, because HttpClient
                // rejects a base address change once a request has been sent. The check also keeps
                // the headers from being added a second time.
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                QuadaRo.viewModel.MarcomSendData Marcom = new MarcomSendData();
                // The dates are read from the pickers at call time, so a later search uses
                // whatever the user has picked since.
                Marcom.FromDate = txtFromDate.Date;
                Marcom.ToDate = txtToDate.Date;
                HttpContent PostUserDetails = new StringContent(JsonConvert.SerializeObject(Marcom), Encoding.UTF8, "application/json");
                var HttpOption = await _Client.PostAsync(url, PostUserDetails);
                string response = HttpOption.Content.ReadAsStringAsync().Result;
                QuadaRo.viewModel.MarcomDashBoardObject myDeserializedClass = new viewModel.MarcomDashBoardObject();
                myDeserializedClass = JsonConvert.DeserializeObject<QuadaRo.viewModel.MarcomDashBoardObject>(response);
                // Any other status leaves the labels showing their previous values.
                if (myDeserializedClass.Status == "success")
                {
                    lblPriceListCount.Text = myDeserializedClass.MarcomCount.Pricelist.ToString();
                    lblCommunicationCount.Text = myDeserializedClass.MarcomCount.Communication.ToString();
                    lbltrainingvideoCount.Text = myDeserializedClass.MarcomCount.TrainingVideo.ToString();
                }

            }
            catch (Exception ex)
            {

            }
            // Both loaders share this indicator, so it is hidden by whichever loader finishes
            // first, after either success or a caught exception.
            indicator.IsRunning = false;
            indicator.IsVisible = false;
        }

        /// <summary>
        /// Requests marketing items for user type "Admin" and category 1, then appends one framed
        /// tile per returned item.
        /// </summary>
        public async void MarketingDataBind()
        {
            try
            {
                indicator.IsRunning = true;
                indicator.IsVisible = true;
                String url = "Pricelist/MarcomeTrainingVideoBind";
                if (_Client.BaseAddress == null)
                {
                    _Client.BaseAddress = new Uri(GlobalVariables.BaseAddress);
                    _Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    _Client.DefaultRequestHeaders.Add("AuthToken", GlobalVariables.AuthToken);
                }
                QuadaRo.viewModel.MarketingSendData Marcom = new MarketingSendData();
                Marcom.UserType = "Admin";
                Marcom.CategoryID = 1;
                HttpContent PostUserDetails = new StringContent(JsonConvert.SerializeObject(Marcom), Encoding.UTF8, "application/json");
                var HttpOption = await _Client.PostAsync(url, PostUserDetails);
                string response = HttpOption.Content.ReadAsStringAsync().Result;
                QuadaRo.viewModel.MarketingObject myDeserializedClass = new viewModel.MarketingObject();
                myDeserializedClass = JsonConvert.DeserializeObject<QuadaRo.viewModel.MarketingObject>(response);
                if (myDeserializedClass.Status == "success")
                {

                    // Tiles are appended without clearing the container, so each call adds another
                    // full set.
                    foreach (MarketingResult porductlst in myDeserializedClass.Result)
                    {
                        var stack = new StackLayout
                        {
                            VerticalOptions = LayoutOptions.Center,
                            HorizontalOptions = LayoutOptions.Center,
                            Padding = 0,
                            Margin = 0,
                            Children =
                            {
                                new Label{Text =porductlst.Product_name, VerticalOptions = LayoutOptions.Center},
                                new Image
                                {
                                Source = ImageSource.FromUri(new Uri(GlobalVariables.MarketingImages+porductlst.thumbnail)),
                                HeightRequest=80,
                                WidthRequest=80,
                                  VerticalOptions=LayoutOptions.Center,

                                }
                            }
                        };
                        // The fixed 110-unit box leaves room for the 80-unit image plus the name
                        // label.
                        var frame = new Frame { HeightRequest = 110, WidthRequest = 110, CornerRadius = 4, Content = stack, 
                            VerticalOptions = LayoutOptions.Center , HorizontalOptions = LayoutOptions.Center };
                        lvmarketing.Children.Add(frame);
                    }
                }

            }
            catch (Exception ex)
            {
                ex.Message.ToString();
            }
            indicator.IsRunning = false;

            indicator.IsVisible = false;
        }

        /// <summary>
        /// Refreshes only the counts; the marketing tiles are not reloaded.
        /// </summary>
        private void btnSearch_Clicked(object sender, EventArgs args)
        {
            MarcomDashBoardBind();
        }

        /// <summary>
        /// Opens the price list with its own window of the last 30 days and an empty subject,
        /// independent of the dashboard's pickers.
        /// </summary>
        async void ViewPriceList(object sender, EventArgs args)
        {
            QuadaRo.viewModel.PriceListViewSendParameter priceview = new viewModel.PriceListViewSendParameter();
            priceview.fromdate = DateTime.Now.AddDays(-30);
            priceview.todate = DateTime.Now;
            priceview.subject = "";
            await Navigation.PushAsync(new PriceListViewAdmin(priceview));
        }

        /// <summary>
        /// Uses the same fixed 30-day window and empty subject as the price list view.
        /// </summary>
        async void ViewCommunication(object sender, EventArgs args)
        {
            QuadaRo.viewModel.AdminCommunicationSendParamerter getData = new AdminCommunicationSendParamerter();
            getData.FromDate = DateTime.Now.AddDays(-30);
            getData.ToDate = DateTime.Now;
            getData.Subject = "";
            await Navigation.PushAsync(new CommunicationAdmin(getData));
        }

        /// <summary>
        /// Opens the video list with zero in every filter field.
        /// </summary>
        async void ViewTrainingVideos(object sender, EventArgs args)
        {
            QuadaRo.viewModel.VideoPostData newvideolist = new viewModel.VideoPostData();
            newvideolist.ModelID = 0;
            newvideolist.ProductID = 0;
            newvideolist.Specification = 0;
            newvideolist.VideoID = 0;
            await Navigation.PushAsync(new TrainingVideosList(newvideolist));
        }
    }
}
