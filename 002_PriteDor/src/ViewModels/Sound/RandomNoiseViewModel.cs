using BrilaTor.Translation;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The range of the random noise, of the object whose menu is open.
    /// </summary>
    public class RandomNoiseViewModel : BaseViewModel
    {
        public RandomNoiseViewModel()
        {
            SoundRandomizer = (ISoundRandomizer)MasterViewModel.OpenObject;
            Title = Translation.GetTranslation("menu.randomNoise");
        }

        public ISoundRandomizer SoundRandomizer { get; }

        public byte SoundRandomizerMinimum { get => SoundRandomizer.SoundRandomizerMinimum; set { SoundRandomizer.SoundRandomizerMinimum = value; OnPropertyChanged(); } }
        public byte SoundRandomizerMaximum { get => SoundRandomizer.SoundRandomizerMaximum; set { SoundRandomizer.SoundRandomizerMaximum = value; OnPropertyChanged(); } }
    }
}
