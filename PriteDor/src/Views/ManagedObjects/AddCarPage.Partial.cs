/*
 * Builds the add-car page. Its XAML, tied to the page type, is loaded at run time by calling
 * __InitComponentRuntime directly, and a new AddCarViewModel becomes the binding context.
 * Translated detect and next toolbar items get their handlers before SharedToolbar.Show is called
 * with the page.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.ManagedObjects.AddCarPage.xaml", "src/Views/ManagedObjects/AddCarPage.xaml", typeof(PriteDor.Views.ManagedObjects.AddCarPage))]

namespace PriteDor.Views.ManagedObjects
{
    public partial class AddCarPage
    {
        public AddCarPage()
        {
            __InitComponentRuntime();
            BindingContext = ViewModel = new AddCarViewModel();
            ToolbarItemDetectLocomotive = new ToolbarItem { Text = Translation.GetTranslation("toolbar.detect") };
            ToolbarItemDetectLocomotive.Clicked += ToolbarItemDetectLocomotive_Clicked;
            ToolbarItemNext = new ToolbarItem { Text = Translation.GetTranslation("toolbar.next") };
            ToolbarItemNext.Clicked += ToolbarItemNext_Clicked;
            SharedToolbar.Show(this);
        }
    }
}
