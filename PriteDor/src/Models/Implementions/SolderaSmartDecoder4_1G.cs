namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The large-scale SmartDecoder 4.1: the 4.1 model without the servos on SUSI.
    /// </summary>
    public class SolderaSmartDecoder4_1G : SolderaSmartDecoder4_1
    {
        public SolderaSmartDecoder4_1G(BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1_G decoder) : base(decoder)
        {
        }
    }
}
