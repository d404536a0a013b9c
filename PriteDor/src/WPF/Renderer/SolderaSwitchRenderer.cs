/*
 * Renders a Xamarin.Forms Switch on WPF as a MahApps ToggleSwitch and keeps the two in step.
 * OnElementChanged creates and styles the native control once. UpdateIsChecked pushes IsToggled to
 * the control whenever that property changes or the widget refreshes. User toggles flow back
 * through OnNativeChecked, and Dispose detaches those handlers a single time.
 */
using System;
using MahApps.Metro.Controls;
using BrilaTor.Translation;
using Xamarin.Forms;
using Xamarin.Forms.Platform.WPF;

namespace PriteDor.WPF.Renderer
{
    public class SolderaSwitchRenderer : ViewRenderer<Switch, MahApps.Metro.Controls.ToggleSwitch>
    {
        private bool _isDisposed;
        private static System.Windows.Media.Brush _tintDefaultBrush = Color.Transparent.ToBrush();

        protected override void OnElementChanged(ElementChangedEventArgs<Switch> e)
        {
            if (e.NewElement != null)
            {
                if (Control == null)
                {
                    SetNativeControl(new ToggleSwitch());
                    try
                    {
                        // Looks the style up in the main window's resources; any exception, such
                        // as a missing key or no main window, is swallowed, so the control keeps
                        // its default style.
                        Control.Style = (System.Windows.Style)System.Windows.Application.Current.MainWindow.FindResource("ToggleSwitchStyle");
                    }
                    catch (Exception) { }
                    Control.Checked += OnNativeChecked;
                    Control.Unchecked += OnNativeChecked;

                    Control.OnLabel = Translation.GetTranslation("label.on") + "  ";
                    Control.OffLabel = Translation.GetTranslation("label.off") + "  ";

                    var brushConverter = new System.Windows.Media.BrushConverter();

                    Control.OnSwitchBrush = (System.Windows.Media.Brush)(brushConverter.ConvertFromString("#f0f0f0"));
                    Control.OffSwitchBrush = (System.Windows.Media.Brush)(brushConverter.ConvertFromString("#999999"));
                    Control.ThumbIndicatorBrush = (System.Windows.Media.Brush)(brushConverter.ConvertFromString("#E3000F"));

                    Control.Foreground = (System.Windows.Media.Brush)(brushConverter.ConvertFromString("#f0f0f0"));
                }

                UpdateIsChecked();
            }

            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == Switch.IsToggledProperty.PropertyName)
            {
                UpdateIsChecked();
            }
        }

        protected override void UpdateNativeWidget()
        {
            base.UpdateNativeWidget();
            UpdateIsChecked();
        }

        void UpdateIsChecked()
        {
            // The handlers are detached while IsChecked is set from the element, so these
            // programmatic changes don't fire OnNativeChecked and write the value back into
            // IsToggled.
            Control.Checked -= OnNativeChecked;
            Control.Unchecked -= OnNativeChecked;
            // Setting the opposite value first makes the next assignment a real change; for
            // example, IsToggled true sets the control to false and then to true.
            Control.IsChecked = !Element.IsToggled;
            // Workaround for the control not showing the Checked state initially
            Control.IsChecked = Element.IsToggled;
            Control.InvalidateVisual();
            Control.Checked += OnNativeChecked;
            Control.Unchecked += OnNativeChecked;
        }

        /// <summary>
        /// Both Checked and Unchecked route here; the control's nullable IsChecked is written into
        /// IsToggled through SetValueFromRenderer.
        /// </summary>
        void OnNativeChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            ((IElementController)Element).SetValueFromRenderer(Switch.IsToggledProperty, Control.IsChecked);
        }

        protected override void Dispose(bool disposing)
        {
            // The flag turns repeated Dispose calls into no-ops, so the handlers are removed and
            // the base is disposed at most once.
            if (_isDisposed)
            {
                return;
            }
            _isDisposed = true;

            if (disposing && Control != null)
            {
                Control.Checked -= OnNativeChecked;
                Control.Unchecked -= OnNativeChecked;
            }

            base.Dispose(disposing);
        }
    }
}
