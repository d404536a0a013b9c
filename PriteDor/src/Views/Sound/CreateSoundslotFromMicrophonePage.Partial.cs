/*
 * Builds the page for making a sound slot from a microphone recording: translated play and import
 * items run the view model's commands and join the shared toolbar once a recording exists.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
    public partial class CreateSoundslotFromMicrophonePage
    {
        public CreateSoundslotFromMicrophonePage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new CreateSoundslotFromMicrophoneViewModel();
            ToolbarItemPlay = new ToolbarItem { Text = Translation.GetTranslation("toolbar.play"), Command = ViewModel.SoundPlayCommand };
            ToolbarItemImport = new ToolbarItem { Text = Translation.GetTranslation("toolbar.import"), Command = ViewModel.SoundImportCommand };

            // A recording brings its play and import items, as a chosen template does.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                // Reacts only when HasRecording becomes true; other properties, and a change back
                // to false, leave the toolbar alone.
                if (e.PropertyName != nameof(ViewModel.HasRecording) || !ViewModel.HasRecording)
                    return;
                var toolbarItems = ToolbarItemsViewModel.GetInstance().ToolbarItems;
                // Removing before adding keeps each item in the list once, even if HasRecording is
                // raised true again, and leaves play then import at the end.
                toolbarItems.Remove(ToolbarItemPlay);
                toolbarItems.Remove(ToolbarItemImport);
                toolbarItems.Add(ToolbarItemPlay);
                toolbarItems.Add(ToolbarItemImport);
            };
        }
    }
}
