/*
 * Page whose full-screen handler hides the navigation bar while the player is full screen and
 * shows it again when full screen ends.
 */
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static QuadaRo.viewModel.GlobalVariables;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class test2 : ContentPage
    {
        private void VideoPlayer_FullScreenStatusChanged(object sender, bool value)
        {
            NavigationPage.SetHasNavigationBar(this, !value);
        }
        public test2()
        {
            InitializeComponent();
        }
    }
}
