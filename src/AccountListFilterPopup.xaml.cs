/*
 * Search popup for the account list graph page: it opens showing the last search text kept in
 * Utils.SearchFilterValue. On Search it saves the trimmed text back there and builds a request for
 * the signed-in user. It then has the page rebind its account list with the request and the text,
 * and closes every open popup.
 */
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountListFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        ManageAccountListGraph mlist;

        public AccountListFilterPopup(ManageAccountListGraph page)
        {
            InitializeComponent();
            edt_search.Text = Utils.SearchFilterValue;
            mlist = page;
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            string strKeyValue = "";
            if (edt_search.Text != null)
            {
                strKeyValue = edt_search.Text.Trim();
                Utils.SearchFilterValue = edt_search.Text.Trim();
            }
            ManageActivityRequest searchRequest = new ManageActivityRequest();
            // UserID comes from the app's persisted Properties; a missing key or a non-numeric
            // value throws here, before the list is rebound.
            searchRequest.UserID = Convert.ToInt32(Xamarin.Forms.Application.Current.Properties["UserID"].ToString());
            mlist.BindAccountList(searchRequest, strKeyValue);
            await Navigation.PopAllPopupAsync();
        }
    }
}
