/*
 * Defines a sound module built on SolderaDecoder with only a car: no decoder model and no
 * configuration variables. It reports 29 supported functions and sets its display name.
 */
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders.DecoderModels.Abstracts;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    /// <summary>
    /// SUSI sound module: sound slots, no outputs.
    /// </summary>
    public class SolderaSoundModul4_1 : SolderaDecoder, ISoundDecoder
    {
        public override uint NumberOfSupportedFunctions { get; } = 29u;

        public SolderaSoundModul4_1(iCar car) : base(car, null, null)
        {
            Name = "SOLDERA SoundModul 4.1";
        }
    }
}
