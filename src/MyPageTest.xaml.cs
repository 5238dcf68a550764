/*
 * Content page code-behind that does nothing beyond loading its XAML layout.
 */
using Xamarin.Forms;



namespace QuadaRo
{
    public partial class MyPageTest : ContentPage
    {
        public MyPageTest()
        {
            InitializeComponent();
        }
    }
}
