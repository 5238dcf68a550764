/*
 * A popup page offers three activity choices. One pushes a new AddActivity page; the other two set
 * the shared Utils.Type (2 for outcomes, 1 for the list) and call ShowListView on the
 * ManageActivityListGraph given to the constructor. Every choice then closes the popup. The
 * lifecycle, animation, back-button and background overrides only hand off to the base popup page.
 */
using Rg.Plugins.Popup.Pages;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageActivityPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Set once in the constructor; the outcome and list handlers call ShowListView on it, so
        /// it must not be null when they run.
        /// </summary>
        ManageActivityListGraph manageActivityListGraph;
        public ManageActivityPopup(ManageActivityListGraph ActivityListGraph)
        {
            InitializeComponent();
            manageActivityListGraph = ActivityListGraph;

        }
        private async void Activity_clicked(Object sender, EventArgs args)
        {
            // The new page is pushed before the popup is dismissed.
            await Navigation.PushAsync(new AddActivity());

            await Navigation.PopPopupAsync();
        }

        private async void ActivityOutCome_clicked(Object sender, EventArgs e)
        {
            // Set before ShowListView so the shared value is already in place when the view
            // refreshes.
            Utils.Type = 2;
            ManageActivityRequest mArequest = new ManageActivityRequest();

            // The indexer throws if no "UserID" property is stored, and Convert.ToInt32 throws if
            // the stored text is not a whole number.
            mArequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            // Start and end span three months: one month before the current time to two months
            // after it.
            mArequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            mArequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            manageActivityListGraph.ShowListView();

            await Navigation.PopPopupAsync();
        }
        private async void ActivityList_clicked(Object sender, EventArgs e)
        {
            // Same steps as the outcome handler except the value 1.
            Utils.Type = 1;
            ManageActivityRequest mArequest = new ManageActivityRequest();

            mArequest.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
            mArequest.StartDate = Convert.ToDateTime(DateTime.Now.AddMonths(-1));
            mArequest.EndDate = Convert.ToDateTime(DateTime.Now.AddMonths(2));
            manageActivityListGraph.ShowListView();

            await Navigation.PopPopupAsync();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Logs a screen view each time the popup appears, passing the same name for both
            // arguments.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Manage Activity Graph Pop up", "Prime CRM Manage Activity Graph Pop up");

        }


        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }

        #region Animation callbacks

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

        protected override Task OnAppearingAnimationBeginAsync()
        {
            return base.OnAppearingAnimationBeginAsync();
        }

        protected override Task OnAppearingAnimationEndAsync()
        {
            return base.OnAppearingAnimationEndAsync();
        }

        protected override Task OnDisappearingAnimationBeginAsync()
        {
            return base.OnDisappearingAnimationBeginAsync();
        }

        protected override Task OnDisappearingAnimationEndAsync()
        {
            return base.OnDisappearingAnimationEndAsync();
        }

        #endregion

        // Invoked when the Hardware BackButton is pressed
        protected override bool OnBackButtonPressed()
        {
            // Returns the base result unchanged, so the hardware back button keeps the default
            // popup behaviour.
            return base.OnBackButtonPressed();
        }

        // Invoked when the Background is clicked
        protected override bool OnBackgroundClicked()
        {
            return base.OnBackgroundClicked();
        }
    }
}
