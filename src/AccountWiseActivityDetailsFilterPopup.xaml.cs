/*
 * A popup filter page that reads a search text from its entry field, passes it to the list page it
 * was opened from so that page rebinds its list, and then closes every open popup. It reports a
 * screen-tracking event when shown, and its other overrides only defer to the base popup page.
 */
using Rg.Plugins.Popup.Services;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountWiseActivityDetailsFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The list page that receives the search text, set once in the constructor and used on
        /// every search click.
        /// </summary>
        AccountWiseActivityList mlist;

        public AccountWiseActivityDetailsFilterPopup(AccountWiseActivityList manageAO)
        {
            // Must run before edt_search is used, because the XAML-generated code creates that
            // field.
            InitializeComponent();
            mlist = manageAO;
        }
        async void OnSearchClick(object sender, EventArgs args)
        {   string search = "";
            // A null entry text stays as an empty string, so BindList never receives null.
            if (edt_search.Text != null)
            {
                search= edt_search.Text;
            }

            mlist.BindList(search);
            // BindList has already been called by this point, and the true argument animates
            // closing all popups.
            await Rg.Plugins.Popup.Extensions.NavigationExtension.PopAllPopupAsync(Navigation, true);
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // Passes the same label as both arguments each time the popup appears.
            viewModel.GlobalVariables.FirebaseScreenTrack("Prime CRM Activity Details", "Prime CRM Activity Details");
        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        // Invoked when a hardware back button is pressed
        protected override bool OnBackButtonPressed()
        {
            // Return true if you don't want to close this popup page when a back button is pressed
            return base.OnBackButtonPressed();
        }

        // Invoked when background is clicked
        protected override bool OnBackgroundClicked()
        {
            // Return false if you don't want to close this popup page when a background is clicked
            return base.OnBackgroundClicked();
        }
        /// <summary>
        /// This override and the animation overrides after it only call the base popup behaviour.
        /// </summary>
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
    }
}
