using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;

namespace PriteDor.WPF.Renderer
{
    /// <summary>
    /// Asks the Desktop Window Manager to round the corners of a WPF window.
    /// </summary>
    class Window11RoundCornersHelper
    {
        public enum DWMWINDOWATTRIBUTE
        {
            DWMWA_WINDOW_CORNER_PREFERENCE = 33
        }

        // The DWM_WINDOW_CORNER_PREFERENCE enum for DwmSetWindowAttribute's third parameter, which tells the function
        // what value of the enum to set.
        // Copied from dwmapi.h
        public enum DWM_WINDOW_CORNER_PREFERENCE
        {
            DWMWCP_DEFAULT = 0,
            DWMWCP_DONOTROUND = 1,
            DWMWCP_ROUND = 2,
            DWMWCP_ROUNDSMALL = 3
        }

        // Import dwmapi.dll and define DwmSetWindowAttribute in C# corresponding to the native function.
        [DllImport("dwmapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern long DwmSetWindowAttribute(
            IntPtr hwnd,
            DWMWINDOWATTRIBUTE attribute,
            ref DWM_WINDOW_CORNER_PREFERENCE pvAttribute,
            uint cbAttribute);

        /// <summary>
        /// Callers never see a failure, because exceptions are caught and the native return value
        /// is ignored. In that case the window keeps its usual corners.
        /// </summary>
        public static void Apply(Window window)
        {
            try
            {
                // Get window handle (hWnd) for further window customization
                IntPtr hWnd = new WindowInteropHelper(Window.GetWindow(window)).EnsureHandle();
                // Set required DWM window attribute value. We want to round the corners of the window.
                DWMWINDOWATTRIBUTE attribute = DWMWINDOWATTRIBUTE.DWMWA_WINDOW_CORNER_PREFERENCE;
                // EnsureHandle creates the HWND even when the window is not yet shown. The size
                // passed is 4 bytes because the preference is an int-backed enum.
                DWM_WINDOW_CORNER_PREFERENCE preference = DWM_WINDOW_CORNER_PREFERENCE.DWMWCP_ROUND;

                // Actual invoking to set round corners for the window
                DwmSetWindowAttribute(hWnd, attribute, ref preference, sizeof(uint));
            }
            catch (Exception e)
            {
                
            }
        }
    }
}
