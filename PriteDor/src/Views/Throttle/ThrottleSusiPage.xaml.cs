/*
 * Shows SUSI function keys and one power toolbar item per controller, kept in a dictionary keyed
 * by controller. Every item is added on appearing and removed on disappearing, and the function
 * buttons are rebuilt on each appearance. When IsSusiEnabled changes, either the item under key 1
 * simply follows the flag, or, when that key is absent, only the selected device's item can show
 * power on and all the others show off.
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
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThrottleSusiPage : ContentPage {
        public Dictionary<object, ToolbarItem> ToolbarItemsSusiPowerState; //SUSI ON off buttons for alternative controllers
        public ThrottleSusiViewModel ViewModel { get; private set; }

        protected override void OnAppearing() {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Every value is added, so the dictionary must be filled before the page first
            // appears.
            foreach (ToolbarItem toolbarItem in ToolbarItemsSusiPowerState.Values) {
                toolbarItemsViewModel.ToolbarItems.Add(toolbarItem);
            }

            ViewModel.IsLoaded = true;

            // Load function keys
            WrapLayoutFunctions.Children.Clear();
            // The layout is cleared just before, so each appearance replaces the buttons instead
            // of appending another set.
            foreach (FunctionButtonControl functionButtonControl in ViewModel.Functions) {
                WrapLayoutFunctions.Children.Add(functionButtonControl);
            }
        }

        protected override void OnDisappearing() {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            foreach (ToolbarItem toolbarItem in ToolbarItemsSusiPowerState.Values) {
                toolbarItemsViewModel.ToolbarItems.Remove(toolbarItem);
            }

            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "IsSusiEnabled") {
                Device.BeginInvokeOnMainThread(() => {
                    // The key is matched by Equals against a boxed int, so only an int 1 key takes
                    // this branch. A key of another type, such as the string "1", goes to the
                    // per-device branch.
                    if (ToolbarItemsSusiPowerState.ContainsKey(1)) { // on a SusiPad the SUSI file can already identify Susi for the key
                        ToolbarItemsSusiPowerState[1].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                        MaterialDesignIcon.MaterialDesignIconCategory.Device,
                        (ViewModel.IsSusiEnabled ? "flash_on" : "flash_off"),
                        eIconColor.Black
                        );
                    } else { //a usb device has no susi file and needs to be defined
                        // Example: with keys A and B, B selected and SUSI enabled, B shows
                        // flash_on and A shows flash_off. With SUSI disabled both show off, and
                        // with no selected device every item shows off.
                        KeyValuePair<object, string>? susiSelectedDevice = ViewModel.Susi.SusiSelectedDevice;
                        foreach(var device in ToolbarItemsSusiPowerState.Keys) {
                            if (susiSelectedDevice != null) {
                                if (susiSelectedDevice.Value.Key.Equals(device)) {
                                    ToolbarItemsSusiPowerState[device].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                                        MaterialDesignIcon.MaterialDesignIconCategory.Device,
                                        (ViewModel.IsSusiEnabled ? "flash_on" : "flash_off"),
                                        eIconColor.Black
                                        );
                                } else {
                                    ToolbarItemsSusiPowerState[device].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                                        MaterialDesignIcon.MaterialDesignIconCategory.Device,
                                        ("flash_off"),
                                        eIconColor.Black
                                        );
                                }
                            } else {
                                ToolbarItemsSusiPowerState[device].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(
                                        MaterialDesignIcon.MaterialDesignIconCategory.Device,
                                        ("flash_off"),
                                        eIconColor.Black
                                        );
                            }
                        }
                    }
                });
            }
        }
        /// <summary>
        /// Passes the page as the command parameter. Icons change only through the IsSusiEnabled
        /// handler above.
        /// </summary>
        private void ToggleSusiPowerState(object sender, EventArgs e) {
            ViewModel.ToggleSusiStateCommand.Execute(this);
        }
    }
}
