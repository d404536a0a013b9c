/*
 * Builds the decoder reset page around a new DecoderResetViewModel: a reset toolbar item with a
 * grey replay icon always exists, an item for overwriting factory settings exists only when the
 * view model offers it, and property changes go to This_PropertyChanged.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Translation;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;

namespace PriteDor.Views.Information
{
    public partial class DecoderResetPage
    {
        public DecoderResetPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new DecoderResetViewModel();
            ToolbarItemExecuteReset = new ToolbarItem { Text = Translation.GetTranslation("toolbar.reset"), IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "replay", eIconColor.Grey) };
            ToolbarItemExecuteReset.Clicked += ToolbarItemExecuteReset_Clicked;
            // Checked once, at construction; when it is false, the overwrite item is not created
            // here.
            if (ViewModel.HasOverwriteFactorySettings)
            {
                ToolbarItemOverwriteFactorySettings = new ToolbarItem { Text = Translation.GetTranslation("toolbar.overwriteFactorySettings") };
                ToolbarItemOverwriteFactorySettings.Clicked += ToolbarItemOverwriteFactorySettings_Clicked;
            }
            ViewModel.PropertyChanged += This_PropertyChanged;
        }
    }
}
