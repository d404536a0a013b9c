using BrilaTor.Translation;
using PriteDor.Interfaces.Project.Protocol;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The symbol of a project or decoder: the locomotive icon number it reports over RailCom.
    /// </summary>
    public class SymbolViewModel : BaseViewModel
    {
        private readonly IRailcom railcom;

        public SymbolViewModel(object currentObject)
        {
            railcom = currentObject as IRailcom;
            Title = Translation.GetTranslation("menu.symbol");
        }

        public byte Symbol
        {
            get => railcom.RailComLocomotiveIcon;
            set
            {
                if (value == railcom.RailComLocomotiveIcon)
                    return;
                railcom.RailComLocomotiveIcon = value;
                OnPropertyChanged();
            }
        }
    }
}
