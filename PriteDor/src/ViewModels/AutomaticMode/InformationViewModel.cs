using BrilaTor.Translation;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// What the automatic mode of the station does.
    /// </summary>
    public class InformationViewModel : BaseViewModel
    {
        public InformationViewModel(object currentObject)
        {
            Title = Translation.GetTranslation("menu.automaticModeInformation");
            Text = Translation.GetTranslation("text.automaticMode");
        }

        public string Text { get; }
    }
}
