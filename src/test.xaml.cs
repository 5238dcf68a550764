/*
 * A carousel page whose content is defined entirely by its XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class test : CarouselPage
    {
        public test()
        {
            InitializeComponent();
        }
    }
}
