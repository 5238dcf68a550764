/*
 * Shows one communication item in a web view: when Types is exactly "Yes" it shows the subject and
 * renders text as inline HTML, otherwise it loads Files as the web view's source and blanks both
 * subject labels. Appearing only records a screen-tracking event.
 */
using QuadaRo.viewModel;
using System.Collections.ObjectModel;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommunicationTextView : ContentPage
    {
        const string url = "Pricelist/EmployeePartnerPricelistTextView";
        ObservableCollection<PriceListViewTextObject> _post;

        HttpClient _Client = new HttpClient();

        public CommunicationTextView(string Types,string Files,string subject,string text)
        {
            InitializeComponent();
            
            // Files is the source for any Types other than "Yes"; the "Yes" branch replaces it
            // with the HTML source.
            articleweb.Source = Files;

            // The match is case-sensitive, so "yes" or null takes the else path.
            if (Types == "Yes")
            {
                lblsubjectlabel.Text = "Subject";
                lblsubject.Text = subject;
                articleweb.Source = new HtmlWebViewSource
                {
                    Html = text,
                };
            }
            else
            {
                lblsubjectlabel.Text = "";
                lblsubject.Text = "";
                articleweb.Source = Files;
            }
        }

        protected async override void OnAppearing()
        {
            GlobalVariables.FirebaseScreenTrack("Communication", "Communication Text View");
        }

        public async void DownLoadFile()
        {
        }
    }
}
