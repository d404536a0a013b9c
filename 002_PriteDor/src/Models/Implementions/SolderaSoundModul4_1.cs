using System.Collections.Generic;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The SUSI sound module: sound slots and sound settings, no outputs.
    /// </summary>
    public partial class SolderaSoundModul4_1 : BaseDecoder, ISounds, ISoundVolumeControl, ISoundFader
    {
        private readonly List<ISoundfile> soundfiles = new List<ISoundfile>();

        public SolderaSoundModul4_1(BrilaTor.Models.Decoders.DecoderModels.SolderaSoundModul4_1 decoder) : base(decoder)
        {
        }

        public ISoundfile[] GetSoundfiles()
        {
            return soundfiles.ToArray();
        }

        public ISoundfile AddSoundfile(byte id)
        {
            return DecoderSoundfile.Add(soundfiles, id);
        }

        public ISoundslot[] GetSoundslots()
        {
            return DecoderSoundslot.GetSoundslots(Decoder);
        }
    }
}
