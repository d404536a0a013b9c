using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteDor.Interfaces.Common
{
    /// <summary>
    /// Platform printing service.
    /// </summary>
    public interface IPrint
    {
        Task PrintWebView(WebView webView);

        Task PrintView(View view);
    }

    public interface IPrintDocumentPdfView
    {
        View DocumentContent { get; }
    }

    /// <summary>
    /// A document shown in a web view for printing.
    /// </summary>
    public interface IPrintDocumentWebView
    {
        string Html { get; }
    }
}
