/*
 * Reads a decoder's identity through the open station, at the chosen stored car's address or with
 * a null address when none is chosen, and keeps the last result. The commands work on that result:
 * they copy its fields to the clipboard, install a firmware update, or build a locomotive at its
 * address with the detected model and open it for editing. Setting the result also raises change
 * notices for the two flags computed from it.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Models;
using BrilaTor.Models.Cars;
using PriteDor.Interfaces.Common;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The identity of the decoder on the station's track, read at a stored car's address (or at
    /// the address it reads first); copied as text, its firmware updated, or opened for editing.
    /// </summary>
    public class DecoderdetailsViewModel : ThrottleBaseViewModel
    {
        private IDecoderDetail decoderDetail;

        public DecoderdetailsViewModel() : base(MasterViewModel.OpenObject)
        {
            ReadDecoderDetailsCommand = new Command(async () => await Read());
            EditDecoderCommand = new Command(async () =>
            {
                var locomotive = new Locomotive(((Models.Implementions.BaseCommandStation)CurrentObject).CommandStation, DecoderDetail.DecoderAddress);
                // This runs before EditDecoder, which picks its editing class by the type of the
                // car's decoder, so that a detected model is edited with its own class.
                UseDecoderModel(locomotive, DecoderDetail.DatabaseEntry);
                await EditDecoder(locomotive);
            });
            // The seven fields are joined one per line; when no clipboard service is registered,
            // nothing is copied.
            CopyDecoderDetailCommand = new Command(() => DependencyService.Get<IClipboard>()?.SetText(string.Join("\n",
                DecoderDetail.Product, DecoderDetail.DecoderAddress, DecoderDetail.ManufacturerName, DecoderDetail.Model, DecoderDetail.Serial, DecoderDetail.AssembledDate, DecoderDetail.SolderaArticleNumber)));
            UpdateDecoderCommand = new Command(async () => await DecoderDetail.InstallFirmwareUpdate(new ProgressStateInfo()));
        }

        /// <summary>
        /// The station keeps cars, and a decoder is read at the address of the one chosen.
        /// </summary>
        public bool IsCommandStationManaged => CurrentObject is IManagedCars;

        public IManagedCar[] Cars => (CurrentObject as IManagedCars)?.GetManagedCars() ?? new IManagedCar[0];

        public IManagedCar SelectedManagedCar { get; set; }

        public IDecoderDetail DecoderDetail
        {
            get => decoderDetail;
            private set
            {
                decoderDetail = value;
                OnPropertyChanged();
                // Both flags are computed from DecoderDetail and have no setter, so their bindings
                // learn of a new read only here.
                OnPropertyChanged(nameof(HasDecoderDetails));
                OnPropertyChanged(nameof(DecoderUpdateAvailable));
            }
        }

        /// <summary>
        /// Comparing with true turns a null detail or a null flag into false.
        /// </summary>
        public bool HasDecoderDetails => DecoderDetail?.HasDecoderDetail == true;

        public bool DecoderUpdateAvailable => DecoderDetail?.IsFirmwareUpdateAvailable == true;

        public ICommand ReadDecoderDetailsCommand { get; }

        public ICommand EditDecoderCommand { get; }

        public ICommand CopyDecoderDetailCommand { get; }

        public ICommand UpdateDecoderCommand { get; }

        private async Task Read()
        {
            DecoderDetail = await ((IDecoderDetails)CurrentObject).ReadDecoderDetail(SelectedManagedCar?.Address.ToString());
        }
    }
}
