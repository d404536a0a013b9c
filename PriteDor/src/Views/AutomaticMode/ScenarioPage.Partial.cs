/*
 * Sets up the scenario page's view model and toolbar items. The load item exists from the start.
 * The start item is created and added to the shared toolbar list the first time the view model
 * reports a scenario.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.AutomaticMode;
using Xamarin.Forms;

namespace PriteDor.Views.AutomaticMode
{
    public partial class ScenarioPage
    {
        public ScenarioPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ScenarioPageViewModel();
            ToolbarItemLoadScenario = new ToolbarItem { Text = Translation.GetTranslation("toolbar.load") };
            ToolbarItemLoadScenario.Clicked += ToolbarItemLoadScenario_Clicked;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            // Start and stop come once a scenario is loaded.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                // The null check means later HasScenario changes reuse the one start item instead
                // of adding duplicates.
                if (e.PropertyName == nameof(ViewModel.HasScenario) && ViewModel.HasScenario && ToolbarItemStatus == null)
                {
                    ToolbarItemStatus = new ToolbarItem { Text = Translation.GetTranslation("toolbar.start") };
                    ToolbarItemStatus.Clicked += ToolbarItemStatus_Clicked;
                    ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemStatus);
                }
            };
        }
    }
}
