/*
 * After the base renderer has set up the native control, passes the WPF WebBrowser to the
 * WebViewControl's PlatformControl.
 */
using PriteDor.Controls;
using System.Windows.Controls;
using Xamarin.Forms.Platform.WPF;

namespace PriteDor.WPF.Renderer
{
    public class SolderaWebViewRenderer : WebViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            ((WebViewControl)this.Element).PlatformControl = this.Control as WebBrowser;
        }
    }
}
