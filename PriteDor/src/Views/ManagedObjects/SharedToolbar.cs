using PriteDor.ViewModels;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
    /// <summary>
    /// A page pushed on its own shows the shared toolbar while it is visible.
    /// </summary>
    public static class SharedToolbar
    {
        public static void Show(Page page)
        {
            var toolbarItems = ToolbarItemsViewModel.GetInstance().ToolbarItems;
            toolbarItems.CollectionChanged += (sender, e) =>
            {
                if (page.IsVisible)
                {
                    page.ToolbarItems.Clear();
                    foreach (ToolbarItem item in toolbarItems)
                    {
                        page.ToolbarItems.Add(item);
                    }
                }
            };
        }
    }
}
