// Stands in for the desktop's printer: the sheet's text goes to a file in the program-data folder.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace HeadlessStart
{
    public class ConsolePrint : PriteDor.Interfaces.Common.IPrint
    {
        public Task PrintWebView(WebView webView)
        {
            // Only an HtmlWebViewSource carries markup; any other source prints an empty file.
            string html = (webView.Source as HtmlWebViewSource)?.Html ?? string.Empty;
            // Closing p, h1 and tr tags become line breaks and every other tag a space, so
            // "<h1>Hi</h1><p>a<b>b</b></p>" becomes " Hi\n a b \n". Matching is case-sensitive,
            // and entities stay as written.
            return Write(Regex.Replace(Regex.Replace(html, "</(p|h1|tr)>", "\n"), "<[^>]+>", " "));
        }

        public Task PrintView(View view) => Write(string.Join("\n", Texts(view)));

        private static Task Write(string text)
        {
            // The file is named after the local time, to the second, inside
            // BrilaTor.Models.App.ProgramDataPath, and its path is echoed to the console.
            string path = Path.Combine(BrilaTor.Models.App.ProgramDataPath, $"printed-{DateTime.Now:yyyyMMdd-HHmmss}.txt");
            File.WriteAllText(path, text);
            Console.WriteLine("[printer] " + path);
            return Task.CompletedTask;
        }

        /// <summary>
        /// The same depth-first walk as the WPF printer: non-empty label texts, each before its
        /// children's.
        /// </summary>
        private static System.Collections.Generic.IEnumerable<string> Texts(Element element)
        {
            if (element is Label label && !string.IsNullOrEmpty(label.Text))
                yield return label.Text;
            foreach (string text in ((IElementController)element).LogicalChildren.SelectMany(Texts))
                yield return text;
        }
    }
}
