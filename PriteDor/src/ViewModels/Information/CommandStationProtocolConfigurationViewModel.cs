using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The station's protocols, its track voltages and current, and the RailCom calibration, bound
    /// straight to the station; the view picks the protocols, the power values, or all.
    /// </summary>
    public class CommandStationProtocolConfigurationViewModel : BaseViewModel
    {
        public enum eConfigurationView
        {
            All,
            Protocols,
            Power,
        }

        public CommandStationProtocolConfigurationViewModel(IProtocolConfiguration protocolConfiguration, eConfigurationView configurationView)
        {
            ProtocolConfiguration = protocolConfiguration;
            Title = Translation.GetTranslation("menu.protocolConfiguration");
            IsProtocolsVisible = configurationView != eConfigurationView.Power;
            IsPowerVisible = configurationView != eConfigurationView.Protocols;
            StartRailComCalibrationCommand = new Command(() => ProtocolConfiguration.StartRailComCalibration());
            StopRailComCalibrationCommand = new Command(() => ProtocolConfiguration.StopRailComCalibration());
        }

        public IProtocolConfiguration ProtocolConfiguration { get; }

        public bool IsProtocolsVisible { get; }

        public bool IsPowerVisible { get; }

        public ICommand StartRailComCalibrationCommand { get; }

        public ICommand StopRailComCalibrationCommand { get; }
    }
}
