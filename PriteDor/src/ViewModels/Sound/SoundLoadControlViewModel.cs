using System.Threading.Tasks;
using BrilaTor.Models.Cars;
using PriteDor.Interfaces.Project.Sound;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The load control of the object whose menu is open; a test drive of the decoder's loco, and
    /// the factory values back.
    /// </summary>
    public class SoundLoadControlViewModel : SoundSettingsViewModel
    {
        /// <summary>
        /// The test drive: half of the 128 speed steps, for 3 s.
        /// </summary>
        private const byte TestDriveSpeedStep = 64;
        private const int TestDriveMilliseconds = 3000;

        public SoundLoadControlViewModel() : base(MasterViewModel.OpenObject, "menu.soundLoadControl")
        {
            StartLoadControlTestDriveCommand = new Command(async () => await StartLoadControlTestDrive());
            ResetLoadControlToFactorySettingsCommand = new Command(ResetLoadControlToFactorySettings);
        }

        public Command StartLoadControlTestDriveCommand { get; }

        public Command ResetLoadControlToFactorySettingsCommand { get; }

        private ILoadControl LoadControl => (ILoadControl)CurrentObject;

        public bool IsLoadControlEnabled { get => LoadControl.IsLoadControlEnabled; set => Set(() => LoadControl.IsLoadControlEnabled = value); }
        public byte LoadControlZeroOffsetSlow { get => LoadControl.LoadControlZeroOffsetSlow; set => Set(() => LoadControl.LoadControlZeroOffsetSlow = value); }
        public byte LoadControlZeroOffsetFast { get => LoadControl.LoadControlZeroOffsetFast; set => Set(() => LoadControl.LoadControlZeroOffsetFast = value); }
        public byte LoadControlZeroHysteresis { get => LoadControl.LoadControlZeroHysteresis; set => Set(() => LoadControl.LoadControlZeroHysteresis = value); }
        public byte LoadControlSensitivityGradient { get => LoadControl.LoadControlSensitivityGradient; set => Set(() => LoadControl.LoadControlSensitivityGradient = value); }
        public byte LoadControlPeakLoadThreshold { get => LoadControl.LoadControlPeakLoadThreshold; set => Set(() => LoadControl.LoadControlPeakLoadThreshold = value); }
        public byte LoadControlPeakLoadTime { get => LoadControl.LoadControlPeakLoadTime; set => Set(() => LoadControl.LoadControlPeakLoadTime = value); }
        public byte LoadControlConfiguration { get => LoadControl.LoadControlConfiguration; set => Set(() => LoadControl.LoadControlConfiguration = value); }

        /// <summary>
        /// Drives the decoder's loco with the track on, then stops it; a project has no loco.
        /// </summary>
        private async Task StartLoadControlTestDrive()
        {
            if (!((CurrentObject as BaseDecoder)?.Decoder.Car is Locomotive locomotive))
                return;

            locomotive.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
            locomotive.Speed = new Speed(TestDriveSpeedStep);
            await Task.Delay(TestDriveMilliseconds);
            locomotive.Stop();
        }

        /// <summary>
        /// The values the decoder classes give the load-control CVs by default: off, and 0.
        /// </summary>
        private void ResetLoadControlToFactorySettings()
        {
            IsLoadControlEnabled = false;
            LoadControlZeroOffsetSlow = 0;
            LoadControlZeroOffsetFast = 0;
            LoadControlZeroHysteresis = 0;
            LoadControlSensitivityGradient = 0;
            LoadControlPeakLoadThreshold = 0;
            LoadControlPeakLoadTime = 0;
            LoadControlConfiguration = 0;
        }
    }
}
