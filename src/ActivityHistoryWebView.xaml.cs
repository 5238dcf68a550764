/*
 * Shows one activity history record's web page in an embedded web view, with a progress bar while
 * it loads. The constructor appends the ID to the base URL and loads it, OnAppearing logs the
 * screen and animates the bar, and the navigation handlers toggle the bar and send forcesave=true
 * links to the device.
 */
using Plugin.Connectivity;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Syncfusion.SfChart.XForms;
using Syncfusion.SfTabView.XForms;
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityHistoryWebView : ContentPage
    {
        ActivityHistoryWebView context;
        ActivityHistoryDetailsViewModel objResponse = new ActivityHistoryDetailsViewModel();
        WebClient webClient = new WebClient();
        int A_ID;
        string FinalURL;
        public ActivityHistoryWebView(int AID, string URL, string title)
        {
            InitializeComponent();
            context = this;
            A_ID = AID;
            Title = title;
            // The ID is appended as text with no separator, so the base URL must end where the ID
            // belongs: a base ending "id=" with AID 42 gives "id=42".
            FinalURL = URL + AID;
            Webview.Source = FinalURL;
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.FirebaseScreenTrack("Prime CRM Activity History", "Prime CRM Activity History");
            // Goes to 0.9 over 900 ms and never to full; OnNavigated hides the bar instead.
            await progress.ProgressTo(0.9, 900, Easing.SpringIn);
        }
        protected void OnNavigating(object sender, WebNavigatingEventArgs e)
        {
            progress.IsVisible = true;
            // Lowercasing the URL makes the match case-insensitive. Cancelling keeps the web view
            // from also loading the link after the device opens it.
            if (e.Url.ToLower().Contains("forcesave=true"))
            {
                Device.OpenUri(new Uri(e.Url));
                e.Cancel = true;
            }
        }
        protected void OnNavigated(object sender, WebNavigatedEventArgs e)
        {
            progress.IsVisible = false;
        }
    }
}
