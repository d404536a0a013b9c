namespace PriteDor.Models
{
    /// <summary>
    /// The printable decoder sheet as the decoder models prepare it.
    /// </summary>
    public class DecoderInformationDocument : PdfDecoderDocument
    {
    }
}
