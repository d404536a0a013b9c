/*
 * Builds one row per sensor slot of a scenario, each offering the programmer's sensors, and lets a
 * tap on a slot pick its sensor from an action sheet. The picked index goes to the row, whose
 * callback writes that sensor into the scenario's mapping.
 */
using System.Linq;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// The sensor slots of a scenario; choosing a slot asks which of the programmer's sensors it
    /// is.
    /// </summary>
    public class ScenarioSensorsViewModel : BaseViewModel
    {
        public ScenarioSensorsViewModel(object currentObject, IAutomaticModeScenario scenario)
        {
            Title = scenario.Name;
            IEquipmentSensor[] sensors = ((IEquipmentSensors)currentObject).GetEquipmentSensors();
            // Each choice is the sensor label numbered from 1 plus the name; Trim drops the
            // trailing space when a sensor has no name, and the numbers keep choices distinct.
            string[] choices = sensors.Select((sensor, index) => (string.Format(Translation.GetTranslation("label.sensor"), index + 1) + " " + sensor.Name).Trim()).ToArray();
            Sensors = scenario.GetAutomaticModeMappingSensors().Select(slot => new ScenarioSlotViewModel(
                slot.Key.Value.Translation,
                choices,
                System.Array.IndexOf(sensors, slot.Value),
                false,
                (index, isInverted) => scenario.SetAutomaticModeMappingSensors((byte)slot.Key.Key, sensors[index]))).ToArray();
        }

        public ScenarioSlotViewModel[] Sensors { get; }

        /// <summary>
        /// Choosing a slot asks for its sensor.
        /// </summary>
        public ScenarioSlotViewModel SelectedSensor
        {
            // Always null, so the list keeps no lasting selection and tapping the same slot again
            // still reaches the setter.
            get => null;
            set
            {
                if (value != null)
                {
                    Device.BeginInvokeOnMainThread(async () =>
                    {
                        // The setter cannot await, so the sheet runs in a posted main-thread
                        // callback; Cancel gives a result not among the choices, which the check
                        // below turns away.
                        string choice = await Application.Current.MainPage.DisplayActionSheet(value.Name, Translation.GetTranslation("dialog.cancel"), null, value.Choices);
                        if (System.Array.IndexOf(value.Choices, choice) >= 0)
                        {
                            value.SelectedIndex = System.Array.IndexOf(value.Choices, choice);
                        }
                    });
                }

                // Raised even for null, so the bound list reads the null getter and clears its
                // highlight.
                OnPropertyChanged();
            }
        }
    }
}
