/*
 * Lets the user drive one of several cars from a list. The page shows a button per car, plus a
 * speed slider and function buttons for the current car, and it adds power, add-locomotive and
 * edit items to the shared toolbar while visible. OnAppearing adds the toolbar items, marks the
 * view model loaded and builds the car buttons, attaching a collection listener that
 * OnDisappearing detaches again. When the current car changes, the edit item is re-added or
 * dropped, and the slider is re-ranged to the new car before being bound to it.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Translation;
using PriteDor.Controls;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ThrottleCarsPage : ContentPage {
        /// <summary>
        /// Optional: when null, it is neither added nor refreshed.
        /// </summary>
        public ToolbarItem ToolbarItemTrackPowerState;
        public ToolbarItem ToolbarItemEdit;
        public ToolbarItem ToolbarItemAddLocomotive;
        public ThrottleCarsViewModel ViewModel { get; private set; }

        protected override void OnAppearing() {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            if (ToolbarItemTrackPowerState != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTrackPowerState);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemAddLocomotive);
            // Edit is offered only when a car is selected, and the CurrentCar branch below keeps
            // this in step later on.
            if (ViewModel.HasCurrentCar) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemEdit);

            ViewModel.IsLoaded = true;

            Cars_Init();
        }

        protected override void OnDisappearing() {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemEdit);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemAddLocomotive);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTrackPowerState);
            ViewModel.Cars.CollectionChanged -= ViewModel_Cars_CollectionChanged;

            ViewModel.IsLoaded = false;

            // Here the base call comes last, after the toolbar items and the collection listener
            // have been removed.
            base.OnDisappearing();
        }

        /// <summary>
        /// Rebuilds every car button from the view model, then rebuilds them all again on each
        /// later change to the list while the page is shown.
        /// </summary>
        private void Cars_Init() {
            StackLayoutCars.Children.Clear();
            foreach (ThrottleCarsViewModel.CarButtonViewModel car in ViewModel.Cars) {
                AddCarButton(car);
            }
            
            // OnDisappearing detaches the handler again, so one change rebuilds the list once.
            ViewModel.Cars.CollectionChanged += ViewModel_Cars_CollectionChanged;
        }

        /// <summary>
        /// Clears the function buttons first so old ones never remain. With no current car the area
        /// stays empty and the slider binding is left untouched.
        /// </summary>
        private void ViewModel_CurrentCarPropertyChanged(object sender, EventArgs e) {
            WrapLayoutFunctions.Children.Clear();

            if (ViewModel.CurrentCar != null) {
                SliderCurrentCarSpeed.BindingContext = ViewModel.CurrentCar;
                foreach (FunctionButtonControl functionButtonControl in ViewModel.CurrentCar.Functions) {
                    WrapLayoutFunctions.Children.Add(functionButtonControl);
                }
            }
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            switch (e.PropertyName) {
                case "CurrentCar":
                    ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                    // Removing before adding keeps the edit item in the toolbar at most once,
                    // whatever state it was in before.
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemEdit);
                    if (ViewModel.HasCurrentCar) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemEdit);

                    // Detached first, so the value and range writes below happen while the slider
                    // is bound to no car.
                    SliderCurrentCarSpeed.BindingContext = null;
                    // Without a car the slider stays detached.
                    if (ViewModel.CurrentCar == null) break;
                    // The range and value changes are grouped in one batch and applied together at
                    // BatchCommit.
                    SliderCurrentCarSpeed.BatchBegin();
                    // Value drops to Minimum before Maximum changes, so lowering the range never
                    // has to coerce the old car's value, and the new Speed is written last.
                    // Example: leaving a car at 100 of 126 for one at 10 of 28 goes to 0, then
                    // maximum 28, then 10.
                    SliderCurrentCarSpeed.Value = SliderCurrentCarSpeed.Minimum;
                    SliderCurrentCarSpeed.Maximum = ViewModel.CurrentCar.SpeedMaximum;
                    SliderCurrentCarSpeed.Value = ViewModel.CurrentCar.Speed;
                    SliderCurrentCarSpeed.BatchCommit();
                    SliderCurrentCarSpeed.BindingContext = ViewModel.CurrentCar;
                    break;
                case "TrackPowerState":
                    // Refresh view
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
            }
        }

        private void ToolbarItemEdit_Clicked(object sender, EventArgs e) {
            ViewModel.EditCurrentCarDecoderCommand.Execute(this);
        }

        private void ToggleTrackPower_Clicked(object sender, EventArgs e) {
            ViewModel.ToggleTrackPowerState.Execute(null);
        }

        private async void ToolbarItemAddLocomotive_Clicked(object sender, EventArgs e) {
            ViewModel.AddLocomotiveCommand.Execute(this);
        }

        /// <summary>
        /// The full rebuild that Cars_Init attaches while the page is shown.
        /// </summary>
        private void ViewModel_Cars_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e) {
            // Ignores what the event reports. Any add, remove or move clears all buttons and
            // recreates one per car, so three cars plus one added gives four new buttons.
            StackLayoutCars.Children.Clear();
            foreach (ThrottleCarsViewModel.CarButtonViewModel car in ViewModel.Cars) {
                AddCarButton(car);
            }
        }
    }
}
