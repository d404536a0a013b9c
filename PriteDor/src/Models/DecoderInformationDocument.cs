/*
 * Renders the inherited decoder sheet (Name, Address and the Functions list) as an HTML page with
 * one table row per function, for a web view.
 */
using System.Linq;
using System.Net;
using System.Text;

namespace PriteDor.Models
{
    /// <summary>
    /// The printable decoder sheet as the decoder models prepare it, also as a web page.
    /// </summary>
    public class DecoderInformationDocument : PdfDecoderDocument, Interfaces.Common.IPrintDocumentWebView
    {
        public string Html
        {
            get
            {
                var html = new StringBuilder("<html><body>");
                // Name goes through WebUtility.HtmlEncode; Address is appended as it is.
                html.Append("<h1>" + WebUtility.HtmlEncode(Name) + "</h1><p>Address: " + Address + "</p>");
                html.Append("<table><tr><th>Function</th><th>On</th><th>Off</th><th>Outputs</th></tr>");
                foreach (PdfDocumentFunctions function in Functions)
                {
                    // Each key list gets a leading "F" and is joined with ", F", so keys 0 and 5
                    // become "F0, F5". The outputs cell lists connectors, then logics, then each
                    // sound as "Sound n", all joined with ", ".
                    html.Append("<tr><td>" + WebUtility.HtmlEncode(function.Name) + "</td><td>F" + string.Join(", F", function.KeysOn) + "</td><td>F" + string.Join(", F", function.KeysOff)
                        + "</td><td>" + string.Join(", ", function.Connectors.Select(c => c.ToString()).Concat(function.Logics.Select(l => l.ToString())).Concat(function.Sounds.Select(s => "Sound " + s))) + "</td></tr>");
                }
                return html.Append("</table></body></html>").ToString();
            }
        }
    }
}
