using System.Windows.Input;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The station's analog track output and the tester's NEM651 power, switched on and off.
    /// </summary>
    public class ThrottleAnalogViewModel : ThrottleBaseViewModel
    {
        public ThrottleAnalogViewModel() : base(MasterViewModel.OpenObject)
        {
            ToggleAnalogTrackStateCommand = new Command(() => IsAnalogTrackEnabled = !IsAnalogTrackEnabled);
        }

        public IAnalogTrack AnalogTrack => (IAnalogTrack)CurrentObject;

        public ICommand ToggleAnalogTrackStateCommand { get; }

        public bool IsAnalogTrackEnabled
        {
            get => AnalogTrack.IsAnalogTrackEnabled;
            set => AnalogTrack.IsAnalogTrackEnabled = value;
        }
    }
}
