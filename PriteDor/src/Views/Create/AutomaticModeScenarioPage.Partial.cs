/*
 * Binds a new scenario view model and builds the refresh and next toolbar items with their click
 * handlers. Only after all of that does it pass the page to SharedToolbar.Show.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Create;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.Create
{
    public partial class AutomaticModeScenarioPage
    {
        public AutomaticModeScenarioPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new AutomaticModeScenarioViewModel();
            ToolbarItemRefresh = new ToolbarItem { Text = Translation.GetTranslation("toolbar.refresh") };
            ToolbarItemRefresh.Clicked += ToolbarItemRefresh_Clicked;
            ToolbarItemNext = new ToolbarItem { Text = Translation.GetTranslation("toolbar.next") };
            ToolbarItemNext.Clicked += ToolbarItemNext_Clicked;
            SharedToolbar.Show(this);
        }
    }
}
