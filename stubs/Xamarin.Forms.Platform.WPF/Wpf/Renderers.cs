// Stand-in for Xamarin.Forms.Platform.WPF's renderer bases: the members PriteDor's renderers use.
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Xamarin.Forms.Platform.WPF
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement)
        {
            OldElement = oldElement;
            NewElement = newElement;
        }

        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class ViewRenderer<TElement, TNativeElement> : IDisposable
        where TElement : View where TNativeElement : FrameworkElement
    {
        public TElement Element { get; private set; }
        public TNativeElement Control { get; private set; }

        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null)
                old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null)
                element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
        {
            if (Control != null && e.NewElement != null)
                UpdateNativeWidget();
        }

        /// <summary>
        /// This is empty in the stub, whereas the WPF backend's renderer reacts here to changes
        /// such as IsEnabled and the background colour.
        /// </summary>
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected void SetNativeControl(TNativeElement control) => Control = control;

        /// <summary>
        /// This stub copies only IsEnabled, whereas the WPF backend also applies the background,
        /// the size and the other view properties.
        /// </summary>
        protected virtual void UpdateNativeWidget()
        {
            if (Control != null && Element != null)
                Control.IsEnabled = Element.IsEnabled;
        }

        public void Dispose() => Dispose(true);

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                SetElement(null);
        }
    }

    public class ScrollViewRenderer : ViewRenderer<ScrollView, ScrollViewer>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<ScrollView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new ScrollViewer());
            base.OnElementChanged(e);
        }
    }

    public class SliderRenderer : ViewRenderer<Slider, System.Windows.Controls.Slider>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<Slider> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new System.Windows.Controls.Slider());
            base.OnElementChanged(e);
        }
    }

    public class WebViewRenderer : ViewRenderer<WebView, WebBrowser>
    {
        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            if (Control == null && e.NewElement != null)
                SetNativeControl(new WebBrowser());
            base.OnElementChanged(e);
        }
    }

    public static class ColorExtensions
    {
        public static System.Windows.Media.Brush ToBrush(this Color color)
        {
            return new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(
                (byte)(color.A * 255), (byte)(color.R * 255), (byte)(color.G * 255), (byte)(color.B * 255)));
        }
    }
}
