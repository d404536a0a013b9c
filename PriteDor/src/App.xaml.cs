/*
 * Starts the app on the database update page and shows the library's progress popups ("huds") when
 * it raises ShowHud, and removes them on RemoveHud. At most one hud is kept in hudPage, and each
 * new one closes the previous one first. Window size reports from the pages set the
 * "StackLayoutOrientation" resource.
 */
using System;
using BrilaTor.EventArgs;
using PriteDor.Views.Common;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace PriteDor
{
    public partial class App : Application
    {
        /// <summary>
        /// The hud popup now on screen, or null when none is shown.
        /// </summary>
        private PopupPage hudPage;

        /// <summary>
        /// Set once the user confirmed to be an expert; asked again after a restart.
        /// </summary>
        public bool IsRealExpert { get; set; }

        public double WindowWidth { get; private set; }

        public double WindowHeight { get; private set; }

        public App()
        {
            InitializeComponent();

            BrilaTor.Models.App.ShowHud += OnShowHud;
            BrilaTor.Models.App.RemoveHud += OnRemoveHud;

            MainPage = new NavigationPage(new UpdatingDatabasePage());
        }

        /// <summary>
        /// Called by the pages when the window size changes.
        /// </summary>
        public void OnWindowSizeChanged(double width, double height)
        {
            WindowWidth = width;
            WindowHeight = height;
            OnStackLayoutOrientationChanged();
        }

        /// <summary>
        /// Puts stack layouts side by side in a wide window and one above the other in a narrow
        /// one (resource "StackLayoutOrientation").
        /// </summary>
        public void OnStackLayoutOrientationChanged()
        {
            // The test is strictly greater, so 800 by 600 gives Horizontal while a square 600 by
            // 600 window gives Vertical.
            Resources["StackLayoutOrientation"] = WindowWidth > WindowHeight ? StackOrientation.Horizontal : StackOrientation.Vertical;
        }

        private void OnShowHud(object sender, ShowHudEventArgs e)
        {
            // The popup work is queued onto the UI thread, whatever thread raised the event.
            Device.BeginInvokeOnMainThread(async () =>
            {
                // Closing before pushing keeps at most one hud on screen.
                await CloseHud();
                switch (e.HudType)
                {
                    case ShowHudEventArgs.eHudType.InfiniteProgressAndMessage:
                        hudPage = new ActivityProgressPopupPage(e);
                        break;
                    case ShowHudEventArgs.eHudType.TextIndeterminate:
                        hudPage = new TextPopupPage(e);
                        break;
                    // Every other hud type shows the activity indicator popup.
                    default:
                        hudPage = new ActivityIndicatorPopupPage(e);
                        break;
                }
                await MainPage.Navigation.PushPopupAsync(hudPage);
            });
        }

        private void OnRemoveHud(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(async () => await CloseHud());
        }

        private async System.Threading.Tasks.Task CloseHud()
        {
            if (hudPage != null)
            {
                // The field is cleared before the await, so a second call made during the removal
                // finds null and does not remove the same page again.
                var page = hudPage;
                hudPage = null;
                await MainPage.Navigation.RemovePopupPageAsync(page);
            }
        }
    }
}
