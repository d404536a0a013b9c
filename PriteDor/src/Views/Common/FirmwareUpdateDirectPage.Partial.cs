/*
 * Binds a new firmware update view model and creates a refresh toolbar item wired to
 * ToolbarRefresh_Clicked. Whenever the shared toolbar list changes while the page is visible, the
 * page copies it into its own toolbar.
 */
using PriteDor.ViewModels;
using PriteDor.ViewModels.Common;
using Xamarin.Forms;

namespace PriteDor.Views.Common
{
    public partial class FirmwareUpdateDirectPage
    {
        public FirmwareUpdateDirectPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new FirmwareUpdateDirectViewModel();
            ToolbarRefresh = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.refresh") };
            ToolbarRefresh.Clicked += ToolbarRefresh_Clicked;

            // The page shows the shared toolbar while it is visible.
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender, e) =>
            {
                if (IsVisible)
                {
                    // The whole list is copied after clearing, so its order and any removals carry
                    // over.
                    ToolbarItems.Clear();
                    foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(toolbarItem);
                    }
                }
            };
        }
    }
}
