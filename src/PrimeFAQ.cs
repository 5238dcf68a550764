/*
 * Xamarin.Forms page built from compiled XAML that calls the screen-tracking helper whenever it
 * appears.
 */
using Plugin.Connectivity;
using QuadaRo.viewModel;
using Plugin.FirebaseAnalytics;
using Plugin.FirebasePushNotification;
using Plugin.GoogleAnalytics;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Newtonsoft.Json;
using Xamarin.Forms.Xaml;
using System.Runtime.CompilerServices;
using QuadaRo;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PrimeFAQ : ContentPage
    {

        System.Net.Http.HttpClient _Client = new System.Net.Http.HttpClient();

        public PrimeFAQ()
        {
            // Creates the XAML-defined controls; it must run before any named element is used.
            this.InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            // OnAppearing runs each time the page returns to view, so this call repeats on every
            // visit.
            GlobalVariables.FirebaseScreenTrack("Prime CRM FAQ", "Prime CRM FAQ");
        }
    }
}
