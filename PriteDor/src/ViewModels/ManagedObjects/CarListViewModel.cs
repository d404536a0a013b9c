/*
 * Lists the locomotives of the open IManagedCars as CarItem view models. Each CarItem wraps one
 * stored car and holds one CarItemFunction per function key. Edits to name, address and keys go
 * straight to the car and raise ShowSaveIcon, which reads the car's own flag, until StoreChanges
 * or DismissChanges ends them. A key edit goes through Set, which refreshes the key's title and
 * color and calls back into its CarItem. RefreshRailcom reads each key's icon from the decoder on
 * the main track, switching the station's power mode for the reads and back afterwards.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models;
using PriteDor.Views.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.ViewModels.ManagedObjects
{
    /// <summary>
    /// The locomotives stored in the station whose menu is open.
    /// </summary>
    public class CarListViewModel : BaseViewModel
    {
        public CarListViewModel()
        {
            Title = Translation.GetTranslation("menu.cars");
            Cars = MasterViewModel.OpenObject as IManagedCars;
            LoadItemsCommand = new Command(() =>
            {
                // Clearing before refilling keeps one item per stored car.
                Items.Clear();
                foreach (IManagedCar car in Cars.GetManagedCars())
                {
                    Items.Add(new CarItem(car));
                }
            });
            AddLocomotiveCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new AddCarPage()));
            ClearLocomotivesCommand = new Command(() =>
            {
                // A copy is enumerated because items are removed inside the loop.
                foreach (CarItem item in Items.ToArray())
                {
                    item.Car.Delete();
                    Items.Remove(item);
                }
            });
        }

        public IManagedCars Cars { get; }

        public ObservableCollection<CarItem> Items { get; } = new ObservableCollection<CarItem>();

        public ICommand LoadItemsCommand { get; }

        public ICommand AddLocomotiveCommand { get; }

        public ICommand ClearLocomotivesCommand { get; }

        /// <summary>
        /// One stored locomotive with its function keys; its changes are held until stored or
        /// dismissed, and leaving its page asks which (ShowSaveDialog), except for its own
        /// function pages.
        /// </summary>
        public class CarItem : BaseViewModel
        {
            private bool showSaveDialog = true;

            public CarItem(IManagedCar car)
            {
                Car = car;
                Title = car.Name + " (" + car.Address + ")";
                // Each function gets this item so its edits can raise the car's ShowSaveIcon.
                Functions = car.Functions.Select(key => new CarItemFunction(this, key)).ToArray();
                DeleteCommand = new Command(async () =>
                {
                    // Turned off before popping, so leaving after a delete does not ask to store
                    // or dismiss a car that is gone.
                    ShowSaveDialog = false;
                    Car.Delete();
                    await Application.Current.MainPage.Navigation.PopAsync();
                });
                // Runs on a worker thread; icon updates are posted back to the main thread inside.
                RefreshRailcomCommand = new Command(async () => await Task.Run(RefreshRailcom));
            }

            public IManagedCar Car { get; }

            public CarItemFunction[] Functions { get; }

            public string Name
            {
                get => Car.Name;
                set
                {
                    // The change goes to the car at once; ShowSaveIcon is raised because the car's
                    // flag may now differ.
                    Car.Name = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            public ushort Address
            {
                get => Car.Address;
                set
                {
                    Car.Address = value;
                    OnPropertyChanged();
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            public bool ShowSaveDialog
            {
                get => showSaveDialog;
                set => SetProperty(ref showSaveDialog, value);
            }

            public bool ShowSaveIcon => Car.ShowSaveIcon;

            /// <summary>
            /// Back on its page, leaving it asks again.
            /// </summary>
            public override bool IsLoaded
            {
                get => base.IsLoaded;
                set
                {
                    // OR-assignment: becoming loaded turns the dialog back on, while unloading
                    // leaves whatever was set, e.g. false after a delete.
                    ShowSaveDialog |= value;
                    base.IsLoaded = value;
                }
            }

            public ICommand DeleteCommand { get; }

            public ICommand RefreshRailcomCommand { get; }

            public void StoreChanges()
            {
                Car.StoreChanges();
                OnPropertyChanged(nameof(ShowSaveIcon));
            }

            public void DismissChanges()
            {
                Car.DismissChanges();
                OnPropertyChanged(nameof(ShowSaveIcon));
            }

            /// <summary>
            /// Called by CarItemFunction.Set after every key change.
            /// </summary>
            internal void OnChanged() => OnPropertyChanged(nameof(ShowSaveIcon));

            /// <summary>
            /// Each key takes the icon its decoder reports over RailCom on the main track, from
            /// the CV its icon is stored in; a key the decoder does not answer for stays.
            /// </summary>
            private async Task RefreshRailcom()
            {
                iCommandStation station = Car.Locomotive.CommandStation;
                // The current mode is kept so it can be set again once every key has been read.
                ushort powerMode = station.PowerMode;
                station.PowerMode = (ushort)PowerMode.ProgramMain;
                foreach (CarItemFunction function in Functions)
                {
                    // One CV per key, two apart from 258: index 0 reads CV 258, index 5 reads 258
                    // + 10 = 268.
                    byte? icon = await station.ReadConfigurationVariable(Car.Locomotive.Decoder, 1, 1, (ushort)(258 + function.Key.Index * 2));
                    // Enum.IsDefined rejects a byte that names no eFunctionIcon member, so only
                    // known icons reach IconIndex.
                    if (icon.HasValue && Enum.IsDefined(typeof(eFunctionIcon), icon.Value))
                    {
                        // The set raises bound property changes, so it is posted to the main
                        // thread.
                        Device.BeginInvokeOnMainThread(() => function.IconIndex = icon.Value);
                    }
                }

                // Restored only after every key has been read.
                station.PowerMode = powerMode;
            }
        }

        /// <summary>
        /// One function key of a stored locomotive; changes go to the key and count as the car's.
        /// </summary>
        public class CarItemFunction : BaseViewModel
        {
            public CarItemFunction(CarItem car, IManagedCarFunctionKey key)
            {
                Car = car;
                Key = key;
                // E.g. index 4 with name Horn gives "F4 Horn".
                Title = "F" + key.Index + " " + key.Name;
            }

            public CarItem Car { get; }

            public IManagedCarFunctionKey Key { get; }

            /// <summary>
            /// Inactive keys are shown in gray.
            /// </summary>
            public Color FontColor => Key.IsActive ? Color.Default : Color.Gray;

            /// <summary>
            /// Enum.GetNames orders names by value, so a picker position matches the value cast in
            /// IconIndex only while members run 0, 1, 2 and so on without gaps.
            /// </summary>
            public string[] Icons { get; } = Enum.GetNames(typeof(eFunctionIcon)).Select(name => Translation.GetTranslation("eFunctionIconRailCom." + name)).ToArray();

            public int IconIndex
            {
                get => (int)Key.Icon;
                set
                {
                    // Negative positions, which a picker reports when nothing is chosen, are
                    // ignored.
                    if (value >= 0)
                    {
                        Set(() => Key.Icon = (eFunctionIcon)value);
                    }
                }
            }

            public bool IsActive
            {
                get => Key.IsActive;
                set => Set(() => Key.IsActive = value);
            }

            public bool IsMoment
            {
                get => Key.IsMoment;
                set => Set(() => Key.IsMoment = value);
            }

            public bool IsInverted
            {
                get => Key.IsInverted;
                set => Set(() => Key.IsInverted = value);
            }

            /// <summary>
            /// CallerMemberName fills in the calling property, so IsActive raises IsActive.
            /// FontColor is raised every time because IsActive drives it, and the car hears of
            /// every key change.
            /// </summary>
            private void Set(Action change, [CallerMemberName] string propertyName = "")
            {
                change();
                // Rebuilt in the same form as in the constructor, from the key's current index and
                // name.
                Title = "F" + Key.Index + " " + Key.Name;
                OnPropertyChanged(propertyName);
                OnPropertyChanged(nameof(FontColor));
                Car.OnChanged();
            }
        }
    }
}
