/*
 * Builds the car list page: a new CarListViewModel becomes the binding context, with translated
 * add and clear items wired to ToolbarItemAddLocomotive_Clicked and
 * ToolbarItemClearLocomotives_Clicked.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
    public partial class CarListPage
    {
        public CarListPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new CarListViewModel();
            ToolbarItemAddLocomotive = new ToolbarItem { Text = Translation.GetTranslation("toolbar.add") };
            ToolbarItemAddLocomotive.Clicked += ToolbarItemAddLocomotive_Clicked;
            ToolbarItemClearLocomotives = new ToolbarItem { Text = Translation.GetTranslation("toolbar.clear") };
            ToolbarItemClearLocomotives.Clicked += ToolbarItemClearLocomotives_Clicked;
        }
    }
}
