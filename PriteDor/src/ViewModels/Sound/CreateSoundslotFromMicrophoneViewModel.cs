using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// A sound recorded from a microphone of the platform, played back and put into a slot.
    /// </summary>
    public class CreateSoundslotFromMicrophoneViewModel : SoundslotsViewModel
    {
        /// <summary>
        /// The recording stops at 10 s: the platform counts its capture at 48 kHz, 16-bit, stereo.
        /// </summary>
        private const uint MaxRecordingLength = 10 * 192000;

        private string[] devices = new string[0];
        private string selectedDevice;
        private CancellationTokenSource recording;
        private byte[] samples;

        public CreateSoundslotFromMicrophoneViewModel() : base("menu.soundFromMicrophone")
        {
            RecordCommand = new Command(async () => await Record());
            SoundPlayCommand = new Command(async () => await Recording.Play(CancellationToken.None));
            SoundImportCommand = new Command(() => Import(Recording.Name, samples));
            LoadDevices();
        }

        public Command RecordCommand { get; }

        public Command SoundPlayCommand { get; }

        public Command SoundImportCommand { get; }

        public string[] Devices
        {
            get => devices;
            private set => SetProperty(ref devices, value);
        }

        public string SelectedDevice
        {
            get => selectedDevice;
            set => SetProperty(ref selectedDevice, value);
        }

        public bool IsRecording => recording != null;

        public bool HasRecording => samples != null;

        private DecoderSoundfile Recording => new DecoderSoundfile(0) { Name = Translation.GetTranslation("text.recording"), Data = samples };

        private async void LoadDevices()
        {
            Devices = await DependencyService.Get<IAudioRecording>().GetRecordAudioDevices();
            SelectedDevice = Devices.Length > 0 ? Devices[0] : null;
        }

        /// <summary>
        /// Starts recording from the chosen device, or stops the recording that runs.
        /// </summary>
        private async Task Record()
        {
            if (recording != null)
            {
                recording.Cancel();
                return;
            }

            recording = new CancellationTokenSource();
            OnPropertyChanged(nameof(IsRecording));
            // The platform's recording holds its thread until it ends.
            samples = await Task.Run(() => DependencyService.Get<IAudioRecording>().RecordAudioData(SelectedDevice, recording, MaxRecordingLength));
            recording = null;
            OnPropertyChanged(nameof(IsRecording));
            OnPropertyChanged(nameof(HasRecording));
        }
    }
}
