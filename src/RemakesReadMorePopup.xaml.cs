/*
 * Popup that only shows, in its two labels, the title and text it is built with.
 */
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RemakesReadMorePopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        public RemakesReadMorePopup(string title, string text)
        {
            InitializeComponent();
            lbl_title.Text = title;
            lbl_text.Text = text;
        }
    }
}
