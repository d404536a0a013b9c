/*
 * Lets a click anywhere on the native WPF Slider's track move the thumb straight to that point.
 */
using System.Windows;
using System.Windows.Controls;
using Xamarin.Forms.Platform.WPF;

namespace PriteDor.WPF.Renderer
{
    public class SolderaSliderRenderer : SliderRenderer
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.Slider> e)
        {
            base.OnElementChanged(e);
            if (Control != null)
            {
                Control.IsMoveToPointEnabled = true;
            }
        }
    }
}
