/*
 * Builds the sound slot page: a new SoundslotViewModel becomes the binding context, with
 * translated items for playing on the locomotive and for replacing the slot, each wired to its
 * click handler.
 */
using BrilaTor.Translation;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
    public partial class SoudslotPage
    {
        public SoudslotPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new SoundslotViewModel();
            ToolbarItemTriggerFunctionKey = new ToolbarItem { Text = Translation.GetTranslation("toolbar.playOnLocomotive") };
            ToolbarItemTriggerFunctionKey.Clicked += ToolbarItemTriggerFunctionKey_Clicked;
            ToolbarItemReplaceSoundslot = new ToolbarItem { Text = Translation.GetTranslation("toolbar.replace") };
            ToolbarItemReplaceSoundslot.Clicked += ToolbarItemReplaceSoundslot_Clicked;
        }
    }
}
