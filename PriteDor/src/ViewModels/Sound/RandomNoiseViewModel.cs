using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The range of the random noise, of the object whose menu is open.
    /// </summary>
    public class RandomNoiseViewModel : SoundSettingsViewModel
    {
        public RandomNoiseViewModel() : base(MasterViewModel.OpenObject, "menu.randomNoise")
        {
        }

        private ISoundRandomizer SoundRandomizer => (ISoundRandomizer)CurrentObject;

        public byte SoundRandomizerMinimum { get => SoundRandomizer.SoundRandomizerMinimum; set => Set(() => SoundRandomizer.SoundRandomizerMinimum = value); }
        public byte SoundRandomizerMaximum { get => SoundRandomizer.SoundRandomizerMaximum; set => Set(() => SoundRandomizer.SoundRandomizerMaximum = value); }
    }
}
