/*
 * Builds the page for one accessory. The passed AccessoryItem itself is the binding context, so
 * edits land on that item. Translated delete and next toolbar items get their handlers before
 * SharedToolbar.Show is called with the page.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
    public partial class AccessoryItemPage
    {
        public AccessoryItemPage(AccessoryListViewModel.AccessoryItem accessoryItem)
        {
            InitializeComponent();
            BindingContext = ViewModel = accessoryItem;
            ToolbarItemDelete = new ToolbarItem { Text = Translation.GetTranslation("toolbar.delete") };
            ToolbarItemDelete.Clicked += ButtonDelete_Clicked;
            ToolbarItemNext = new ToolbarItem { Text = Translation.GetTranslation("toolbar.next") };
            ToolbarItemNext.Clicked += ButtonNext_Clicked;
            SharedToolbar.Show(this);
        }
    }
}
