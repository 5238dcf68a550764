/*
 * Does the same for employees. The checkbox toggles the date pickers, and the search button builds
 * an EventPostData from the form and the stored user id and opens EventViewForEmployee with it.
 */
using QuadaRo.viewModel;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class EventFilterforEmployee : ContentPage
    {
        public EventFilterforEmployee()
        {
            InitializeComponent();
            frompicker.Date = DateTime.Now.AddDays(-30);
        }

        protected override async void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Events", "Event Filter for Partner");
        }
        private async void chkEmployee_Checked(object sender, EventArgs e)
        {

            // This local is the sender, while the search handler reads the chk field named in the
            // XAML.
            Checkbox chk = (Checkbox)sender;
            if (chk.IsChecked)
            {
                chk.BindingContext = 1;
                stackdate.IsVisible = true;
            }
            else
            {
                chk.BindingContext = 0;
                stackdate.IsVisible = false;
            }
        }
        async void SearchClicked(object sender, System.EventArgs e)
        {
            EventPostData visitpostdata = new EventPostData();
            visitpostdata.ActivityNo = txtinfo.Text != null ? txtinfo.Text : "";
            // An unchecked box gives a range from 1 January 2012 to now, and "1/1/2012" reads the
            // same whether the culture puts the day or the month first.
            visitpostdata.FromDate = chk.IsChecked == false ? Convert.ToDateTime("1/1/2012") : frompicker.Date;
            visitpostdata.ToDate = chk.IsChecked == false ? DateTime.Now : topicker.Date;
            visitpostdata.Status = ddlstatus.SelectedIndex > -1 ? ddlstatus.SelectedIndex : -1;
            // Expects a numeric "UserID" to be stored already in the application properties.
            visitpostdata.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            await Navigation.PushAsync(new EventViewForEmployee(visitpostdata));
            
        }
    }
}
