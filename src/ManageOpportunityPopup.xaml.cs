/*
 * A popup with two buttons that each open the opportunity list for the current user. Each handler
 * builds a ManageActivityRequest with the stored user ID, a date window from one month back to two
 * months ahead, and stage 1, then pushes an OpportunityList page and closes the popup. The two
 * handlers differ only in the Title they send, "1" or "2". The lifecycle and animation overrides
 * only delegate to the base PopupPage.
 */
using System;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageOpportunityPopup : PopupPage
    {
        ManageOpportunityListGraph context;
        /// <summary>
        /// InitializeComponent must run first so the XAML-defined controls exist; the passed graph
        /// object is then kept in the context field.
        /// </summary>
        public ManageOpportunityPopup(ManageOpportunityListGraph obj)
        {
            InitializeComponent();
            context = obj;
        }

        /// <summary>
        /// Sends Title "1"; everything else matches OpportunityList_clicked.
        /// </summary>
        private async void OpportunityOutcome_clicked(object sender, EventArgs args) {
            ManageActivityRequest manageOpportunityrequest = new ManageActivityRequest();
            // Application.Current.Properties is a dictionary, so a missing "UserID" key throws and
            // a non-numeric value fails in Convert.ToInt32.
            manageOpportunityrequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            // For example, run on 15 March, the window is 15 February to 15 May; AddMonths clamps
            // the day, so 31 March minus one month gives the end of February.
            manageOpportunityrequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            manageOpportunityrequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            manageOpportunityrequest.opportunityStages = 1;
            manageOpportunityrequest.Title = "1";
            // The list page is pushed before the popup is dismissed, so the popup closes only
            // after the push finishes.
            await Navigation.PushAsync(new OpportunityList(manageOpportunityrequest));
            await Navigation.PopPopupAsync(true);
        }

        private async void OpportunityList_clicked(object sender, EventArgs e)
        {
            ManageActivityRequest manageOpportunityrequest = new ManageActivityRequest();
            manageOpportunityrequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            manageOpportunityrequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            manageOpportunityrequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            manageOpportunityrequest.opportunityStages = 1;
            // The only difference from the outcome handler is Title "2".
            manageOpportunityrequest.Title = "2";
            await Navigation.PushAsync(new OpportunityList(manageOpportunityrequest));
            await Navigation.PopPopupAsync(true);
        }

        /// <summary>
        /// The screen name is reported through GlobalVariables each time the popup appears.
        /// </summary>
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Opportunity Graph Pop up", "Prime CRM Manage Opportunity Graph Pop up");
        }

        /// <summary>
        /// This and the following animation overrides add no behaviour; they only call the base
        /// implementation.
        /// </summary>
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        protected override void OnAppearingAnimationBegin()
        {
            base.OnAppearingAnimationBegin();
        }

        protected override void OnAppearingAnimationEnd()
        {
            base.OnAppearingAnimationEnd();
        }

        protected override void OnDisappearingAnimationBegin()
        {
            base.OnDisappearingAnimationBegin();
        }

        protected override void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
        }

        protected override System.Threading.Tasks.Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }

        protected override System.Threading.Tasks.Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }

        protected override System.Threading.Tasks.Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }

        protected override System.Threading.Tasks.Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Returns the base result, so the PopupPage decides whether a tap outside the popup closes
        /// it.
        /// </summary>
        protected override bool OnBackgroundClicked()
        {
            return base.OnBackgroundClicked();

        }
    }

}
