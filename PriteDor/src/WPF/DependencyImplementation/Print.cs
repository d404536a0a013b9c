/*
 * Prints on the desktop in two ways. A web view prints through the print command of the HTML
 * document in its WPF WebBrowser. Any other view has its non-empty label texts gathered
 * depth-first into a FlowDocument, which is printed through a PrintDialog. Both methods finish
 * their work before returning a completed task.
 */
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Documents;
using Xamarin.Forms;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// Prints through the WPF print dialog: a web view's page through its browser, a view's texts
    /// as a document, one paragraph a text.
    /// </summary>
    public class Print : PriteDor.Interfaces.Common.IPrint
    {
        public Task PrintWebView(WebView webView)
        {
            // Anything but a WebViewControl backed by a WebBrowser with a loaded document gives
            // null, and nothing is printed.
            object document = ((webView as Controls.WebViewControl)?.PlatformControl as WebBrowser)?.Document;
            // A late-bound call of execCommand("Print", true, null) on the document object; true
            // asks for the print dialog.
            document?.GetType().InvokeMember("execCommand", BindingFlags.InvokeMethod, null, document, new object[] { "Print", true, null });
            return Task.CompletedTask;
        }

        public Task PrintView(View view)
        {
            var dialog = new PrintDialog();
            // ShowDialog returns bool?; only an explicit true prints, so cancelling prints
            // nothing.
            if (dialog.ShowDialog() == true)
            {
                var document = new FlowDocument();
                foreach (string text in Texts(view))
                {
                    document.Blocks.Add(new Paragraph(new Run(text)));
                }
                // The job name is the parent's Title only when the view's direct parent is a Page;
                // otherwise it is empty.
                dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, view.Parent is Xamarin.Forms.Page page ? page.Title : string.Empty);
            }
            return Task.CompletedTask;
        }

        private static System.Collections.Generic.IEnumerable<string> Texts(Element element)
        {
            // A label's text comes before its children's, so labels "A", "" and "B" in one layout
            // give paragraphs A, then B.
            if (element is Xamarin.Forms.Label label && !string.IsNullOrEmpty(label.Text))
            {
                yield return label.Text;
            }
            foreach (string text in ((IElementController)element).LogicalChildren.SelectMany(Texts))
            {
                yield return text;
            }
        }
    }
}
