/*
 * Xamarin.Forms page whose constructor loads its XAML layout, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LeadAllocationandExecution : ContentPage
    {
        public LeadAllocationandExecution()
        {
            // Creates the controls declared in XAML; named elements are null until this runs.
            InitializeComponent();
        }
        public void controlbind()
        {

        }
    }
}
