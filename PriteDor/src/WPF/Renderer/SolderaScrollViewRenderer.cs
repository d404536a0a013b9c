/*
 * Makes the native WPF ScrollViewer behind each Xamarin.Forms ScrollView always show its vertical
 * scroll bar and turns horizontal scrolling off.
 */
using System.Windows.Controls;
using Xamarin.Forms.Platform.WPF;

namespace PriteDor.WPF.Renderer
{
    public class SolderaScrollViewRenderer : ScrollViewRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.ScrollView> e)
        {
            base.OnElementChanged(e);
            // Skipped while no native control exists.
            if (this.Control != null)
            {
                this.Control.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
                this.Control.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            }
        }
    }
}
