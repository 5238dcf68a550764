using System;
using QuadaRo.viewModel;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    /// <summary>
    /// Search box of the attendee list: the text is kept in Utils.SearchFilterValue and the list
    /// page filters its rows by it.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AttendeesFilterPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        AddAttendeesList context;

        public AttendeesFilterPopup(AddAttendeesList attendeesList)
        {
            InitializeComponent();
            context = attendeesList;
            edt_search.Text = Utils.SearchFilterValue;
        }

        async void OnSearchClick(object sender, EventArgs args)
        {
            string search = "";
            if (edt_search.Text != null)
            {
                search = edt_search.Text;
            }
            Utils.SearchFilterValue = search;
            context.SearchReasultBind(search);
            await Navigation.PopPopupAsync();
        }
    }
}
