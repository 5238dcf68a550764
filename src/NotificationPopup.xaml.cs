/*
 * Shows a popup with a notification's title, description and date, and a proceed button that opens
 * a related list screen. The constructor decides whether the button is visible by comparing the
 * notification date with today. On tap, the stored notification id picks the screen: id 9 opens
 * today's activity graph, id 11 opens opportunities, and any other id does nothing. Each branch
 * builds a request for the current user, pushes the screen, then closes the popup.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using QuadaRo.viewModel;
namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Kept from the constructor so the click handler can choose a destination.
        /// </summary>
        int NotificationId;
        string todaydate, ndate;
        public NotificationPopup(string Title, string Desc,int nId, string date )
        {
            InitializeComponent();
            lbl_title.Text = Title;
            lbl_desc.Text = Desc;
            NotificationId = nId;
            lbl_date.Text = date;
            todaydate = Convert.ToDateTime(System.DateTime.Now).ToString("dd MMM yyyy");
            // Both dates use the same format, so the comparison ignores time of day and a
            // notification from earlier today still matches. This throws if the date string cannot
            // be parsed.
            ndate = Convert.ToDateTime(date).ToString("dd MMM yyyy");
            // The OR keeps a button already made visible by the markup, so the date match can only
            // show the button and never hides it.
            btn_proceed.IsVisible = btn_proceed.IsVisible || (ndate.Equals(todaydate));
        }
        async void Proceed_Clicked(System.Object sender, System.EventArgs e)
        {
            if (NotificationId == 9)
            {
                ManageActivityRequest request = new ManageActivityRequest();
                // Reads the user id from application properties, so a missing key throws before
                // any navigation happens.
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                request.StartDate = Convert.ToDateTime(System.DateTime.Now);
                request.EndDate = System.DateTime.Now;
                request.isTodayNotification = true;
                // The page is pushed first and the popup is dismissed afterwards, animated, so the
                // popup does not stay over the destination.
                await Navigation.PushAsync(new ManageActivityListGraph(request));
                await Navigation.PopPopupAsync(true);
            }
            else if(NotificationId == 11) {
                ManageActivityRequest request = new ManageActivityRequest();
                request.UserID = Convert.ToInt32(Application.Current.Properties["UserID"].ToString());
                // The window runs from one month before now to two months after.
                request.StartDate = System.DateTime.Now.AddMonths(-1);
                request.EndDate = System.DateTime.Now.AddMonths(2);
                request.opportunityStages = 1;
                request.Title = "2";
                request.expectedClosureDate = Convert.ToDateTime(System.DateTime.Now).ToString("dd MMM yyyy");

                await Navigation.PushAsync(new OpportunityList(request));
                await Navigation.PopPopupAsync(true);
            }
        }
    
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Uses the page's Title property, not the title argument, which only fills the label.
            GlobalVariables.FirebaseScreenTrack("Prime CRM Notification", "Prime CRM Notification - " + Title); 

        }

       
        

        /// <summary>
        /// These overrides only call the base implementation, so popup lifecycle and animation
        /// behave as the base defines.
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

        // ### Overrided methods which can prevent closing a page ###

        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return base.OnBackButtonPressed();
        }

        // Invoced when background is clicked
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background of the popup page is clicked
            return base.OnBackgroundClicked();
        }
    }
}
