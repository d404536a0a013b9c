/*
 * Wraps the large-scale SmartDecoder XP 5.1 model by passing it straight to the
 * SolderaSmartDecoderXP5_1 base, adding no behaviour.
 */
namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The large-scale SmartDecoder XP 5.1.
    /// </summary>
    public class SolderaSmartDecoderXP5_1G : SolderaSmartDecoderXP5_1
    {
        public SolderaSmartDecoderXP5_1G(BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1G decoder) : base(decoder)
        {
        }
    }
}
