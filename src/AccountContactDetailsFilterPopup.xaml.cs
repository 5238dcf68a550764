/*
 * Search popup for the account contact list: it opens showing the last search text kept in
 * Utils.SearchFilterValue. On Search it stores the trimmed text back there, has the owning list
 * page rebind with it, then closes every open popup.
 */
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using System;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountContactDetailsFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        AccountContactDetailsList mlist;

        public AccountContactDetailsFilterPopup(AccountContactDetailsList page)
        {
            InitializeComponent();
            edt_search.Text = Utils.SearchFilterValue;
            mlist = page;
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            string strKeyValue = "";
            // With null text the stored filter keeps its old value, yet the list is still rebound
            // with an empty key.
            if (edt_search.Text != null)
            {
                strKeyValue = edt_search.Text.Trim();
                Utils.SearchFilterValue = edt_search.Text.Trim();
            }
            mlist.BindList(strKeyValue);
            await Navigation.PopAllPopupAsync();
        }
    }
}
