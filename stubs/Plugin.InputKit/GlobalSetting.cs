// Stand-in for InputKit's GlobalSetting: the default look the app sets for each control kind
// (App.xaml.cs); kept, not drawn.
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Configuration
{
    public class GlobalSetting
    {
        public Color BorderColor { get; set; }
        public Color Color { get; set; }
        public double Size { get; set; }
    }
}
