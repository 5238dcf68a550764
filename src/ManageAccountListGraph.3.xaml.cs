using QuadaRo.Database;
using QuadaRo.Services;
using QuadaRo.Utilities;
using QuadaRo.ViewModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageAccountListGraph : ContentPage
    {
    }
}
