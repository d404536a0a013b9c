/*
 * Builds the accessory list page: a new AccessoryListViewModel becomes the binding context, with
 * translated add and clear toolbar items wired to their click handlers.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
    public partial class AccessoryListPage
    {
        public AccessoryListPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new AccessoryListViewModel();
            ToolbarItemAddAccessory = new ToolbarItem { Text = Translation.GetTranslation("toolbar.add") };
            ToolbarItemAddAccessory.Clicked += ToolbarItemAdd_Clicked;
            // Clear uses the generic toolbar.clear caption, the same key the car list uses.
            ToolbarItemClearAccessories = new ToolbarItem { Text = Translation.GetTranslation("toolbar.clear") };
            ToolbarItemClearAccessories.Clicked += ToolbarItemClear_Clicked;
        }
    }
}
