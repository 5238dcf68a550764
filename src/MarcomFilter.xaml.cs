/*
 * Collects an optional date range and subject text, packs them into a MarcomFilterSendData and
 * opens a MarcomFilterResult page with it. The checkbox both shows the date pickers and decides
 * whether their dates or a fixed wide range are sent.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using QuadaRo.viewModel;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MarcomFilter : ContentPage
    {
        private HttpClient _Client = new HttpClient();

        public MarcomFilter()
        {
            InitializeComponent();

            // Defaults the start to 30 days ago, so ticking the checkbox offers a one-month range.
            txtFromDate.Date = DateTime.Now.AddDays(-30);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Marcom", "Marcom Filter");
        }

        async void chkEmployee_Checked(object sender, EventArgs e)
        {
            var val = sender as Checkbox;

            if (val.IsChecked)
            {
                val.BindingContext = 1;
                stackdate.IsVisible = true;
            }
            else
            {
                val.BindingContext = 0;
                stackdate.IsVisible = false;
            }
        }

        private async void OnSearchClick(object sender, EventArgs args)
        {
            MarcomFilterSendData fltr = new MarcomFilterSendData();
            // Unchecked, the search spans a fixed early date to now; the string is parsed using
            // the current culture.
            fltr.FromDate = chk.IsChecked ? txtFromDate.Date : Convert.ToDateTime("1/1/2012");
            fltr.ToDate = chk.IsChecked ? txtToDate.Date : DateTime.Now;
            // An empty entry yields "" rather than null.
            fltr.Emailsubject = txtsearchproduct.Text != null ? txtsearchproduct.Text : "";

            await Navigation.PushAsync(new MarcomFilterResult(fltr));
        }
    }
}
