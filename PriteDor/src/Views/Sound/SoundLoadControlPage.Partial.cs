/*
 * Builds the sound load control page: a new SoundLoadControlViewModel becomes the binding context,
 * with translated test-drive and reset items wired to their click handlers.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
    public partial class SoundLoadControlPage
    {
        public SoundLoadControlPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new SoundLoadControlViewModel();
            ToolbarItemTestDrive = new ToolbarItem { Text = Translation.GetTranslation("toolbar.testDrive") };
            ToolbarItemTestDrive.Clicked += ToolbarItemTestDrive_Clicked;
            ToolbarItemReset = new ToolbarItem { Text = Translation.GetTranslation("toolbar.reset") };
            ToolbarItemReset.Clicked += ToolbarItemReset_Clicked;
        }
    }
}
