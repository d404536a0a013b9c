using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using PriteDor.Controls;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// Drives one locomotive of the station by its address: speed, direction and functions. The
    /// address is typed or detected on the track; detecting reads the decoder there as well.
    /// </summary>
    public class ThrottleLocomotiveViewModel : ThrottleBaseViewModel
    {
        private string carAddress = string.Empty;
        private bool carAddressHasChanged;
        private iCar car;
        private string decoderName = string.Empty;

        public ThrottleLocomotiveViewModel(object currentObject, bool withToolbarRefresh, bool withToolbarEdit) : base(currentObject)
        {
            WithToolbarRefresh = withToolbarRefresh;
            WithToolbarEdit = withToolbarEdit;
            DetectLocoAddressCommand = new Command(async () => await Detect(null));
            DetectLocoDecoderCommand = new Command(async () => await Detect(CarAddress));
            EditCurrentCarDecoderCommand = new Command(async () => await EditDecoder(Car));
            ToggleDirectionCommand = new Command(() => Drive(Speed, Direction == eDirections.Backward ? eDirections.Forward : eDirections.Backward));
        }

        public bool WithToolbarRefresh { get; }

        public bool WithToolbarEdit { get; }

        public ICommand DetectLocoAddressCommand { get; }

        public ICommand DetectLocoDecoderCommand { get; }

        public ICommand EditCurrentCarDecoderCommand { get; }

        public ICommand ToggleDirectionCommand { get; }

        /// <summary>
        /// The address typed: a number chooses the station's locomotive there, anything else none.
        /// </summary>
        public string CarAddress
        {
            get => carAddress;
            set
            {
                if (!SetProperty(ref carAddress, value ?? string.Empty))
                    return;
                var station = (CurrentObject as BaseCommandStation)?.CommandStation;
                Car = station != null && ushort.TryParse(carAddress, out ushort address) && address > 0
                    ? station.GetLocomotive(address) ?? new Locomotive(station, carAddress)
                    : null;
            }
        }

        /// <summary>
        /// True from a new address until its decoder is detected.
        /// </summary>
        public bool CarAddressHasChanged
        {
            get => carAddressHasChanged;
            set => SetProperty(ref carAddressHasChanged, value);
        }

        public iCar Car
        {
            get => car;
            set
            {
                car = value;
                carAddress = car?.Decoder.Address.ToString() ?? string.Empty;
                CarAddressHasChanged = true;
                Functions = CreateFunctions(car);
                OnPropertyChanged(nameof(CarAddress));
                OnPropertyChanged(nameof(Functions));
                OnPropertyChanged(nameof(Speed));
                OnPropertyChanged(nameof(Direction));
                OnPropertyChanged();
            }
        }

        public List<FunctionButtonControl> Functions { get; private set; } = new List<FunctionButtonControl>();

        /// <summary>
        /// The speed step; with no locomotive chosen it stays 0 and nothing is driven.
        /// </summary>
        public int Speed
        {
            get => (Car as Locomotive)?.Speed.Step ?? 0;
            set => Drive(value, Direction);
        }

        public eDirections Direction => (Car as Locomotive)?.Speed.Direction ?? eDirections.Forward;

        /// <summary>
        /// The detected decoder's product name.
        /// </summary>
        public string DecoderName
        {
            get => decoderName;
            private set => SetProperty(ref decoderName, value);
        }

        protected void Drive(int step, eDirections direction)
        {
            if (Car is Locomotive locomotive)
            {
                locomotive.Speed = new Speed((byte)step, direction);
                OnPropertyChanged(nameof(Speed));
                OnPropertyChanged(nameof(Direction));
            }
        }

        /// <summary>
        /// Reads the decoder on the track, at the address given or, without one, at the address it
        /// reads first; that locomotive is then driven with the detected decoder's functions.
        /// </summary>
        private async Task Detect(string address)
        {
            if (!(CurrentObject is IDecoderDetails decoderDetails))
                return;
            IDecoderDetail detail = await decoderDetails.ReadDecoderDetail(address);
            if (detail == null)
                return;
            if (string.IsNullOrEmpty(address))
                CarAddress = detail.DecoderAddress;
            UseDecoderModel(Car, detail.DatabaseEntry);
            Car = Car;
            DecoderName = detail.Product;
            CarAddressHasChanged = false;
        }
    }
}
