using System.Collections.Generic;
using System.Linq;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The sound slots of the object whose menu is open, one of them chosen, for the pages that
    /// play a slot or put a sound into it. A slot plays the sound file of its own id.
    /// </summary>
    public abstract class SoundslotsViewModel : BaseViewModel
    {
        /// <summary>
        /// The longest sound a slot takes: 10 s of samples at 22050 Hz, 16-bit, mono.
        /// </summary>
        public const uint MaxSoundLength = 10 * 44100;

        /// <summary>
        /// The plain WAV header before the samples of an opened audio file or a template's sound.
        /// </summary>
        public const int WaveHeaderLength = 44;

        private List<SoundslotItem> soundslots;
        private SoundslotItem selectedSoundslot;

        protected SoundslotsViewModel(string titleKey)
        {
            CurrentObject = MasterViewModel.OpenObject;
            Title = Translation.GetTranslation(titleKey);
            LoadSoundslots();
        }

        public object CurrentObject { get; }

        public ISounds Sounds => CurrentObject as ISounds;

        public List<SoundslotItem> Soundslots
        {
            get => soundslots;
            private set => SetProperty(ref soundslots, value);
        }

        public SoundslotItem SelectedSoundslot
        {
            get => selectedSoundslot;
            set => SetProperty(ref selectedSoundslot, value);
        }

        /// <summary>
        /// Puts the samples (22050 Hz, 16-bit, mono) into the chosen slot's sound file.
        /// </summary>
        protected void Import(string name, byte[] samples)
        {
            if (SelectedSoundslot == null || samples == null)
                return;

            ISoundfile soundfile = Sounds.AddSoundfile(SelectedSoundslot.Soundslot.Id);
            soundfile.Name = name;
            soundfile.Data = samples;
            LoadSoundslots();
        }

        /// <summary>
        /// Each slot with its sound file and the key of the first mapping that switches it.
        /// </summary>
        private void LoadSoundslots()
        {
            byte? selected = SelectedSoundslot?.Soundslot.Id;
            ISoundfile[] soundfiles = Sounds.GetSoundfiles();
            IFunctionMapping[] mappings = (CurrentObject as IFunctionMappings)?.GetFunctionMappings() ?? new IFunctionMapping[0];
            Soundslots = Sounds.GetSoundslots().Select(soundslot => new SoundslotItem(soundslot,
                soundfiles.FirstOrDefault(soundfile => soundfile.Id == soundslot.Id),
                mappings.Where(mapping => mapping.OutsSound != null && mapping.OutsSound.GetList().Contains(soundslot.Id)).Select(mapping => mapping.Ons.FirstOrDefault()).FirstOrDefault(key => key != null))).ToList();
            SelectedSoundslot = Soundslots.FirstOrDefault(item => item.Soundslot.Id == selected);
        }

        public class SoundslotItem
        {
            public SoundslotItem(ISoundslot soundslot, ISoundfile soundfile, IFunctionKey functionKey)
            {
                Soundslot = soundslot;
                Soundfile = soundfile;
                FunctionKey = functionKey;
            }

            public ISoundslot Soundslot { get; }

            public ISoundfile Soundfile { get; }

            /// <summary>
            /// The key that plays the slot; null when no mapping switches it.
            /// </summary>
            public IFunctionKey FunctionKey { get; }

            public string Title => string.Format(Translation.GetTranslation("text.soundslot"), Soundslot.Id, Soundfile?.Name ?? "-", FunctionKey == null ? "-" : "F" + FunctionKey.Number);
        }
    }
}
