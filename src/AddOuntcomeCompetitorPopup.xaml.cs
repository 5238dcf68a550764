using System;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms.Xaml;

namespace QuadaRo
{
    /// <summary>
    /// Asks for a new competitor's name and hands it to the Activity Outcome page, which saves it and
    /// reloads its competitor list.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddOuntcomeCompetitorPopup : Rg.Plugins.Popup.Pages.PopupPage
    {
        ActivityOutcome context;

        public AddOuntcomeCompetitorPopup(ActivityOutcome activityOutcome)
        {
            InitializeComponent();
            context = activityOutcome;
        }

        async void OnAddClick(object sender, EventArgs args)
        {
            context.AddCompetitor(edt_competitor.Text);
            await Navigation.PopPopupAsync();
        }
    }
}
