// Stand-in for Rg.Plugins.Popup's PopupNavigation: keeps the stack of open popups. A pushed popup
// gets the application as parent and a Navigation that pushes onto the app's current
// NavigationPage, so pages pushed from inside a popup land where the caller's would.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Rg.Plugins.Popup.Services
{
    public interface IPopupNavigation
    {
        // Open popups, bottom first; the last one is shown on top.
        IReadOnlyList<PopupPage> PopupStack { get; }

        Task PushAsync(PopupPage page, bool animate = true);

        Task PopAsync(bool animate = true);

        Task PopAllAsync(bool animate = true);
    }

    public static class PopupNavigation
    {
        public static IPopupNavigation Instance { get; } = new PopupStackNavigation();
    }

    internal sealed class PopupStackNavigation : IPopupNavigation
    {
        private readonly List<PopupPage> _stack = new List<PopupPage>();

        public IReadOnlyList<PopupPage> PopupStack => _stack.AsReadOnly();

        public async Task PushAsync(PopupPage page, bool animate = true)
        {
            if (page == null)
                throw new ArgumentNullException(nameof(page));
            page.Parent = Application.Current;
            if (page.Navigation is NavigationProxy proxy)
                proxy.Inner = MainNavigation();
            _stack.Add(page);
            await page.ShowAsync();
        }

        public Task PopAsync(bool animate = true)
        {
            if (_stack.Count == 0)
                throw new InvalidOperationException("No popup is open.");
            return RemoveAsync(_stack[_stack.Count - 1]);
        }

        public async Task PopAllAsync(bool animate = true)
        {
            while (_stack.Count > 0)
                await RemoveAsync(_stack[_stack.Count - 1]);
        }

        private async Task RemoveAsync(PopupPage page)
        {
            _stack.Remove(page);
            await page.HideAsync();
        }

        // The navigation of the page the user sees under the popups: the top modal page, else the
        // main page, through flyout detail and tabbed current page; a NavigationPage's own
        // navigation pushes onto it.
        private static INavigation MainNavigation()
        {
            Page page = Application.Current?.MainPage;
            if (page == null)
                return null;
            IReadOnlyList<Page> modal = page.Navigation.ModalStack;
            if (modal.Count > 0)
                page = modal[modal.Count - 1];
            while (true)
            {
                if (page is FlyoutPage flyout && flyout.Detail != null)
                    page = flyout.Detail;
                else if (page is TabbedPage tabbed && tabbed.CurrentPage != null)
                    page = tabbed.CurrentPage;
                else
                    return page.Navigation;
            }
        }
    }
}
