using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.Decoders;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.ViewModels.CommandStation
{
    /// <summary>
    /// Copies the open project onto the decoder on a SmartProgrammer's programming track. The
    /// SmartProgrammers are those discovery finds while the page is shown; choosing one connects
    /// it and reads its decoder.
    /// </summary>
    public class WriteProjectToDecoderViewModel : BaseViewModel
    {
        private SolderaSmartProgrammer smartProgrammer;
        private IDecoderDetail decoderDetail;
        private bool canWriteToDecoder;
        private bool canUpdateDecoder;

        public WriteProjectToDecoderViewModel()
        {
            Project = MasterViewModel.OpenObject as ProjectFile;
            Title = Translation.GetTranslation("menu.writeProjectToDecoder");
            RereadDecoderCommand = new Command(async () => await RereadDecoder());
            CopyProjectCommand = new Command(async () => await CopyProject());
            UpdateDecoderCommand = new Command(async () => await UpdateDecoder());
        }

        public ProjectFile Project { get; }

        public ObservableCollection<SolderaSmartProgrammer> SmartProgrammers { get; } = new ObservableCollection<SolderaSmartProgrammer>();

        /// <summary>
        /// The chosen SmartProgrammer: it is connected and its decoder read.
        /// </summary>
        public SolderaSmartProgrammer SmartProgrammer
        {
            get => smartProgrammer;
            set
            {
                if (value == smartProgrammer)
                    return;
                smartProgrammer?.Disconnect();
                smartProgrammer = value;
                OnPropertyChanged();
                RereadDecoderCommand.Execute(null);
            }
        }

        /// <summary>
        /// The decoder on the chosen SmartProgrammer's track; null when none answered.
        /// </summary>
        public IDecoderDetail DecoderDetail
        {
            get => decoderDetail;
            private set
            {
                SetProperty(ref decoderDetail, value);
                CanWriteToDecoder = value != null;
                CanUpdateDecoder = value?.IsFirmwareUpdateAvailable == true;
            }
        }

        public bool CanWriteToDecoder
        {
            get => canWriteToDecoder;
            private set => SetProperty(ref canWriteToDecoder, value);
        }

        /// <summary>
        /// True when the decoder's firmware is older than the product database's.
        /// </summary>
        public bool CanUpdateDecoder
        {
            get => canUpdateDecoder;
            private set => SetProperty(ref canUpdateDecoder, value);
        }

        public ICommand RereadDecoderCommand { get; }

        public ICommand CopyProjectCommand { get; }

        public ICommand UpdateDecoderCommand { get; }

        /// <summary>
        /// Discovery runs while the page is shown; leaving it disconnects the chosen programmer.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                if (value && !base.IsLoaded)
                {
                    SmartProgrammers.Clear();
                    Station.SolderaSmartProgrammerFound += SolderaSmartProgrammerFound;
                    Station.DiscoverSolderaSmartProgrammer();
                }
                else if (!value && base.IsLoaded)
                {
                    Station.DiscoverSolderaSmartProgrammerStop();
                    Station.SolderaSmartProgrammerFound -= SolderaSmartProgrammerFound;
                    SmartProgrammer = null;
                }
                base.IsLoaded = value;
            }
        }

        private void SolderaSmartProgrammerFound(object sender, BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammerFoundEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() => SmartProgrammers.Add(new SolderaSmartProgrammer(e.SolderaSmartProgrammer)));
        }

        private async Task RereadDecoder()
        {
            DecoderDetail = null;
            if (smartProgrammer == null || (!smartProgrammer.IsConnected && !await smartProgrammer.Connect()))
                return;
            IsBusy = true;
            DecoderDetail = await smartProgrammer.ReadDecoderDetail(null);
            IsBusy = false;
        }

        /// <summary>
        /// Writes every CV the project's decoder holds, and its address (CV1, CV17 and CV18 as
        /// ConvertLongAddress gives them, CV29 bit 5), on the programming track; then reads the
        /// decoder again.
        /// </summary>
        private async Task CopyProject()
        {
            if (!CanWriteToDecoder || Project == null)
                return;
            IsBusy = true;
            iDecoder decoder = Project.DecoderInternal.Decoder;
            Station station = smartProgrammer.CommandStation;
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            var cvs = decoder.GetConfigurationVariables().Select(cv => (cv.Page, cv.Bank, cv.Index, Value: ConfigurationVariable.GetFullByteCV(cv).Value)).ToList();
            var longAddress = iDecoder.ConvertLongAddress(Project.LongDccAddress);
            byte cv29 = cvs.Any(cv => cv.Index == 29) ? cvs.First(cv => cv.Index == 29).Value : await station.ReadConfigurationVariableProgrammingTrack(29) ?? 0;
            cvs.RemoveAll(cv => cv.Index == 29);
            cvs.Add((0, 0, 1, Project.ShortDccAddress));
            cvs.Add((0, 0, 17, longAddress.Key));
            cvs.Add((0, 0, 18, longAddress.Value));
            cvs.Add((0, 0, 29, (byte)(Project.HasLongDccAddress ? cv29 | 0x20 : cv29 & ~0x20)));
            foreach (var cv in cvs)
                await station.WriteConfigurationVariable(decoder, cv.Page, cv.Bank, cv.Index, cv.Value);
            station.Mode = eSolderaSmartProgrammerPowerMode.Off;
            IsBusy = false;
            await RereadDecoder();
        }

        /// <summary>
        /// Installs the product database's firmware through the SmartProgrammer, as the decoder
        /// update of the SOLDERA decoders does; then reads the decoder again.
        /// </summary>
        private async Task UpdateDecoder()
        {
            if (!CanUpdateDecoder)
                return;
            IsBusy = true;
            string[] version = (DecoderDetail.Model.Split(' ')[0] + ".0.0.0.0").Split('.');
            var library = new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderEmergency(new Locomotive(smartProgrammer.CommandStation, DecoderDetail.DecoderAddress), DecoderDetail.DatabaseEntry)
            {
                FirmwareVersion = string.Join(".", version.Take(4))
            };
            await new SolderaSmartDecoderEmergency(library).UpdateFirmware();
            IsBusy = false;
            await RereadDecoder();
        }
    }
}
