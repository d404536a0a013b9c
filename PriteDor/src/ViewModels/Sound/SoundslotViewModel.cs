using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using BrilaTor.Models.Abstracts;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The sound slots: play the chosen one on the loco, or replace its sound with an audio file.
    /// </summary>
    public class SoundslotViewModel : SoundslotsViewModel
    {
        /// <summary>
        /// How long the slot's key stays on when the slot is played on the loco.
        /// </summary>
        private const int TriggerMilliseconds = 1000;

        public SoundslotViewModel() : base("menu.soundslots")
        {
            RunSoundOnLocomotiveCommand = new Command(async () => await RunSoundOnLocomotive());
            ReplaceSoundslotCommand = new Command(async () => await ReplaceSoundslot());
        }

        public Command RunSoundOnLocomotiveCommand { get; }

        public Command ReplaceSoundslotCommand { get; }

        /// <summary>
        /// Presses the key that plays the chosen slot on the decoder's loco: the track on, the key
        /// on and, after a while, off again.
        /// </summary>
        private async Task RunSoundOnLocomotive()
        {
            iCar car = (CurrentObject as BaseDecoder)?.Decoder.Car;
            var functionKey = SelectedSoundslot?.FunctionKey;
            if (car == null || functionKey == null)
                return;

            car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;
            await car.CommandStation.SetFunction(car, functionKey.Number, true);
            await Task.Delay(TriggerMilliseconds);
            await car.CommandStation.SetFunction(car, functionKey.Number, false);
        }

        /// <summary>
        /// The chosen slot takes the samples of an audio file that the platform opens; nothing
        /// when it opens none.
        /// </summary>
        private async Task ReplaceSoundslot()
        {
            if (SelectedSoundslot == null)
                return;

            var audioFile = await DependencyService.Get<IAudioRecording>().OpenAudioFile(MaxSoundLength);
            if (audioFile != null)
                Import(audioFile.Value.Key, audioFile.Value.Value.Skip(WaveHeaderLength).ToArray());
        }
    }
}
