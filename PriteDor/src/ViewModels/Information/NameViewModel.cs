using BrilaTor.Translation;
using PriteDor.Interfaces.Project.Protocol;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The name of a project or decoder: the locomotive name it reports over RailCom.
    /// </summary>
    public class NameViewModel : BaseViewModel
    {
        private readonly IRailcom railcom;

        public NameViewModel(object currentObject)
        {
            railcom = currentObject as IRailcom;
            Title = Translation.GetTranslation("menu.name");
        }

        public string Name
        {
            get => railcom.RailComLocomotiveName;
            set
            {
                if (value == railcom.RailComLocomotiveName)
                    return;
                railcom.RailComLocomotiveName = value;
                OnPropertyChanged();
            }
        }
    }
}
