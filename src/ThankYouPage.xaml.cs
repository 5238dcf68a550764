/*
 * Shows a confirmation after a submission: the first character of the reference string picks the
 * message, and the reference itself is always displayed. The Continue handler replaces the app's
 * root page with a new Users page inside a fresh NavigationPage.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static QuadaRo.viewModel.GlobalVariables;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThankYouPage : ContentPage
    {
        public ThankYouPage(string Types)
        {
            InitializeComponent();

            // Substring throws if Types is null or empty, so callers must pass at least one
            // character; for example "L1234" yields "L".
            var typerefence = Types.Substring(0, 1).ToString();

            if (typerefence == "2")
            {
                lbltypeid.Text = Types.ToString();
                lblcontent.Text = "Lead assigned successfully";
            }
            else if (typerefence == "L")
            {
                lbltypeid.Text = Types.ToString();
                lblcontent.Text = "Your lead has been sent successfully to Syvoza Jalnevo. We appreciate your participation in the business growth of Syvoza Jalnevo. Please keep your reference lead no. " + Types.ToString() + " for the coordination with Syvoza Jalnevo on the status of lead.";
            }
            else if (typerefence == "F")
            {
                lbltypeid.Text = Types.ToString();
                lblcontent.Text = "Data save successfully";
            }
            else
            {
                // Any other first character, for example "Q17", falls through to the
                // question-moderation message.
                lbltypeid.Text = Types.ToString();
                lblcontent.Text = "Your question has been sent for moderation, your question no. is " + Types.ToString() + "";
            }
        }

        protected async override void OnAppearing()
        {
            FirebaseScreenTrack("Thank You Page", "Thank You");
        }

        private async void ContinueClicked(object sender, EventArgs e)
        {
            // Setting MainPage drops the existing navigation stack, so Back cannot return to this
            // page.
            Application.Current.MainPage = new NavigationPage(new Users());
        }
    }
}
