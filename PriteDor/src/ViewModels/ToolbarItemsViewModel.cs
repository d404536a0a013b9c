using System.Collections.ObjectModel;
using Xamarin.Forms;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// The one toolbar of the application: pages add their items on appearing and remove them on
    /// disappearing; the visible page or container mirrors the collection.
    /// </summary>
    public class ToolbarItemsViewModel
    {
        private static ToolbarItemsViewModel instance;

        public static ToolbarItemsViewModel GetInstance()
        {
            if (instance == null)
            {
                instance = new ToolbarItemsViewModel();
            }
            return instance;
        }

        public ObservableCollection<ToolbarItem> ToolbarItems { get; } = new ObservableCollection<ToolbarItem>();
    }
}
