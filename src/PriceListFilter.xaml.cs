/*
 * Filter page for the price list that logs its screen to analytics when shown and toggles the date
 * section with the employee checkbox.
 */
using System;
using Plugin.FirebaseAnalytics;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PriceListFilter : ContentPage
    {
        public PriceListFilter()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            // Logged on every appearance, including returns from other pages.
            viewModel.GlobalVariables.FirebaseScreenTrack("Price List", "Price List Filter");
        }

        async void chkEmployee_Checked(object sender, EventArgs e)
        {
            Checkbox checkEmployee = (Checkbox)sender;
            if (checkEmployee.IsChecked == true)
            {
                checkEmployee.BindingContext = 1;
                stackdate.IsVisible = true;
            }
            else
            {
                // Unchecking only hides the dates; the binding context set when checked stays 1.
                stackdate.IsVisible = false;
            }
        }
    }
}
