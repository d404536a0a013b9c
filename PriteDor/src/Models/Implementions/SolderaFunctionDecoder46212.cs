namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The function decoder with four outputs.
    /// </summary>
    public class SolderaFunctionDecoder46212 : SolderaFunctionDecoder56124
    {
        public SolderaFunctionDecoder46212(BrilaTor.Models.Decoders.DecoderModels.SolderaFunctionDecoder56124 decoder) : base(decoder)
        {
        }
    }
}
