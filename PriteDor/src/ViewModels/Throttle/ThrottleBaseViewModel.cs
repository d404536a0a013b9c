using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.Controls;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;
using LibraryDecoders = BrilaTor.Models.Decoders.DecoderModels;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// Base of the throttle view models: the station whose menu is open, its track power and the
    /// tester's NEM651 power, followed while the page is shown.
    /// </summary>
    public class ThrottleBaseViewModel : BaseViewModel
    {
        public ThrottleBaseViewModel(object currentObject)
        {
            CurrentObject = currentObject;
            ToggleTrackPowerState = new Command(() => TrackPowerState = !TrackPowerState);
            ToggleTesterNem651StateCommand = new Command(() => IsTesterNem651Enabled = !IsTesterNem651Enabled);
        }

        public object CurrentObject { get; }

        /// <summary>
        /// True for a SmartProgrammer with a SmartTester attached.
        /// </summary>
        public bool HasTester => CurrentObject is SolderaSmartProgrammer programmer && programmer.CommandStation.AvailableExtensions.Contains(eSolderaSmartProgrammerExtensions.SolderaSmartTester);

        public ICommand ToggleTrackPowerState { get; }

        public ICommand ToggleTesterNem651StateCommand { get; }

        public bool TrackPowerState
        {
            get => (CurrentObject as ICommandStation)?.TrackPowerState == true;
            set => ((ICommandStation)CurrentObject).TrackPowerState = value;
        }

        public bool IsTesterNem651Enabled
        {
            get => (CurrentObject as ITester)?.IsTesterNem651Enabled == true;
            set => ((ITester)CurrentObject).IsTesterNem651Enabled = value;
        }

        /// <summary>
        /// While loaded, the station's changes are passed on; a short circuit has switched the track off.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                if (value == base.IsLoaded)
                    return;
                if (CurrentObject is INotifyPropertyChanged station)
                {
                    if (value)
                        station.PropertyChanged += Station_PropertyChanged;
                    else
                        station.PropertyChanged -= Station_PropertyChanged;
                }
                if (CurrentObject is ICommandStation commandStation)
                {
                    if (value)
                        commandStation.ShortCircuitOccurred += Station_ShortCircuitOccurred;
                    else
                        commandStation.ShortCircuitOccurred -= Station_ShortCircuitOccurred;
                }
                base.IsLoaded = value;
            }
        }

        protected virtual void Station_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            OnPropertyChanged(e.PropertyName);
        }

        private void Station_ShortCircuitOccurred(object sender, System.EventArgs e)
        {
            OnPropertyChanged(nameof(TrackPowerState));
        }

        /// <summary>
        /// A switch for each function of the car; a decoder of no known model gets NMRA's F0 to F28.
        /// </summary>
        protected static List<FunctionButtonControl> CreateFunctions(iCar car, IEnumerable<int> numbers = null)
        {
            if (car == null)
                return new List<FunctionButtonControl>();
            if (car.Decoder.Functions.Count == 0)
            {
                for (byte number = 0; number <= 28; number++)
                    car.Decoder.Functions.Add(new Function(car.Decoder, number, new TranslationDictionary("F" + number), eFunctionIcon.F, false, false));
            }
            return car.Decoder.Functions.Where(function => numbers == null || numbers.Contains(function.Number))
                .Select(function => new FunctionButtonControl("F" + function.Number, function.State, isOn => function.State = isOn)).ToList();
        }

        /// <summary>
        /// Opens the car's decoder for editing: its CVs are read from the track as they are shown.
        /// </summary>
        protected static async Task EditDecoder(iCar car)
        {
            if (car == null)
                return;
            car.Decoder.AutomaticReadConfigurationVariable = true;
            car.Decoder.AutomaticWriteConfigurationVariable = Models.Datastore.IsWriteCvDirectEnabled;
            BaseDecoder decoder = car.Decoder is LibraryDecoders.SolderaSmartDecoder4_1Sound sound ? new SolderaSmartDecoder4_1Sound(sound)
                : car.Decoder is LibraryDecoders.SolderaSmartDecoder4_1 decoder4_1 ? new SolderaSmartDecoder4_1(decoder4_1)
                : car.Decoder is LibraryDecoders.SolderaSmartDecoderXP5_1 decoderXP5_1 ? new SolderaSmartDecoderXP5_1(decoderXP5_1)
                : (BaseDecoder)new DefaultDecoder(car.Decoder);
            await Application.Current.MainPage.Navigation.PushAsync(new Views.MainPage(decoder));
        }

        /// <summary>
        /// Builds the library's decoder of a detected model on the car, with its functions and outputs.
        /// </summary>
        protected static void UseDecoderModel(iCar car, DecoderModel model)
        {
            if (model?.Class == "XP5_1")
                new LibraryDecoders.SolderaSmartDecoderXP5_1(car, model);
            else if (model?.Class.StartsWith("IntelliDrive2") == true && model.HasFeatureSolderaSound)
                new LibraryDecoders.SolderaSmartDecoder4_1Sound(car, model);
            else if (model?.Class.StartsWith("IntelliDrive2") == true)
                new LibraryDecoders.SolderaSmartDecoder4_1(car, model);
        }
    }
}
