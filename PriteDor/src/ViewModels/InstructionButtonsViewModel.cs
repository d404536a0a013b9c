/*
 * Gives the instruction buttons page its translated title and the translated text it shows.
 */
using BrilaTor.Translation;

namespace PriteDor.ViewModels
{
    public class InstructionButtonsViewModel : BaseViewModel
    {
        public InstructionButtonsViewModel()
        {
            Title = Translation.GetTranslation("menu.instructionButtons");
        }

        public string Text => Translation.GetTranslation("text.instructionButtons");
    }
}
