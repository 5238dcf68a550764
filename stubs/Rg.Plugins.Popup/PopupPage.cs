// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown over the current page through
// PopupNavigation, with the animation description and the overridable animation hooks.
using System.Threading.Tasks;
using Rg.Plugins.Popup.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public ScaleAnimation Animation { get; set; }

        protected virtual void OnAppearingAnimationBegin() { }
        protected virtual void OnAppearingAnimationEnd() { }
        protected virtual void OnDisappearingAnimationBegin() { }
        protected virtual void OnDisappearingAnimationEnd() { }

        protected virtual Task OnAppearingAnimationBeginAsync() => Task.CompletedTask;
        protected virtual Task OnAppearingAnimationEndAsync() => Task.CompletedTask;
        protected virtual Task OnDisappearingAnimationBeginAsync() => Task.CompletedTask;
        protected virtual Task OnDisappearingAnimationEndAsync() => Task.CompletedTask;

        // True: a tap on the background closes the popup.
        protected virtual bool OnBackgroundClicked() => true;

        // False: the back button closes the popup.
        protected override bool OnBackButtonPressed() => false;

        // Run by PopupNavigation when the popup is shown and hidden (no animation is drawn).
        internal async Task ShowAsync()
        {
            OnAppearingAnimationBegin();
            await OnAppearingAnimationBeginAsync();
            SendAppearing();
            OnAppearingAnimationEnd();
            await OnAppearingAnimationEndAsync();
        }

        internal async Task HideAsync()
        {
            OnDisappearingAnimationBegin();
            await OnDisappearingAnimationBeginAsync();
            SendDisappearing();
            OnDisappearingAnimationEnd();
            await OnDisappearingAnimationEndAsync();
        }
    }
}
