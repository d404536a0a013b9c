// Stand-in for Rg.Plugins.Popup, which no registry here serves: only the members PriteDor calls.
// A popup page lies over the pages of the navigation it is pushed on, which stay shown beneath
// it: it is kept in PopupNavigation's stack, not in the navigation's own stacks.
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Services
{
    using Rg.Plugins.Popup.Pages;

    public class PopupNavigation
    {
        public static PopupNavigation Instance { get; } = new PopupNavigation();

        internal List<PopupPage> Popups { get; } = new List<PopupPage>();

        /// <summary>
        /// The popups shown, the last on top.
        /// </summary>
        public IReadOnlyList<PopupPage> PopupStack => Popups;
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    using Rg.Plugins.Popup.Pages;
    using Rg.Plugins.Popup.Services;

    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            PopupNavigation.Instance.Popups.Add(page);
            return Task.CompletedTask;
        }

        public static Task RemovePopupPageAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            PopupNavigation.Instance.Popups.Remove(page);
            return Task.CompletedTask;
        }
    }
}
