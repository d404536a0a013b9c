using BrilaTor.Translation;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// How the parts of a slot's sound are played, for the object whose menu is open: the ranges
    /// of pitch and volume and the trigger's offset and gain.
    /// </summary>
    public class SoundslotPartViewModel : BaseViewModel
    {
        private readonly object currentObject = MasterViewModel.OpenObject;

        public SoundslotPartViewModel()
        {
            Title = Translation.GetTranslation("menu.soundslotPart");
        }

        private ISoundPitch Pitch => (ISoundPitch)currentObject;
        private ISoundVolume Volume => (ISoundVolume)currentObject;
        private ISoundTrigger Trigger => (ISoundTrigger)currentObject;

        public byte SoundPitchMinimum { get => Pitch.SoundPitchMinimum; set { Pitch.SoundPitchMinimum = value; OnPropertyChanged(); } }
        public byte SoundPitchMaximum { get => Pitch.SoundPitchMaximum; set { Pitch.SoundPitchMaximum = value; OnPropertyChanged(); } }
        public byte SoundVolumeMinimum { get => Volume.SoundVolumeMinimum; set { Volume.SoundVolumeMinimum = value; OnPropertyChanged(); } }
        public byte SoundVolumeMaximum { get => Volume.SoundVolumeMaximum; set { Volume.SoundVolumeMaximum = value; OnPropertyChanged(); } }
        public byte SoundTriggerOffset { get => Trigger.SoundTriggerOffset; set { Trigger.SoundTriggerOffset = value; OnPropertyChanged(); } }
        public byte SoundTriggerGain { get => Trigger.SoundTriggerGain; set { Trigger.SoundTriggerGain = value; OnPropertyChanged(); } }
    }
}
