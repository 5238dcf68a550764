/*
 * Lets the user choose a date range and a search text for the contact list, then reloads the
 * ManageContactList page that opened it. The constructor fills the controls from the static Utils
 * values, so the popup reopens with the last filter used. OnSearchClick writes the choices back to
 * Utils, calls BindList on the stored list page and then closes the popups. The lifecycle,
 * animation, back-button and background overrides only forward to the base popup page.
 */
using Newtonsoft.Json;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// The page to reload; its BindList is called when the user searches.
        /// </summary>
        ManageContactList mlist;
        HttpClient _Client = new HttpClient();
        ManageActivityResponse objResponse = new ManageActivityResponse();

        public ContactFilterPopup(ManageContactList manageAO)
        {
            InitializeComponent();
            txtFromDate.Date = Utils.StartDate;
            txtToDate.Date = Utils.EndDate;
            // Utils.SearchFilterValue is reset to "" by ManageContactList.ClearValue, so a list
            // page built with the request constructor opens this popup with an empty search box.
            edt_search.Text = Utils.SearchFilterValue;

            this.mlist = manageAO;
        }


        private async void OnSearchClick(object sender, EventArgs args)
        {
            ManageActivityRequest activityRequest = new ManageActivityRequest();
            activityRequest.StartDate = txtFromDate.Date;
            activityRequest.EndDate = txtToDate.Date;
            // temp stays "" when the box is null, so BindList gets no text filter and
            // Utils.SearchFilterValue keeps its previous value.
            String temp = "";
            if (edt_search.Text != null)
            {
                temp = edt_search.Text;
                Utils.SearchFilterValue = edt_search.Text;
            }

            // Saved so the next popup opens with the same range.
            Utils.StartDate = txtFromDate.Date;
            Utils.EndDate = txtToDate.Date;

            // The request carries only the dates; BindList takes UserID from the application
            // properties itself. BindList is async void, so the popup closes while the list is
            // still loading.
            mlist.BindList(activityRequest, temp);

            // Closes every popup on the stack, not only this one.
            await Navigation.PopAllPopupAsync();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            GlobalVariables.FirebaseScreenTrack("Manage Contact", "Manage Contact");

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

        protected override bool OnBackButtonPressed()
        {
            return base.OnBackButtonPressed();
        }

        protected override bool OnBackgroundClicked()
        {
            return base.OnBackgroundClicked();
        }
    }
}
