using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// How the parts of a slot's sound are played, for the object whose menu is open: the ranges
    /// of pitch and volume and the trigger's offset and gain.
    /// </summary>
    public class SoundslotPartViewModel : SoundSettingsViewModel
    {
        public SoundslotPartViewModel() : base(MasterViewModel.OpenObject, "menu.soundslotPart")
        {
        }

        private ISoundPitch Pitch => (ISoundPitch)CurrentObject;
        private ISoundVolume Volume => (ISoundVolume)CurrentObject;
        private ISoundTrigger Trigger => (ISoundTrigger)CurrentObject;

        public byte SoundPitchMinimum { get => Pitch.SoundPitchMinimum; set => Set(() => Pitch.SoundPitchMinimum = value); }
        public byte SoundPitchMaximum { get => Pitch.SoundPitchMaximum; set => Set(() => Pitch.SoundPitchMaximum = value); }
        public byte SoundVolumeMinimum { get => Volume.SoundVolumeMinimum; set => Set(() => Volume.SoundVolumeMinimum = value); }
        public byte SoundVolumeMaximum { get => Volume.SoundVolumeMaximum; set => Set(() => Volume.SoundVolumeMaximum = value); }
        public byte SoundTriggerOffset { get => Trigger.SoundTriggerOffset; set => Set(() => Trigger.SoundTriggerOffset = value); }
        public byte SoundTriggerGain { get => Trigger.SoundTriggerGain; set => Set(() => Trigger.SoundTriggerGain = value); }
    }
}
