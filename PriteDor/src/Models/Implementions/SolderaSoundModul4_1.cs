using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The SUSI sound module: sound slots and sound settings, no outputs.
    /// </summary>
    public partial class SolderaSoundModul4_1 : BaseDecoder, ISounds, ISoundVolumeControl, ISoundFader
    {
        public SolderaSoundModul4_1(BrilaTor.Models.Decoders.DecoderModels.SolderaSoundModul4_1 decoder) : base(decoder)
        {
        }
    }
}
