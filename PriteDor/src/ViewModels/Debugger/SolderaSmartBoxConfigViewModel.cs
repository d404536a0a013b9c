using PriteDor.Models.Implementions;

namespace PriteDor.ViewModels.Debugger
{
    /// <summary>
    /// The configuration of the SmartBox or ECoS 2 whose menu is open: its name and whether it
    /// drives the track.
    /// </summary>
    public class SolderaSmartBoxConfigViewModel : BaseViewModel
    {
        private readonly EsuPlatform2Base station = MasterViewModel.OpenObject as EsuPlatform2Base;

        public SolderaSmartBoxConfigViewModel()
        {
            Title = BrilaTor.Translation.Translation.GetTranslation("menu.solderaSmartBoxConfig");
        }

        public string Information => station?.CommandStation.Name;

        public bool TrackPowerState
        {
            get => station?.TrackPowerState ?? false;
            set
            {
                station.TrackPowerState = value;
                OnPropertyChanged();
            }
        }
    }
}
