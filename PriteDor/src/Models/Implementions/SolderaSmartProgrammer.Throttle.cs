using System.Threading.Tasks;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// What the throttle pages drive besides the track: the tester and the analog output.
    /// </summary>
    public partial class SolderaSmartProgrammer
    {
        public bool IsTesterNem651Enabled { get => GetFlag(); set => SetConfiguration(nameof(IsTesterNem651Enabled), value); }

        public bool IsAnalogTrackEnabled { get => GetFlag(); set => SetConfiguration(nameof(IsAnalogTrackEnabled), value); }

        public byte[] TesterOutputs { get; private set; }

        public async Task ReadTesterOutputs()
        {
            TesterOutputs = await CommandStation.GetTesterState();
            OnPropertyChanged(nameof(TesterOutputs));
        }
    }
}
