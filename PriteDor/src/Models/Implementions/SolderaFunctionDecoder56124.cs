namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The function decoder with six outputs, mapped like the IntelliDrive family.
    /// </summary>
    public class SolderaFunctionDecoder56124 : ZendalixIntelliDrive
    {
        public SolderaFunctionDecoder56124(BrilaTor.Models.Decoders.DecoderModels.SolderaFunctionDecoder56124 decoder) : base(decoder)
        {
        }
    }
}
