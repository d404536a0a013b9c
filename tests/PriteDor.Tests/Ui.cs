using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteDor.Tests
{
    /// <summary>
    /// The headless platform's main thread as the tests reach it: run there, wait there for a
    /// condition, and find a page's views.
    /// </summary>
    internal static class Ui
    {
        public static Task<T> OnMain<T>(Func<T> action)
        {
            var result = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    result.SetResult(action());
                }
                catch (Exception e)
                {
                    result.SetException(e);
                }
            });
            return result.Task;
        }

        public static async Task Until(Func<bool> condition, int seconds = 10)
        {
            for (int i = 0; i < seconds * 20; i++)
            {
                if (await OnMain(condition))
                    return;
                await Task.Delay(50);
            }
            throw new TimeoutException();
        }

        /// <summary>
        /// The views of a kind below the element, in their order on the page (list cells left out).
        /// </summary>
        public static List<T> Views<T>(Element element) where T : Element
        {
            var found = new List<T>();
            foreach (Element child in ((IElementController)element).LogicalChildren)
            {
                if (child is T view)
                    found.Add(view);
                found.AddRange(Views<T>(child));
            }
            return found;
        }

        public static Page Top(App app) => ((NavigationPage)app.MainPage).CurrentPage;

        public static bool Click(ToolbarItem item)
        {
            ((IMenuItemController)item).Activate();
            return true;
        }

        public static string[] Labels(Element element) => Views<Label>(element).Select(label => label.Text).ToArray();

        /// <summary>
        /// Whether the page's toolbar follows the shared toolbar list: an item put there for a
        /// moment shows on the page.
        /// </summary>
        public static async Task<bool> FollowsToolbar(Page page)
        {
            var shared = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems;
            var item = new ToolbarItem();
            await OnMain(() => { shared.Add(item); return true; });
            bool follows = await OnMain(() => page.ToolbarItems.Contains(item));
            await OnMain(() => shared.Remove(item));
            return follows;
        }
    }
}
