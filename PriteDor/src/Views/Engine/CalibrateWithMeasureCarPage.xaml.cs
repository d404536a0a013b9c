/*
 * Calibrates a decoder's motor voltage values by driving the loco and reading a measuring car's
 * distance and speed. Toolbar items go through the shared ToolbarItemsViewModel collection: a
 * search item while no measuring car is known, Start once one is chosen, and Stop during a run.
 * StartMeasurement runs three stages on a background thread: raise the start voltage until the car
 * moves, bisect the maximum voltage until the measured speed matches the target, then search the
 * medium voltage against 60 percent of that target. A CancellationTokenSource shared with Stop and
 * OnDisappearing ends a run between measurements.
 */
using BrilaTor.Models.Cars;
using BrilaTor.Translation;
using SolderaMeasureCar = BrilaTor.Models.Cars.SolderaMeasureCar;

using PriteDor.ViewModels;
using PriteDor.ViewModels.Engine;

using System;
using System.Collections.Generic;
using System.Threading;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Engine
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CalibrateWithMeasureCarPage : ContentPage
    {
        public CalibrateWithMeasureViewModel ViewModel { get; private set; }
        /// <summary>
        /// The run casts this one object to BaseDecoder, IDcc, IEngineBase and, when it implements
        /// it, IConstantBrakingDistance, so it is expected to be all of them at once.
        /// </summary>
        public object CurrentObject { get; private set; }
        /// <summary>
        /// Non-null exactly while a run is in flight: StartMeasurement creates it and the worker
        /// thread sets it back to null at the end.
        /// </summary>
        private CancellationTokenSource cancellationTokenSource = null;
        public ToolbarItem ToolbarItemStart;
        public ToolbarItem ToolbarItemStop;
        public ToolbarItem ToolbarItemMeasureCarSearch;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.IsLoaded = true;

            // The search item is removed again by ViewModel_PropertyChanged once
            // HasSmartMeasureCars turns true.
            if (!ViewModel.HasSmartMeasureCars)
            {
                // Toolbaritem anzeigen
                ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemMeasureCarSearch);
                // Nach Messfahrzeugen suchen
                SolderaMeasureCar.SmartMeasureCar.Discover();
            }
        }

        protected override void OnDisappearing()
        {
            // Toolbaritems entfernen
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemStart);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemStop);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemMeasureCarSearch);
            // Leaving the page ends a running calibration, so the loco is not driven on unseen.
            cancellationTokenSource?.Cancel();
            ViewModel.IsLoaded = false;

            base.OnDisappearing();
        }


        private void ButtonConnectToSmartMeasureCar_Clicked(Object sender, EventArgs e)
        {
            // The selected index is one-based over AvailableSmartMeasureCars: 0 or any value past
            // Count clears the car. For example, index 1 picks element 0.
            if (ViewModel.AvailableSmartMeasureCarsSelectedIndex > 0 && ViewModel.AvailableSmartMeasureCarsSelectedIndex <= ViewModel.AvailableSmartMeasureCars.Count)
            {
                ViewModel.SmartMeasureCar = ViewModel.AvailableSmartMeasureCars[ViewModel.AvailableSmartMeasureCarsSelectedIndex - 1];
                // Start is offered only after a car is chosen, because the run reads
                // ViewModel.SmartMeasureCar on every measurement.
                ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemStart);
            }
            else
            {
                ViewModel.SmartMeasureCar = null;
            }
        }

        /// <summary>
        /// Runs on the UI thread up to starting the worker, so the guard, the parse and the toolbar
        /// swap all happen before any loco command is sent.
        /// </summary>
        private void StartMeasurement()
        {
            // One run at a time: a second one would share the token and the loco.
            if (cancellationTokenSource != null)
            {
                return;
            }
            // The top speed is read here, so that a value that is no whole number is refused
            // before the run starts.
            if (!UInt32.TryParse(ViewModel.EntrySpeedMax, out UInt32 speedMax))
            {
                _ = DisplayAlert(Translation.GetTranslation("dialog.speedMaxInvalidTitle"), Translation.GetTranslation("dialog.speedMaxInvalidMessage"), Translation.GetTranslation("dialog.ok"));
                return;
            }

            // Toolbarbutton umstellen
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemStart);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemStop);

            cancellationTokenSource = new CancellationTokenSource();

            // Each value the search sets is measured at once, so it is written to the decoder as it
            // is set, whatever the setting; the decoder writes as before once the run ends.
            var decoder = (CurrentObject as Models.Implementions.BaseDecoder).Decoder;
            bool writesDirectly = decoder.AutomaticWriteConfigurationVariable;
            decoder.AutomaticWriteConfigurationVariable = true;

            // Each stage waits with Sleep between commands for many seconds, so the whole run is
            // kept off the UI thread.
            new Thread(() =>
            {
                // A background thread does not keep the process alive, so closing the app does not
                // wait for a run to finish.
                Thread.CurrentThread.IsBackground = true;

                // Zeit für Act1 und Act2
                uint sekunden = 60;                
                // 0-Punkt
                byte Vnull = 0;
                // Max
                byte VLimit = 63;                  // V1

                // Sollgeschwindigkeit mit 10% Sicherheit
                UInt32 Vsoll = (UInt32)Math.Ceiling((float)speedMax * 1.1);
                // Minimum und Maximum
                byte currentMin = 0;
                // Vsoll is the target top speed raised by 10 percent and rounded up. For example,
                // an entry of 45 gives 49.5, which becomes 50. The search window for the maximum
                // voltage starts as 0 to VLimit, 63.
                byte currentMax = VLimit;
                byte current = Vnull;

                // Lok Setup
                // Fahrt fordernd für 14 und 28/128 Speedsteps
                (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
                ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed(0);
                (CurrentObject as Interfaces.Project.Protocol.IDcc).IsSpeedSteps28Enabled = true;
                (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep1 = 0;
                (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep28 = 255;

                // 1. Anfahrtsgeschwindigkeit
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMinimum = current;
                (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep1 = current;
                // 2. Maximalgeschwindigkeit
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMedium = (byte)(VLimit - 1);
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMaximum = VLimit;
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += "Mindestgeschwindigkeit\n");

                // Anfahrtsgeschwindigkeit durch erreichen einer neuen Wegmarke
                // Anfahrtsgeschwindigkeit -> Einschätztung durch Messung
                // Es zählt die neue Wegmarke
                // Von 0 kleinste Geschwindigkeit prüfen
                var start = ViewModel.SmartMeasureCar.Distance.GetValueOrDefault();
                // Stage one: the start voltage goes up by 1 per try until the measuring car's
                // distance differs from the value read before the loop. Because start is not
                // re-read, any movement since the loop began ends it. If the car never moves, the
                // loop stops with current at 63.
                while (current < VLimit)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    // Lok reset
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                    // Each try first cuts power, waits, restores power and asks for speed step 1,
                    // so every try starts from a standstill.
                    Sleep(15000);
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
                    ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed(1);
                    Sleep(10000);

                    // Erhöhe die Anfahrtsgeschwindigkeit bei keiner Reaktion
                    if (start == ViewModel.SmartMeasureCar.Distance.GetValueOrDefault())
                    {
                        // Start voltage and speed step 1 are raised together, so step 1 always
                        // sits at the current start voltage. For example, five tries without
                        // movement leave both at 5.
                        current += 1;
                        (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMinimum = current;
                        (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep1 = current;
                        Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += "Keine Bewegung => Höhe Anfahrtsgeschwindigkeit\n");
                        Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("CV 2: {0}\n", current));
                    }
                    // Anfahrtsgeschwindigkeit ist gefunden, wenn die Distanz größer ist
                    else
                    {
                        // Movement means the current value is the lowest that moved the loco, and
                        // it becomes the lower bound for the next stage.
                        break;
                    }
                }
                currentMin = current;
                currentMax = VLimit;
                // Midpoint between the found start voltage and 63, with integer division. For
                // example, a start voltage of 5 gives 5 + 58 / 2 = 34. A start voltage of 63 gives
                // 63 here, and the next loop is skipped.
                current = (byte)(currentMin + (VLimit - currentMin) / 2);

                // Von der Mitte 5, solange die Geschwindigkeit geprüft wird
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nMaximalgeschwindigkeit: {0}\n", Vsoll));
                ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed(0);
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMedium = (byte)(current - 1);
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMaximum = current;
                // Starte mit der Distanz
                start = ViewModel.SmartMeasureCar.Distance.GetValueOrDefault();
                // Stage two: a bisection on the maximum voltage, which ends on a match, on
                // cancellation, or when current reaches either bound. With bounds 34 and 35,
                // floor(1 / 2) is 0, so current equals the minimum and the loop stops.
                while (current > currentMin && current < currentMax)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }


                    // Starte mit der Distanz
                    start = ViewModel.SmartMeasureCar.Distance.GetValueOrDefault();

                    // Setup
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += "Starte Messung:\n");

                    // Messungsablauf
                    UInt32 Vist = 0;
                    // Warte auf Zustand
                    Sleep(15000);

                    // Messungsvorbereitung
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
                    ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed((byte)(VLimit * 2));

                    // Counts how often each whole speed value is seen across sekunden * 10
                    // readings, with Sleep(100) between them. The counts give a rough histogram of
                    // the run rather than a single reading.
                    Dictionary<uint, uint> distinct = new Dictionary<uint, uint>(); 
                    for (int i = 0; i < sekunden * 10; i++)
                    {
                        uint entry = (uint)(ViewModel.SmartMeasureCar.Speed * 3132 / 10000);
                        if (distinct.ContainsKey(entry))
                        {
                            distinct[entry] += 1;
                        }
                        else
                        {
                            distinct.Add(entry, 1);
                        }
                        Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += ". " );
                        Sleep(100);
                    }

                    // Bereinigung
                    foreach (var item in distinct.Keys)
                    {
                        // Only values seen more often than 75 percent of the average count per
                        // distinct value are kept, and the highest kept value is taken as the
                        // measured speed. For example, 600 readings spread over 4 values need more
                        // than 112.5 hits each.
                        if (distinct[item] > sekunden * 10d / distinct.Count * 0.75)
                        {
                            if (item > Vist)
                            {
                                Vist = item;
                            }
                        }
                    }

                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nIst Geschwindigkeit: {0} \n", Vist));

                    // Match Variante A
                    if ((Vsoll / 1.01) < Vist && Vist < (Vsoll * 1.02))
                    {
                        (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMaximum = current;
                        // The match band is above Vsoll / 1.01 and below Vsoll * 1.02. Since Vist
                        // is whole, a target of 50 gives 49.50 to 51, and only 50 matches.
                        break;
                    }
                    // Setup der nächsten Werte
                    else if (Vsoll > Vist)
                    {
                        // Too slow: the lower bound moves up and current jumps halfway toward the
                        // maximum. For example, from 34 with a maximum of 63, current becomes 34 +
                        // floor(29 / 2) = 48.
                        currentMin = current; // Das aktuelle Minimum liegt unter der Geschwindigkeit
                                              // In der Mitte zwischen Minimum und Maximum
                        current = (byte)(currentMin + Math.Floor((double)(currentMax - currentMin) / 2));
                    }
                    else // Vist > Vsoll
                    {
                        // Too fast: the upper bound moves down to current, and the next try lies
                        // halfway between the unchanged minimum and it.
                        currentMax = current; // Das aktuelle Maximum liegt über der Geschwindigkeit
                                              // In der Mitte zwischen Minimum und Maximum
                        current = (byte)(currentMin + Math.Floor((double)(currentMax - currentMin) / 2));
                    }
                    // The new candidate is logged and written as the maximum voltage before the
                    // next measurement. On loop exit without a match, the last written value
                    // remains.
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("CV 5: {0}\n", current));
                    (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMaximum = current;
                }

                // Ende von CV 5

                if (CurrentObject is Interfaces.Project.BrakeControl.IConstantBrakingDistance)
                {
                    // Bremsen-Konstantfahren
                    // Wenn neue Wertmarke erreicht wurde
                    if (start != ViewModel.SmartMeasureCar.Distance.GetValueOrDefault())
                    {
                        // start was last read at the beginning of the final stage-two measurement,
                        // so this spreads the distance covered since then over sekunden seconds.
                        // When the distance did not change, the braking distance is left
                        // untouched.
                        var distanceIn1Second = (ViewModel.SmartMeasureCar.Distance.GetValueOrDefault() - start) / sekunden;
                        Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Distance in 1 Second: {0}\n", distanceIn1Second));
                        // Values of 511 and above are not written, so the 16-bit cast here never
                        // receives them.
                        if (distanceIn1Second < 511)
                        {
                            (CurrentObject as Interfaces.Project.BrakeControl.IConstantBrakingDistance).ConstantBrakingDistanceMaxSpeedDistance = (UInt16)distanceIn1Second;
                        }
                    }
                }
                // Ende von Brems-Konstantfahren


                // Lok reset
                ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed(0);

                // Setup für CV 6
                // Rücksetzung der Minimal und Maximalwerte
                currentMin = (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMinimum;
                // The bounds for stage three are read back from the decoder values written in the
                // earlier stages, not taken from the local variables.
                currentMax = (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMaximum;
                // 40% von FVmax != 40% von v0max
                // CV2 + (CV5-CV2)*0,4
                current = (byte)(currentMin + ((currentMax - currentMin) * 0.4));
                // Starting point at 40 percent between the start and maximum voltage, truncated by
                // the byte cast. For example, 5 and 48 give 5 + 17.2, which becomes 22. Speed step
                // 14 is set to four times that, 88.
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nEngineVoltageMedium: {0}\n", current));
                (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMedium = current;
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nSpeedStep14: {0}\n" , (byte)(current * 4)));
                (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep14 = (byte)(current * 4);

                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nMittelgeschwindigkeit: {0}\n", Math.Floor(Vsoll * 0.4)));
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Min: {0}\n",currentMin));
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Max: {0}\n", currentMax));
                Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Ist: {0}\n", current));
                // Stage three: searches the medium voltage until the measured speed at step 63
                // matches 60 percent of Vsoll, rounded down. It ends on a match, on cancellation,
                // or when current reaches a bound.
                while (currentMin < current && current < currentMax)
                {
                    if (cancellationTokenSource.IsCancellationRequested)
                    {
                        break;
                    }

                    // Setup
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

                    // Messungsablauf
                    UInt32 Vist = 0;
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += "Starte Messung:\n");
                    Sleep(15000);

                    // Messungsvorbereitung
                    (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
                    ((CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car as Locomotive).Speed = new Speed(63);
                    Dictionary<uint, uint> distinct = new Dictionary<uint, uint>();
                    // A fixed 600 readings, which equals sekunden * 10 for the 60 seconds set
                    // above.
                    for (int i = 0; i < 600; i++)
                    {
                        uint entry = (uint)(ViewModel.SmartMeasureCar.Speed * 3132 / 10000);
                        if (distinct.ContainsKey(entry))
                        {
                            distinct[entry] += 1;
                        }
                        else
                        {
                            distinct.Add(entry, 1);
                        }
                        Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += ". " );
                        Sleep(100);
                    }

                    // Bereinigung
                    foreach (var item in distinct.Keys)
                    {
                        // Unlike stage two, 600 / distinct.Count is integer division here. For
                        // example, 7 distinct values give a threshold of 85 * 0.75 = 63.75 rather
                        // than 64.29.
                        if (distinct[item] > (600 / distinct.Count) * 0.75)
                        {
                            if (item > Vist)
                            {
                                Vist = item;
                            }
                        }
                    }

                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("\nIst Geschwindigkeit: {0} \n", Vist));

                    // Match Variante A
                    if (Math.Floor(Vsoll * 0.6) / 1.01 < Vist && Vist < Math.Floor(Vsoll * 0.6) * 1.02)
                    {
                        (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMedium = current;
                        (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep14 = (byte)(current * 4);
                        // With a target of 50, the band is floor(30) / 1.01 = 29.70 to 30.6, so
                        // only a measured 30 matches.
                        break;
                    }
                    // Setup der nächsten Werte
                    else if (Math.Floor(Vsoll * 0.6) > Vist)
                    {
                        currentMin = current; // Das aktuelle Minimum liegt unter der Geschwindigkeit
                        // Too slow: the new candidate is 60 percent of the remaining span above
                        // the minimum, rounded up. For example, 22 and 48 give 22 + ceil(15.6) =
                        // 38. With a span of 1, ceil(0.6) is 1, so current reaches the maximum and
                        // the loop stops.
                        current = (byte)(currentMin + Math.Ceiling((double)(currentMax - currentMin) * 0.6));
                    }
                    else // Vist > Vsoll
                    {
                        currentMax = current; // Das aktuelle Maximum liegt über der Geschwindigkeit
                        // Too fast: the upper bound drops to current, and the same 60 percent step
                        // is taken from the unchanged minimum.
                        current = (byte)(currentMin + Math.Ceiling((double)(currentMax - currentMin) * 0.6));
                    }
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("CV 6: {0}\n", current));
                    (CurrentObject as Interfaces.Project.IEngineBase).EngineVoltageMedium = current;
                    (CurrentObject as Interfaces.Project.IEngineBase).SpeedStep14 = (byte)(current * 4);
                }

                // Reset Lok
                (CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;


                // Cancellation is only checked at the top of each loop, so a cancelled run still
                // finishes its current measurement before it stops here.
                if (cancellationTokenSource.IsCancellationRequested)
                {
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Abbruch\n"));
                }
                else
                {
                    Device.BeginInvokeOnMainThread(() => ViewModel.EditorLog += string.Format("Fertig\n"));
                }

                // Cleared on the worker thread, so Stop becomes a no-op once the run is over.
                // Start is shown again on the UI thread, while the page is shown.
                cancellationTokenSource = null;
                decoder.AutomaticWriteConfigurationVariable = writesDirectly;
                // Toolbarbutton umstellen
                Device.BeginInvokeOnMainThread(() => { if (ViewModel.IsLoaded) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemStart); });
            }).Start();
        }

        /// <summary>
        /// StartMeasurement returns at once when a run is already in flight, so repeated clicks
        /// start nothing new.
        /// </summary>
        private void ToolbarItemStart_Clicked(object sender, EventArgs e)
        {
            StartMeasurement();
        }

        private void ToolbarItemStop_Clicked(object sender, EventArgs e)
        {
            // Stop disappears at once, and Start comes back only when the worker ends and the page
            // is still loaded.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemStop);
            if (cancellationTokenSource != null)
            {
                cancellationTokenSource.Cancel();
            }
        }

        /// <summary>
        /// Only a change to true removes the search item. A change back to false leaves the toolbar
        /// as it is.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasSmartMeasureCars")
            {
                if (ViewModel.HasSmartMeasureCars)
                {
                    // Entferne Toolbaritem
                    ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemMeasureCarSearch);
                }
            }
        }
    }
}
