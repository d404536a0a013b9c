/*
 * Binds a firmware view model for the given programmer and builds the check and install toolbar
 * items. Their clicks, the view model's changes and changes to the shared toolbar list go to the
 * page's handlers.
 */
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Debugger;
using Xamarin.Forms;

namespace PriteDor.Views.Debugger
{
    public partial class FirmwarePage
    {
        public FirmwarePage(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            InitializeComponent();
            BindingContext = ViewModel = new FirmwareViewModel(solderaSmartProgrammer);
            ToolbarCheckForUpdate = new ToolbarItem { Text = Translation.GetTranslation("toolbar.checkForUpdate") };
            ToolbarInstallUpdate = new ToolbarItem { Text = Translation.GetTranslation("toolbar.install") };
            // The check-for-update item is wired to ToolbarItemStart_Clicked.
            ToolbarCheckForUpdate.Clicked += ToolbarItemStart_Clicked;
            ToolbarInstallUpdate.Clicked += ToolbarItemInstall_Clicked;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += Toolbar_CollectionChanged;
        }
    }
}
