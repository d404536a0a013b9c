/*
 * Builds the page for making a sound slot from a template. Translated play and import items run
 * the view model's SoundPlayCommand and SoundImportCommand, so whether each is enabled follows its
 * command's CanExecute.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
    public partial class CreateSoundslotFromTemplatePage
    {
        public CreateSoundslotFromTemplatePage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new CreateSoundslotFromTemplateViewModel();
            ToolbarItemPlay = new ToolbarItem { Text = Translation.GetTranslation("toolbar.play"), Command = ViewModel.SoundPlayCommand };
            ToolbarItemImport = new ToolbarItem { Text = Translation.GetTranslation("toolbar.import"), Command = ViewModel.SoundImportCommand };
        }
    }
}
