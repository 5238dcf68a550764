using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace QuadaRo
{
    /// <summary>
    /// Tells the user that a newer version of the app is out.
    /// </summary>
    public class AppVersionPopup : PopupPage
    {
        public AppVersionPopup()
        {
            var ok = new Button { Text = "OK" };
            ok.Clicked += async (sender, e) => await Navigation.PopPopupAsync();
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                BackgroundColor = Color.White,
                Padding = 20,
                Children = { new Label { Text = "A new version of the app is available. Please update the app." }, ok }
            };
        }
    }
}
