/*
 * Lists the sound templates from SoundTemplate.GetSoundTemplates and lets the user play or import
 * the selected one. LoadProducts fetches and wraps the templates, then hands the list to the main
 * thread. Both commands go through SelectedTemplate.GetSoundfile, which downloads a template's
 * data once and caches it. Import passes the cached file's name and bytes to the inherited Import.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Models.DataStore;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// A sound template of the product server's catalogue, played back and put into a slot.
    /// </summary>
    public class CreateSoundslotFromTemplateViewModel : SoundslotsViewModel
    {
        private List<TemplateViewModel> templates = new List<TemplateViewModel>();

        public CreateSoundslotFromTemplateViewModel() : base("menu.soundFromTemplate")
        {
            // Both commands need SelectedTemplate to be set. Because they await the same cached
            // file, playing and then importing downloads only once.
            SoundPlayCommand = new Command(async () => await (await SelectedTemplate.GetSoundfile()).Play(CancellationToken.None));
            SoundImportCommand = new Command(async () =>
            {
                var soundfile = await SelectedTemplate.GetSoundfile();
                Import(soundfile.Name, soundfile.Data);
            });
        }

        public Command SoundPlayCommand { get; }

        public Command SoundImportCommand { get; }

        public List<TemplateViewModel> Templates
        {
            get => templates;
            private set => SetProperty(ref templates, value);
        }

        public TemplateViewModel SelectedTemplate { get; set; }

        public async Task LoadProducts()
        {
            var loaded = (await SoundTemplate.GetSoundTemplates()).Select(template => new TemplateViewModel(template)).ToList();
            // Only the assignment, which notifies bound views, is marshalled to the main thread;
            // the fetching happens before it.
            Device.BeginInvokeOnMainThread(() => Templates = loaded);
        }

        public class TemplateViewModel : BaseViewModel
        {
            private DecoderSoundfile soundfile;

            public TemplateViewModel(SoundTemplate template)
            {
                Template = template;
                Title = template.Name;
            }

            public SoundTemplate Template { get; }

            /// <summary>
            /// The template's sound, downloaded once.
            /// </summary>
            public async Task<DecoderSoundfile> GetSoundfile()
            {
                // The first call downloads the data, drops its first WaveHeaderLength bytes and
                // keeps the rest. Later calls return the same object.
                if (soundfile == null)
                    soundfile = new DecoderSoundfile(0) { Name = Template.Name, Data = (await Template.GetData()).Skip(WaveHeaderLength).ToArray() };
                return soundfile;
            }
        }
    }
}
