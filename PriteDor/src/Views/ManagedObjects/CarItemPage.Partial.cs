/*
 * Builds the page for one car. Its XAML is loaded at run time through __InitComponentRuntime, and
 * the passed CarItem itself becomes the binding context. Translated refresh and delete items get
 * their handlers before SharedToolbar.Show is called with the page.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.ManagedObjects.CarItemPage.xaml", "src/Views/ManagedObjects/CarItemPage.xaml", typeof(PriteDor.Views.ManagedObjects.CarItemPage))]

namespace PriteDor.Views.ManagedObjects
{
    public partial class CarItemPage
    {
        public CarItemPage(CarListViewModel.CarItem carItem)
        {
            __InitComponentRuntime();
            BindingContext = ViewModel = carItem;
            ToolbarItemRefresh = new ToolbarItem { Text = Translation.GetTranslation("toolbar.refresh") };
            ToolbarItemRefresh.Clicked += ToolbarItemRefresh_Clicked;
            ToolbarItemDelete = new ToolbarItem { Text = Translation.GetTranslation("toolbar.delete") };
            ToolbarItemDelete.Clicked += ToolbarItemDelete_Clicked;
            // Called last, once both toolbar items exist.
            SharedToolbar.Show(this);
        }
    }
}
