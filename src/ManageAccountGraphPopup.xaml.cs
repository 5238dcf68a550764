/*
 * Menu popup of the account graph page. One choice pushes an AddAccount page built with three
 * zeros, and the other has the owning page show its list view; each closes this popup afterwards.
 */
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ManageAccountGraphPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        ManageAccountListGraph context;

        public ManageAccountGraphPopup(ManageAccountListGraph page)
        {
            InitializeComponent();
            context = page;
        }

        private async void CreateAccount_clicked(object sender, EventArgs e)
        {
            await Navigation.PushAsync(new AddAccount(0, 0, 0));
            await Navigation.PopPopupAsync();
        }

        private async void AccountList_clicked(object sender, EventArgs e)
        {
            context.showListView();
            await Navigation.PopPopupAsync();
        }
    }
}
