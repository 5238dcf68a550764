using Plugin.DeviceInfo;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    public partial class ManageAccountListGraph : ContentPage
    {
    }
}
