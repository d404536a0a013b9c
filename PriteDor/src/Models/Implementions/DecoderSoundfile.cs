using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using PriteDor.Interfaces.Common;
using PriteDor.Interfaces.Project.Sound;
using Xamarin.Forms;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// A sound file a decoder model holds for one of its sound slots.
    /// </summary>
    public class DecoderSoundfile : ISoundfile
    {
        public DecoderSoundfile(byte id)
        {
            Id = id;
        }

        public byte Id { get; private set; }

        public string Name { get; set; }

        public byte[] Data { get; set; }

        public Task Play(CancellationToken cancellationToken)
        {
            return Play(this, cancellationToken);
        }

        /// <summary>
        /// Plays the file's samples on the platform's sound output; nothing where it has none.
        /// </summary>
        internal static Task Play(ISoundfile soundfile, CancellationToken cancellationToken)
        {
            return DependencyService.Get<IAudioPlayback>()?.Play(soundfile.Name, soundfile.Data, cancellationToken) ?? Task.CompletedTask;
        }

        /// <summary>
        /// The file with this id from the list, added first when it is not there.
        /// </summary>
        internal static ISoundfile Add(List<ISoundfile> soundfiles, byte id)
        {
            var soundfile = soundfiles.FirstOrDefault(item => item.Id == id);
            if (soundfile == null)
            {
                soundfile = new DecoderSoundfile(id);
                soundfiles.Add(soundfile);
            }
            return soundfile;
        }
    }

    /// <summary>
    /// One of a decoder's sound slots, numbered from 1.
    /// </summary>
    public class DecoderSoundslot : ISoundslot
    {
        public DecoderSoundslot(byte id)
        {
            Id = id;
        }

        public byte Id { get; private set; }

        /// <summary>
        /// One slot for each sound slot the library decoder holds.
        /// </summary>
        internal static ISoundslot[] GetSoundslots(BrilaTor.Models.Abstracts.iDecoder decoder)
        {
            var count = (decoder as BrilaTor.Models.Decoders.DecoderModels.Abstracts.SolderaDecoder)?.Soundslots.Count ?? 0;
            return Enumerable.Range(1, count).Select(id => (ISoundslot)new DecoderSoundslot((byte)id)).ToArray();
        }
    }
}
