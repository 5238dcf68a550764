/*
 * Plays a training video whose address is the base video URL joined with the given path, logs a
 * screen view each time the page appears, and hides the navigation bar while the player is full
 * screen.
 */
using QuadaRo.viewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TrainingVideoPlay : ContentPage
    {

        private void VideoPlayer_FullScreenStatusChanged(object sender, bool value)
        {
            // The value is true in full screen, so the bar is hidden then and restored when it
            // turns false.
            NavigationPage.SetHasNavigationBar(this, !value);
        }
        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Training", "Training Video Play");
        }
        public TrainingVideoPlay(string URL)
        {
			
            InitializeComponent();
            indicator.IsRunning = true;
            indicator.IsVisible = true;
            oplayvideo.IsVisible = true;
            oplayvideo.IsEnabled = true;
            // Plain concatenation adds no separator, so the path must fit directly after the base
            // URL.
            oplayvideo.Source = GlobalVariables.VideoURL + URL;
            indicator.IsRunning = false;
            indicator.IsVisible = false;
           
           


        }



    }
}
