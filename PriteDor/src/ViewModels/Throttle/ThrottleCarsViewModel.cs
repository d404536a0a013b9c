/*
 * Drives the cars kept by the open object. Each time the page loads, IsLoaded brings Cars in line
 * with GetManagedCars. Every CarButtonViewModel builds its function buttons from the car's active
 * keys, and its SelectCommand makes it CurrentCar, which HasCurrentCar and the decoder command
 * follow. Speed writes go straight to the car's Locomotive. CarConnectorViewModel is a separate
 * tile that mirrors a tester's PWM reading for one output.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using BrilaTor.Models.Decoders;
using PriteDor.Controls;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The cars stored in the station: one is chosen and driven, with its speed and the functions
    /// set up for it.
    /// </summary>
    public class ThrottleCarsViewModel : ThrottleBaseViewModel
    {
        private CarButtonViewModel currentCar;

        public ThrottleCarsViewModel() : base(MasterViewModel.OpenObject)
        {
            // With no car chosen, EditDecoder is called with null.
            EditCurrentCarDecoderCommand = new Command(async () => await EditDecoder(CurrentCar?.Car.Locomotive));
            AddLocomotiveCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new AddCarPage()));
        }

        public ObservableCollection<CarButtonViewModel> Cars { get; } = new ObservableCollection<CarButtonViewModel>();

        public CarButtonViewModel CurrentCar
        {
            get => currentCar;
            set
            {
                // HasCurrentCar is computed from CurrentCar, so it has to be announced by hand
                // after each set.
                SetProperty(ref currentCar, value);
                OnPropertyChanged(nameof(HasCurrentCar));
            }
        }

        public bool HasCurrentCar => CurrentCar != null;

        public ICommand EditCurrentCarDecoderCommand { get; }

        public ICommand AddLocomotiveCommand { get; }

        /// <summary>
        /// Each time the page shows, cars stored meanwhile join the list and deleted ones leave it.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                if (value)
                {
                    // Removals come first and run over a copy, because changing Cars while
                    // enumerating it would throw. After that, only stored cars that have no tile
                    // yet get one, so existing tiles and their state survive a reload.
                    IManagedCar[] stored = ((IManagedCars)CurrentObject).GetManagedCars();
                    foreach (CarButtonViewModel car in Cars.Where(car => !stored.Contains(car.Car)).ToArray())
                        Cars.Remove(car);
                    foreach (IManagedCar car in stored.Where(car => Cars.All(shown => shown.Car != car)))
                        Cars.Add(new CarButtonViewModel(this, car));
                }
                base.IsLoaded = value;
            }
        }

        public class CarButtonViewModel : BaseViewModel
        {
            public CarButtonViewModel(ThrottleCarsViewModel throttle, IManagedCar car)
            {
                Car = car;
                // Only keys marked active become function buttons, and they are passed to
                // CreateFunctions by index.
                Functions = CreateFunctions(car.Locomotive, car.Functions.Where(key => key.IsActive).Select(key => key.Index));
                SelectCommand = new Command(() => throttle.CurrentCar = this);
            }

            public IManagedCar Car { get; }

            public string Name => Car.Name;

            public List<FunctionButtonControl> Functions { get; }

            /// <summary>
            /// Upper bound for the speed; it keeps values within the byte cast in Speed.
            /// </summary>
            public double SpeedMaximum => 126;

            public double Speed
            {
                get => ((Locomotive)Car.Locomotive).Speed.Step;
                set
                {
                    var locomotive = (Locomotive)Car.Locomotive;
                    // The double is truncated to a byte step, so 63.8 becomes 63. The current
                    // direction is kept.
                    locomotive.Speed = new Speed((byte)value, locomotive.Speed.Direction);
                    OnPropertyChanged();
                }
            }

            public ICommand SelectCommand { get; }
        }

        /// <summary>
        /// A tile of one output: its name and the PWM measured on it by the tester, or simulated.
        /// </summary>
        public class CarConnectorViewModel : BaseViewModel
        {
            /// <summary>
            /// The order matters: a connector's position in this array chooses which TesterOutputs
            /// slot it reads.
            /// </summary>
            private static readonly eConnectorPhysical[] testerOutputs =
            {
                eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX0_REAR, eConnectorPhysical.AUX1, eConnectorPhysical.AUX2, eConnectorPhysical.AUX3,
                eConnectorPhysical.AUX4, eConnectorPhysical.AUX5, eConnectorPhysical.AUX6, eConnectorPhysical.AUX7, eConnectorPhysical.AUX8,
            };

            private byte pwm;

            public CarConnectorViewModel(eConnectorName name)
            {
                Name = name;
            }

            /// <summary>
            /// Follows what the tester measures on this output.
            /// </summary>
            public CarConnectorViewModel(Connector connector, ITester tester) : this(connector.Name)
            {
                // A connector at position i reads TesterOutputs[i + 1], so AUX1 at position 2
                // reads slot 3. A connector that is not listed, or a tester without change
                // notification, gets no handler and keeps Pwm at 0.
                int output = Array.IndexOf(testerOutputs, connector.Name);
                if (tester is INotifyPropertyChanged station && output >= 0)
                {
                    station.PropertyChanged += (sender, e) =>
                    {
                        // A null TesterOutputs leaves the last value shown.
                        if (e.PropertyName == nameof(ITester.TesterOutputs) && tester.TesterOutputs != null)
                            Pwm = tester.TesterOutputs[output + 1];
                    };
                }
            }

            public eConnectorName Name { get; }

            public string Title => Name.ToString();

            public byte Pwm
            {
                get => pwm;
                set
                {
                    // SetProperty returns false for an unchanged value, so the derived text and
                    // colours are announced only when the value really changes.
                    if (!SetProperty(ref pwm, value))
                        return;
                    OnPropertyChanged(nameof(PwmText));
                    OnPropertyChanged(nameof(TextColor));
                    OnPropertyChanged(nameof(BackgroundColor));
                }
            }

            public string PwmText => Pwm + " %";

            /// <summary>
            /// A Pwm of 0 shows gray text on WhiteSmoke; a Pwm of 40 shows "40 %" in black on
            /// yellow.
            /// </summary>
            public Color TextColor => Pwm > 0 ? Color.Black : Color.Gray;

            public Color BackgroundColor => Pwm > 0 ? Color.Yellow : Color.WhiteSmoke;

            public string Image => MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "lightbulb_outline");
        }
    }
}
