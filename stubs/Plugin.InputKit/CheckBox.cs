// Stand-in for InputKit's CheckBox: Xamarin.Forms' CheckBox (IsChecked, CheckedChanged on each
// change) with the text and the check style the XAML sets.
using Plugin.InputKit.Shared.Configuration;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class CheckBox : Xamarin.Forms.CheckBox
    {
        public enum CheckType
        {
            Material
        }

        public static GlobalSetting GlobalSetting { get; } = new GlobalSetting();

        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(nameof(Text), typeof(string), typeof(CheckBox), null);

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public CheckType Type { get; set; }
    }
}
