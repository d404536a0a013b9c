/*
 * Shows an analog throttle page that, while on screen, adds its track power button and an optional
 * tester power button to the shared toolbar collection and listens for short circuits from the
 * analog track. OnAppearing and OnDisappearing pair each addition and subscription with a removal,
 * so the items and the handler are attached only while the page is visible. Property changes from
 * the view model switch the toolbar icons between their on and off forms. The two click handlers
 * only forward to view model commands.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models;
using PriteDor.Models.Implementions;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThrottleAnalogPage : ContentPage {
        /// <summary>
        /// Added to the shared toolbar on every appearance without a null check, so it has to be
        /// set before the page is shown.
        /// </summary>
        public ToolbarItem ToolbarItemTrackPowerState;
        /// <summary>
        /// Optional: when left null, the tester button is neither added nor refreshed.
        /// </summary>
        public ToolbarItem ToolbarItemNem651PowerState;
        public ThrottleAnalogViewModel ViewModel { get; private set; }

        /// <summary>
        /// AnalogTrack must implement ICommandStation, because otherwise the `as` cast below yields
        /// null and the subscription throws. Each appearance subscribes once and OnDisappearing
        /// unsubscribes, so the handler never stacks across visits.
        /// </summary>
        protected override void OnAppearing() {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            if (ToolbarItemNem651PowerState != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNem651PowerState);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTrackPowerState);

            // Set power mode to PROG
            if (ViewModel.AnalogTrack is SolderaSmartProgrammer) ((SolderaSmartProgrammer)ViewModel.AnalogTrack).PowerMode = (ushort)Models.PowerMode.ProgramMain;

            // Stop when short circuit occurred
            (ViewModel.AnalogTrack as Interfaces.CommandStation.ICommandStation).ShortCircuitOccurred += CommandStation_ShortCircuitOccurred;

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing() {
            base.OnDisappearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTrackPowerState);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNem651PowerState);

            (ViewModel.AnalogTrack as Interfaces.CommandStation.ICommandStation).ShortCircuitOccurred -= CommandStation_ShortCircuitOccurred;

            ViewModel.IsLoaded = false;
        }

        /// <summary>
        /// Does the UI work on the main thread. It first asks the app to remove any HUD, waits 300
        /// ms, then shows the translated short-circuit alert on the main page and awaits its OK.
        /// </summary>
        private void CommandStation_ShortCircuitOccurred(object sender, EventArgs e) {
            Device.BeginInvokeOnMainThread(async () => {
                BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());

                await Task.Delay(300);
                await Application.Current.MainPage.DisplayAlert(
                    Translation.GetTranslation("dialog.shortCircuitTitle"),
                    Translation.GetTranslation("dialog.shortCircuitMessage"),
                    Translation.GetTranslation("dialog.ok")
                );
            });
        }

        /// <summary>
        /// Only these two property names are handled, and any other change leaves the toolbar as it
        /// is. Icon updates are posted to the main thread because they change toolbar items.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "IsAnalogTrackEnabled":
                    // Refresh view
                    Device.BeginInvokeOnMainThread(() => {
                        ToolbarItemTrackPowerState.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                            MaterialDesignIcon.MaterialDesignIconCategory.Device,
                            (ViewModel.IsAnalogTrackEnabled ? "flash_on" : "flash_off"),
                            eIconColor.Black
                        );
                    });
                    break;
                case "IsTesterNem651Enabled":
                    // Refresh view
                    if (ToolbarItemNem651PowerState != null) {
                        Device.BeginInvokeOnMainThread(() => {
                            // The icon is function symbol 3 in its enabled or disabled form,
                            // following IsTesterNem651Enabled.
                            ToolbarItemNem651PowerState.IconImageSource = SolderaFunctionSymbol.GetSolderaFunctionSymbolIconPath(
                                3,
                                ViewModel.IsTesterNem651Enabled,
                                eIconColor.Black
                            );
                        });
                    }
                    break;
            }
        }

        /// <summary>
        /// Passes the page as the command parameter. The icon is not changed here; only the
        /// IsAnalogTrackEnabled branch above updates it.
        /// </summary>
        private void ToggleAnalogTrackPowerState(object sender, EventArgs e) {
            ViewModel.ToggleAnalogTrackStateCommand.Execute(this);
        }

        private void ToggleNem651TesterPowerState(object sender, EventArgs e) {
            ViewModel.ToggleTesterNem651StateCommand.Execute(this);
        }
    }
}
