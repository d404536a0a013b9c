using Xamarin.Forms;

namespace PriteDor.Controls
{
    /// <summary>
    /// A WebView that carries the platform's native browser control, set by the platform renderer,
    /// so that platform code can print it.
    /// </summary>
    public class WebViewControl : WebView
    {
        public object PlatformControl { get; set; }
    }
}
