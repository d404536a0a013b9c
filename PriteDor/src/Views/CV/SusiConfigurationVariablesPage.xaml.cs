/*
 * Builds a configuration-variables page whose toolbar items toggle SUSI power, read all CVs and
 * write changed CVs through commands on a fresh view model. The page lends these items to the
 * shared ToolbarItemsViewModel singleton only while it is shown: OnAppearing adds them and sets
 * IsLoaded, and OnDisappearing removes them, clears IsLoaded and sets IsSusiEnabled false on the
 * current object. The constructor must create the view model before building the items, because
 * each item takes its command from it. A PropertyChanged handler on the view model's current
 * object redraws the power icons on the main thread.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.ViewModels;
using PriteDor.ViewModels.CV;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SusiConfigurationVariablesPage : ContentPage
    {
        public ToolbarItem ToolbarItemRead;
        public ToolbarItem ToolbarItemWrite;
        /// <summary>
        /// Power-toggle items keyed by object. The constructor adds a single entry under key 1; the
        /// handler also covers a map whose keys are matched against the selected device's key.
        /// </summary>
        public Dictionary<Object, ToolbarItem> ToolbarItemsSusiPowerState;

        //non-persistent viewmodel
        public SusiConfigurationVariableViewModel ViewModel
        {
            get;
            private set;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsVM = ToolbarItemsViewModel.GetInstance();
            foreach (ToolbarItem ti in ToolbarItemsSusiPowerState.Values)
            {
                toolbarItemsVM.ToolbarItems.Add(ti);
            }

            toolbarItemsVM.ToolbarItems.Add(ToolbarItemRead);
            toolbarItemsVM.ToolbarItems.Add(ToolbarItemWrite);

            // Set only after every item is in the shared list.
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.CurrentObject.IsSusiEnabled = false;
            ToolbarItemsViewModel toolbarItemsVM = ToolbarItemsViewModel.GetInstance();
            foreach (ToolbarItem ti in ToolbarItemsSusiPowerState.Values)
            {
                toolbarItemsVM.ToolbarItems.Remove(ti);
            }

            toolbarItemsVM.ToolbarItems.Remove(ToolbarItemRead);
            toolbarItemsVM.ToolbarItems.Remove(ToolbarItemWrite);

            ViewModel.IsLoaded = false;

            // Base is called last, after this page's items have left the shared list.
            base.OnDisappearing();
        }

        public SusiConfigurationVariablesPage()
        {
            // Set before InitializeComponent so the XAML bindings find the view model at once, and
            // before the items below read its commands.
            BindingContext = ViewModel = new SusiConfigurationVariableViewModel();
            InitializeComponent();

            // Each item runs its command when clicked; a Clicked handler running it too would
            // run it twice and so toggle SUSI power back.
            // The starting icon reflects the SUSI state at construction. Later changes are picked
            // up by ViewModel_PropertyChanged.
            ToolbarItemsSusiPowerState = new Dictionary<object, ToolbarItem> { { 1, new ToolbarItem { Order = ToolbarItemOrder.Primary, Text = "Enable SUSI Power on Device", Command = ViewModel.ToggleSusiStateCommand, CommandParameter = this, IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, (ViewModel.IsSusiEnabled ? "flash_on" : "flash_off"), eIconColor.Gray) } } };

            // Unlike the power item, the read and write items pass no CommandParameter.
            ToolbarItemRead = new ToolbarItem { Order = ToolbarItemOrder.Primary, Text = "Read All CVs from Device", Command = this.ViewModel.ReadCvCommand, IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "cloud_download", eIconColor.Gray) };

            ToolbarItemWrite = new ToolbarItem { Order = ToolbarItemOrder.Primary, Text = "Write Changed CVs to Device", Command = this.ViewModel.WriteCvCommand, IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "cloud_upload", eIconColor.Gray) };

            // The handler listens on CurrentObject, not on the view model itself, so only that
            // object's property changes refresh the icons.
            ViewModel.CurrentObject.PropertyChanged += ViewModel_PropertyChanged;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only changes to IsSusiEnabled affect the icons; other property names are ignored.
            if (e.PropertyName == "IsSusiEnabled")
            {
                // The icon is changed on the UI thread, since the event can be raised off it.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(() =>
                {
                    // With the single key-1 entry, that one icon follows ViewModel.IsSusiEnabled.
                    if (ToolbarItemsSusiPowerState.ContainsKey(1))
                    {
                        ToolbarItemsSusiPowerState[1].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, (ViewModel.IsSusiEnabled ? "flash_on" : "flash_off"), eIconColor.Gray);
                    }
                    else
                    {
                        // Per-device case: only the item whose key equals the selected device's
                        // key shows the current state, and every other item shows flash_off. For
                        // example, with keys A and B, B selected and SUSI enabled, B gets flash_on
                        // and A gets flash_off. With no selected device, all items get flash_off.
                        var selDev = ViewModel.CurrentObject.SusiSelectedDevice;
                        foreach (var key in ToolbarItemsSusiPowerState.Keys)
                        {
                            if (selDev != null)
                            {
                                if (selDev.Value.Key.Equals(key))
                                {
                                    ToolbarItemsSusiPowerState[key].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, (ViewModel.IsSusiEnabled ? "flash_on" : "flash_off"), eIconColor.Gray);
                                }
                                else
                                {
                                    ToolbarItemsSusiPowerState[key].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "flash_off", eIconColor.Gray);
                                }
                            }
                            else
                            {
                                ToolbarItemsSusiPowerState[key].IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "flash_off", eIconColor.Gray);
                            }
                        }
                    }
                });
            }
        }
    }
}
