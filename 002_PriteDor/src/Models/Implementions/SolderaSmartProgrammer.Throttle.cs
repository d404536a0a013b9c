using System.Collections.Generic;
using System.Threading.Tasks;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// What the throttle pages drive besides the track: the tester, the analog output and the SUSI
    /// power device.
    /// </summary>
    public partial class SolderaSmartProgrammer
    {
        public bool IsTesterNem651Enabled { get => GetFlag(); set => SetConfiguration(nameof(IsTesterNem651Enabled), value); }

        public bool IsAnalogTrackEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsAnalogTrackEnabled), value); }

        /// <summary>
        /// The device that powers the SUSI module (an eSolderaSmartProgrammerSusiPowerDevice) and
        /// its name; null until one is chosen.
        /// </summary>
        public KeyValuePair<object, string>? SusiSelectedDevice { get; set; }

        public byte[] TesterOutputs { get; private set; }

        public async Task ReadTesterOutputs()
        {
            TesterOutputs = await CommandStation.GetTesterState();
            OnPropertyChanged(nameof(TesterOutputs));
        }
    }
}
