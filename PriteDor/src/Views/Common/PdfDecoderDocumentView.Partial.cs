[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Common.PdfDecoderDocumentView.xaml", "src/Views/Common/PdfDecoderDocumentView.xaml", typeof(PriteDor.Views.Common.PdfDecoderDocumentView))]

namespace PriteDor.Views.Common
{
    /// <summary>
    /// The decoder sheet: name, address, function mapping and sound slots.
    /// </summary>
    public partial class PdfDecoderDocumentView : Interfaces.Common.IPrintDocumentPdfView
    {
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
