using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    /// <summary>
    /// Asks for a new competitor's name and hands it to the Add Activity page, which saves it and
    /// reloads its competitor list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddCompetitorPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        AddActivity context;

        public AddCompetitorPopup(AddActivity addActivity)
        {
            InitializeComponent();
            context = addActivity;
        }

        async void OnAddClick(object sender, EventArgs args)
        {
            context.AddCompetitor(edt_competitor.Text);
            await Navigation.PopPopupAsync();
        }
    }
}
