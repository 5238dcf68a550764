using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace QuadaRo
{
    /// <summary>
    /// The busy popup that pages push before a server call and pop when it ends.
    /// </summary>
    public class CustomLoaderPopup : PopupPage
    {
        public CustomLoaderPopup()
        {
            Content = new StackLayout
            {
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                Children = { new ActivityIndicator { IsRunning = true, Color = Color.FromHex("#005d9c") } }
            };
        }
    }
}
