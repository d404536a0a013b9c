/*
 * Drives a single locomotive on the current object. While visible, the page adds tester, track
 * power and refresh items to the shared toolbar, listens for short circuits and shows one button
 * per decoder function. Detect and edit items are not added on appearing: they appear through the
 * CarAddressHasChanged notification, and OnDisappearing removes all five items whichever were
 * shown. An edit click sets isAfterEdit, so the next appearance runs address detection again and
 * then clears the flag. View model notifications are handled on the main thread.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Translation;
using PriteDor.Controls;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThrottleLocomotivePage : ContentPage {
        public ToolbarItem ToolbarItemTrackPowerState;
        public ToolbarItem ToolbarItemEdit;
        public ToolbarItem ToolbarItemDetect;
        public ToolbarItem ToolbarItemRefresh;
        public ToolbarItem ToolbarItemNem651PowerState;
        /// <summary>
        /// True only between an edit click and the next OnAppearing, which acts on it and resets
        /// it.
        /// </summary>
        private bool isAfterEdit = false;
        public ThrottleLocomotiveViewModel ViewModel { get; private set; }

        /// <summary>
        /// Delegates to the three-argument overload with both flags set to true.
        /// </summary>
        public ThrottleLocomotivePage(object currentObject) : this(currentObject, true, true) {

        }

        /// <summary>
        /// CurrentObject must implement ICommandStation, because otherwise the `as` cast below
        /// yields null and the subscription throws. Subscribing here and unsubscribing in
        /// OnDisappearing keeps one handler per visit.
        /// </summary>
        protected override void OnAppearing() {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            if (ToolbarItemNem651PowerState != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNem651PowerState);
            if (ToolbarItemTrackPowerState != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTrackPowerState);
            // The refresh item is added only when the view model asks for it, while OnDisappearing
            // removes it in every case.
            if (ViewModel.WithToolbarRefresh) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);

            ViewModel.IsLoaded = true;

            // Reload function symbols on edit
            if (isAfterEdit) ViewModel.DetectLocoAddressCommand.Execute(this);

            // Stop when short circuit occurred
            (ViewModel.CurrentObject as Interfaces.CommandStation.ICommandStation).ShortCircuitOccurred += CommandStation_ShortCircuitOccurred;
            // Cleared after the detection call, so detection reruns once per edit.
            isAfterEdit = false;
        }

        protected override void OnDisappearing() {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemEdit);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemDetect);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTrackPowerState);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNem651PowerState);

            // Unbind
            (ViewModel.CurrentObject as Interfaces.CommandStation.ICommandStation).ShortCircuitOccurred -= CommandStation_ShortCircuitOccurred;
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        /// <summary>
        /// Does its work on the main thread: it removes any HUD, waits 300 ms, then shows the
        /// translated short-circuit alert and awaits its OK.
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
        /// Rebuilds from scratch, so a repeated Functions notification replaces the buttons instead
        /// of appending duplicates.
        /// </summary>
        private void RefreshFunctions() {
            WrapLayoutFunctions.Children.Clear();
            foreach (FunctionButtonControl functionButtonControl in ViewModel.Functions) {
                WrapLayoutFunctions.Children.Add(functionButtonControl);
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            // The whole switch is posted to the main thread. The icon branches post once more, so
            // their icon change runs on a later main-thread pass.
            Device.BeginInvokeOnMainThread(() => {
                ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                switch (e.PropertyName) {
                    case "Functions":
                        RefreshFunctions();
                        break;
                    case "TrackPowerState":
                        if (ToolbarItemTrackPowerState != null) {
                            Device.BeginInvokeOnMainThread(() => {
                                ToolbarItemTrackPowerState.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                                    MaterialDesignIcon.MaterialDesignIconCategory.Device,
                                    (ViewModel.TrackPowerState ? "flash_on" : "flash_off"),
                                    eIconColor.Black
                                );
                            });
                        }
                        break;
                    case "CarAddressHasChanged":
                        // Re-create ToolbarItems
                        toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemDetect);
                        toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemEdit);
                        // At most one of detect and edit is shown. Example: a changed address with
                        // the detect item set shows detect; an unchanged address with
                        // WithToolbarEdit true shows edit; a changed address with no detect item
                        // also falls through to edit when WithToolbarEdit is true.
                        if (ViewModel.CarAddressHasChanged && ToolbarItemDetect != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemDetect);
                        else if (ViewModel.WithToolbarEdit) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemEdit);
                        break;
                    case "IsTesterNem651Enabled":
                        // Refresh view
                        if (ToolbarItemNem651PowerState != null) {
                            Device.BeginInvokeOnMainThread(() => {
                                ToolbarItemNem651PowerState.IconImageSource = SolderaFunctionSymbol.GetSolderaFunctionSymbolIconPath(
                                    3,
                                    ViewModel.IsTesterNem651Enabled,
                                    eIconColor.Black
                                );
                            });
                        }
                        break;
                }
            });
        }

        private void ToolbarItemDetect_Clicked(object sender, System.EventArgs e) {
            // A null or empty CarAddress leads to address detection, and once an address is known,
            // decoder detection runs instead.
            if (String.IsNullOrEmpty(ViewModel.CarAddress)) ViewModel.DetectLocoAddressCommand.Execute(null);
            else ViewModel.DetectLocoDecoderCommand.Execute(null);
        }

        private void ToolbarItemRefresh_Clicked(object sender, System.EventArgs e) {
            ViewModel.DetectLocoAddressCommand.Execute(this);
        }

        private void ToolbarItemEdit_Clicked(object sender, System.EventArgs e) {
            ViewModel.EditCurrentCarDecoderCommand.Execute(this);
            // Marks the page so its next appearance reruns address detection and reloads the
            // function symbols.
            isAfterEdit = true;
        }

        private void ToggleTrackPower_Clicked(object sender, EventArgs e) {
            ViewModel.ToggleTrackPowerState.Execute(null);
        }

        private void ToggleNem651TesterPowerState(object sender, EventArgs e) {
            ViewModel.ToggleTesterNem651StateCommand.Execute(this);
        }
    }
}
