/*
 * Shows the settings view for smart programmers and keeps its toolbar in step with a toolbar list
 * obtained from ToolbarItemsViewModel.GetInstance(). The constructor builds four toolbar items and
 * wires their clicks to view model commands. Items are never added to the page directly, only to
 * that list, and a collection-changed handler copies the list into the page's toolbar. OnAppearing
 * and OnDisappearing attach and detach that handler and set ViewModel.IsLoaded. Property changes
 * on the view model decide which programmer items are listed and how the firmware item's icon is
 * coloured.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingsPspPage : ContentPage
    {
        /// <summary>
        /// Set from the XAML BindingContext cast in the constructor; if the context is another type
        /// this is null and the constructor's PropertyChanged subscription throws.
        /// </summary>
        public ViewModels.Common.SettingsPspViewModel ViewModel { get; private set; }
        public ToolbarItem ToolbarItemFirmwareUpdate { get; private set; }
        public ToolbarItem ToolbarItemWiFiSettings { get; private set; }
        public ToolbarItem ToolbarItemPowerSettings { get; private set; }
        public ToolbarItem ToolbarItemRefresh { get; private set; }
        /// <summary>
        /// Kept in a field so the same delegate instance can be detached in OnDisappearing; a new
        /// lambda there would not match, and the subscription would stay.
        /// </summary>
        private NotifyCollectionChangedEventHandler toolbarItemsChanged;






        protected override void OnAppearing()
        {
            base.OnAppearing();

            // ToolbarItems
            ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();
            // Subscribing before the Add matters: the Add raises CollectionChanged, and the
            // handler then copies the list, Refresh included, into this page's toolbar.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged;
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);

            ViewModel.IsLoaded = true;
        }





        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;

            // ToolbarItems
            ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();
            // The handler is still attached here, so each removal rebuilds this page's toolbar
            // while it is visible. It is detached only after all four items are gone, which leaves
            // the list without this page's items for the next page.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemFirmwareUpdate);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemWiFiSettings);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemPowerSettings);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;

            base.OnDisappearing();
        }





        public SettingsPspPage()
        {
            InitializeComponent();
            ViewModel = BindingContext as ViewModels.Common.SettingsPspViewModel;
            // Texts are looked up by translation key once, at construction, and are not refreshed
            // later.
            ToolbarItemFirmwareUpdate = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.firmwareUpdate") };
            ToolbarItemWiFiSettings = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.wiFiSettings") };
            ToolbarItemPowerSettings = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.powerSettings") };
            ToolbarItemRefresh = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.refresh") };

            // ToolbarItems
            ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();

            // The page toolbar is rebuilt from the shared list on every change while the page is
            // shown (appearing to disappearing), so hidden pages do not take the visible one's items.
            toolbarItemsChanged = delegate (object sender, NotifyCollectionChangedEventArgs e) { if (this.IsVisible) { this.ToolbarItems.Clear(); foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems) { this.ToolbarItems.Add(toolbarItem); }; } };

            ToolbarItemFirmwareUpdate.Clicked += ToolbarItemFirmwareUpdate_Clicked;
            ToolbarItemWiFiSettings.Clicked += ToolbarItemWiFiSettings_Clicked;
            ToolbarItemPowerSettings.Clicked += ToolbarItemPowerSettings_Clicked;
            ToolbarItemRefresh.Clicked += ToolbarItemRefresh_Clicked;








            ViewModel.PropertyChanged += delegate (object sender, PropertyChangedEventArgs e)
            {
                // HasSelectedSolderaSmartProgrammer
                if ((e.PropertyName == "HasSelectedSolderaSmartProgrammer"))
                {
                    // The list edits are posted to the main thread so that they, and the toolbar
                    // rebuild they trigger, run on the UI thread whichever thread raised
                    // PropertyChanged.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        // Removing all three first keeps the list free of duplicates: a repeated
                        // selection still leaves one copy of each, and a cleared selection leaves
                        // none.
                        toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemFirmwareUpdate);
                        toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemWiFiSettings);
                        toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemPowerSettings);

                        if (this.ViewModel.HasSelectedSolderaSmartProgrammer)
                        {
                            // Added in the order firmware, power, Wi-Fi, after whatever is already
                            // listed, such as Refresh.
                            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemFirmwareUpdate);
                            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemPowerSettings);
                            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemWiFiSettings);
                        }
                    });
                }

                // IsFirmwareUpdateAvailable
                else if ((e.PropertyName == "IsFirmwareUpdateAvailable"))
                {
                    // Only the icon colour changes, white when an update is available and lighter
                    // gray otherwise; the item stays listed and clickable either way.
                    if (this.ViewModel.IsFirmwareUpdateAvailable)
                    {
                        this.ToolbarItemFirmwareUpdate.IconImageSource = BrilaTor.Files.MaterialDesignIcon.GetMaterialDesignIconPath(BrilaTor.Files.MaterialDesignIcon.MaterialDesignIconCategory.content, "get_app", BrilaTor.Enums.eIconColor.White);
                    }
                    else
                    {
                        this.ToolbarItemFirmwareUpdate.IconImageSource = BrilaTor.Files.MaterialDesignIcon.GetMaterialDesignIconPath(BrilaTor.Files.MaterialDesignIcon.MaterialDesignIconCategory.content, "get_app", BrilaTor.Enums.eIconColor.LighterGray);
                    }
                }
            };
        }






        void SmartProgrammers_OnItemSelected(Object sender, SelectedItemChangedEventArgs e)
        {
            // Only rows of the programmer view model type change the selection; other items are
            // ignored.
            if (e.SelectedItem is ViewModels.Common.SettingsPspViewModel.SolderaSmartProgrammerViewModel) { this.ViewModel.SelectedSolderaSmartProgrammer = e.SelectedItem as ViewModels.Common.SettingsPspViewModel.SolderaSmartProgrammerViewModel; }
            // Resetting the selection lets the same row be tapped again; the ItemSelected raised
            // by this reset carries a null item, which the type check above skips.
            if (sender is ListView) { (sender as ListView).SelectedItem = null; }
        }





        void ToolbarItemRefresh_Clicked(System.Object sender, EventArgs e)
        {
            // Each toolbar handler runs its view model command with a null parameter.
            ViewModel.RefreshListCommand.Execute(null);
        }





        void ToolbarItemFirmwareUpdate_Clicked(System.Object sender, EventArgs e)
        {
            ViewModel.SmartProgrammerUpdateFirmwareCommand.Execute(null);
        }



        void ToolbarItemPowerSettings_Clicked(System.Object sender, EventArgs e)
        {
            ViewModel.SmartProgrammerEditPowerCommand.Execute(null);
        }



        void ToolbarItemWiFiSettings_Clicked(System.Object sender, EventArgs e)
        {
            ViewModel.SmartProgrammerEditWiFiCommand.Execute(null);
        }
    }
}
