/*
 * Opens the welcome page for a connected programmer. It binds a new view model around the
 * programmer, calls App.OnRemoveHud, builds the skip, refresh and connect toolbar items, and wires
 * their clicks and the view model's changes to the page's handlers. It then copies the shared
 * toolbar list into its own toolbar whenever that list changes while the page is visible.
 */
using BrilaTor.Files;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.CommandStation;
using Xamarin.Forms;

namespace PriteDor.Views.CommandStation
{
    public partial class SolderaSmartProgrammerWelcomePage
    {
        public SolderaSmartProgrammerWelcomePage(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            InitializeComponent();
            BindingContext = ViewModel = new SolderaSmartProgrammerWelcomeViewModel(solderaSmartProgrammer);
            // Shown once the programmer is connected: the connecting HUD of its tile ends.
            BrilaTor.Models.App.OnRemoveHud(this, System.EventArgs.Empty);
            ToolbarItemSkip = new ToolbarItem { Text = Translation.GetTranslation("toolbar.skip") };
            ToolbarItemRefresh = new ToolbarItem { Text = Translation.GetTranslation("toolbar.refresh") };
            ToolbarItemConnect = new ToolbarItem { Text = Translation.GetTranslation("toolbar.connect"), IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "navigate_next") };
            ToolbarItemSkip.Clicked += ToolbarItemSkip_Clicked;
            ToolbarItemRefresh.Clicked += ToolbarItemRefresh_Clicked;
            ToolbarItemConnect.Clicked += ToolbarItemConnect_Clicked;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            // The page shows the shared toolbar while it is visible.
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender, e) =>
            {
                if (IsVisible)
                {
                    // Clearing and then copying the whole list keeps its order and drops items
                    // removed from it. A page that is not visible leaves its toolbar unchanged.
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
