/*
 * Exposes a measure car's distance and speed, and raises change notifications for both every 200
 * ms while the view is loaded, so bindings re-read the car. If the object passed in is of another
 * type, MeasureCar is null, Distance is null and Speed is 0.
 */
using System;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using Xamarin.Forms;

namespace PriteDor.ViewModels.SolderaSmartMeasureCar
{
    /// <summary>
    /// The measure car's live readings: the way run (mm) and the speed (mm/s), read again every
    /// 200 ms while shown.
    /// </summary>
    public class CurrentDataViewModel : BaseViewModel
    {
        public CurrentDataViewModel(object currentObject)
        {
            MeasureCar = (currentObject as PriteDor.Models.Implementions.SolderaSmartMeasureCar)?.MeasureCar;
            Title = MeasureCar?.Connection.Name;
        }

        public SmartMeasureCar MeasureCar { get; }

        public uint? Distance => MeasureCar?.Distance;

        public uint Speed => MeasureCar?.Speed ?? 0;

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Only a change from unloaded to loaded starts a timer, so setting true again does
                // not add a second one.
                bool start = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (start)
                {
                    Device.StartTimer(TimeSpan.FromMilliseconds(200), () =>
                    {
                        OnPropertyChanged(nameof(Distance));
                        OnPropertyChanged(nameof(Speed));
                        // Returning false once IsLoaded has been cleared ends this timer.
                        return IsLoaded;
                    });
                }
            }
        }
    }
}
