using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.FunctionKeys
{
    /// <summary>
    /// FunctionKeysGeneralPage: the function keys of the decoder or project.
    /// </summary>
    public class GeneralViewModel : BaseViewModel
    {
        public GeneralViewModel(IFunctionKeys functionKeys)
        {
            Title = Translation.GetTranslation("menu.functionKeys");
            FunctionKeys = functionKeys.GetFunctionKeys();
        }

        public IFunctionKey[] FunctionKeys { get; }
    }
}
