using System.Linq;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// The feedback sensors of the station whose menu is open, as it reports them, and its track
    /// power.
    /// </summary>
    public class SensorsViewModel : BaseViewModel
    {
        public SensorsViewModel()
        {
            Title = Translation.GetTranslation("menu.sensors");
            CommandStation = (ICommandStation)MasterViewModel.OpenObject;
            Sensors = ((IEquipmentSensors)CommandStation).GetEquipmentSensors().Select((sensor, index) => new SensorItem(sensor, index + 1)).ToArray();
            ToggleTrackPowerState = new Command(() =>
            {
                CommandStation.TrackPowerState = !CommandStation.TrackPowerState;
                OnPropertyChanged(nameof(TrackPowerState));
            });
        }

        public ICommandStation CommandStation { get; }

        public SensorItem[] Sensors { get; }

        public bool TrackPowerState => CommandStation.TrackPowerState;

        public ICommand ToggleTrackPowerState { get; }

        /// <summary>
        /// One sensor, numbered as the station counts them, with the state it reports.
        /// </summary>
        public class SensorItem : BaseViewModel
        {
            public SensorItem(IEquipmentSensor sensor, int number)
            {
                Sensor = sensor;
                Title = (string.Format(Translation.GetTranslation("label.sensor"), number) + " " + sensor.Name).Trim();
                // The station reports a change on its own thread.
                sensor.PropertyChanged += (sender, e) => Device.BeginInvokeOnMainThread(() => OnPropertyChanged(nameof(State)));
            }

            public IEquipmentSensor Sensor { get; }

            public string State => Translation.GetTranslation(Sensor.LiveState ? "label.on" : "label.off");
        }
    }
}
