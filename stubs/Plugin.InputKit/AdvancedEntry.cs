// Stand-in for InputKit's AdvancedEntry: Xamarin.Forms' Entry (Text, Placeholder, IsPassword,
// TextColor, MaxLength) with the validation settings the XAML sets; no validation is shown.
using Plugin.InputKit.Shared.Configuration;
using Xamarin.Forms;

namespace Plugin.InputKit.Shared.Controls
{
    public class AdvancedEntry : Entry
    {
        public enum AnnotationType
        {
            None,
            Email
        }

        public static GlobalSetting GlobalSetting { get; } = new GlobalSetting();

        public bool IsAnnotated { get; set; }
        public bool IsRequired { get; set; }
        public AnnotationType Annotation { get; set; }
        public Color AnnotationColor { get; set; }
        public string ValidationMessage { get; set; }
        public string IconImage { get; set; }
        public int MinLength { get; set; }
    }
}
