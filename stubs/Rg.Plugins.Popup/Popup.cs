// Stand-in for Rg.Plugins.Popup, which no registry here serves: only the members PriteDor calls.
// A popup page is shown as a modal page of the navigation it is pushed on, and removed again.
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
    }
}

namespace Rg.Plugins.Popup.Extensions
{
    using Rg.Plugins.Popup.Pages;

    public static class NavigationExtensions
    {
        public static Task PushPopupAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            return navigation.PushModalAsync(page, animate);
        }

        public static async Task RemovePopupPageAsync(this INavigation navigation, PopupPage page, bool animate = true)
        {
            if (navigation.ModalStack.Count > 0 && navigation.ModalStack[navigation.ModalStack.Count - 1] == page)
            {
                await navigation.PopModalAsync(animate);
            }
        }
    }
}
