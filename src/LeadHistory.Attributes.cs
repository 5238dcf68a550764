using Newtonsoft.Json;
using QuadaRo.LocalHandler;
using QuadaRo.Pages.Message;
using QuadaRo.Pages.Popup;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadHistory : ContentPage
    {
    }
}
