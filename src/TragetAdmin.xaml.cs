/*
 * Target page that passes its screen names to FirebaseScreenTrack each time it appears; its back
 * handler pushes a new LeadDashBoard.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static QuadaRo.viewModel.GlobalVariables;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TragetAdmin : ContentPage
    {
        public TragetAdmin()
        {
            InitializeComponent();
        }

        protected async override void OnAppearing()
        {
            FirebaseScreenTrack("Target", "Target Page");
        }

        private async void OnTapBackButton(object sender, EventArgs args)
        {
            // This pushes rather than pops, so each tap adds another page to the navigation stack.
            await Navigation.PushAsync(new LeadDashBoard());
        }
    }
}
