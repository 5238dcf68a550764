/*
 * Shows a popup where the user enters a search term for the contact list page that opened it. The
 * entry starts with the last term kept in Utils.SearchFilterValue. On search, the popup trims the
 * text, stores it back into that shared value, has the list rebind with it, and then closes all
 * popups. When it appears with a saved term, it sends a screen-tracking event. The remaining
 * overrides only forward to the base popup page.
 */
using Rg.Plugins.Popup.Animations;
using Rg.Plugins.Popup.Enums;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using QuadaRo.viewModel;
using System;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SecondaryFilterPopup : PopupPage
    {
        /// <summary>
        /// The contact list page passed in by the caller. The popup rebinds this page on search
        /// instead of returning a result.
        /// </summary>
        SecondaryContactList mlist;
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();


        public SecondaryFilterPopup(SecondaryContactList manageAO)
        {
            InitializeComponent();
            // Prefills the entry with the shared term so that reopening the popup shows the filter
            // currently applied.
            edt_search.Text = Utils.SearchFilterValue;
            mlist = manageAO;
        }

        /// <summary>
        /// To ON SEARCH BUTTON CLICK
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="args">The Arguments</param>

        async void OnSearchClick(object sender, EventArgs args)
        {
            // If the entry text is null, the list is rebound with this empty string and the saved
            // term is left as it was.
            string strKeyValue = "";
            if (edt_search.Text != null)
            {
                strKeyValue = edt_search.Text.Trim();
                // Stores the trimmed text, so "  Apple " is saved and searched as "Apple". The
                // OnAppearing tracking then reports that exact value.
                Utils.SearchFilterValue = edt_search.Text.Trim();
            }
            // The list is rebound before the popup closes, so the filtered results are ready when
            // the list page shows again.
            mlist.BindList(strKeyValue);
            // Closes every popup on the stack, not only this one.
            await Navigation.PopAllPopupAsync();
        }
        protected override async void OnAppearing()
        {
            base.OnAppearing();

            // Tracking is skipped when no term is saved. Otherwise the term is appended to both
            // the screen name and the class name.
            if (!string.IsNullOrEmpty(Utils.SearchFilterValue))
            {
                GlobalVariables.FirebaseScreenTrack("Prime CRM Contact Search - " + Utils.SearchFilterValue, "Prime CRM Contact Search - " + Utils.SearchFilterValue);
            }

        }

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
            // called when the hardware back button is pressed
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            // called when the background is clicked
            return base.OnBackgroundClicked();
        }

    }
}
