/*
 * Shows the station's track voltage and current. They are read once when the page becomes loaded
 * and then every second on a Device timer. The timer callback refreshes and keeps the timer alive
 * only while IsLoaded is true, so unloading ends polling at the next tick.
 */
using System;
using System.Threading.Tasks;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The station's track voltage and current, asked anew each second while the page is shown.
    /// </summary>
    public class CommandStationCurrentStateViewModel : BaseViewModel
    {
        private readonly ICurrentStateInformation currentStateInformation;
        private double trackVoltage;
        private double trackCurrent;

        public CommandStationCurrentStateViewModel(ICurrentStateInformation currentStateInformation)
        {
            this.currentStateInformation = currentStateInformation;
            Title = Translation.GetTranslation("menu.currentState");
        }

        public double TrackVoltage
        {
            get => trackVoltage;
            private set => SetProperty(ref trackVoltage, value);
        }

        public double TrackCurrent
        {
            get => trackCurrent;
            private set => SetProperty(ref trackCurrent, value);
        }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Only a change from false to true starts polling; without this, setting true
                // while already loaded would start another timer.
                bool starting = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (starting)
                {
                    // Not awaited, so the first reading starts at once instead of one second
                    // later.
                    _ = Refresh();
                    Device.StartTimer(TimeSpan.FromSeconds(1), () =>
                    {
                        if (IsLoaded)
                        {
                            _ = Refresh();
                        }
                        // Returning false stops Device.StartTimer for good; the next appearance
                        // starts a new timer.
                        return IsLoaded;
                    });
                }
            }
        }

        private async Task Refresh()
        {
            // Both values are read one after the other on worker threads and set only once both
            // are in, so the two shown numbers change together.
            double voltage = await Task.Run(() => currentStateInformation.TrackVoltage);
            double current = await Task.Run(() => currentStateInformation.TrackCurrent);
            TrackVoltage = voltage;
            TrackCurrent = current;
        }
    }
}
