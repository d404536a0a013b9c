/*
 * Puts the reset actions into the shared ToolbarItemsViewModel list while the page is shown and
 * forwards their clicks to the DecoderResetViewModel commands. On appearing, the overwrite item is
 * added only when it is set, and the reset item is always added. Both are removed on disappearing.
 * A property-change handler switches the reset icon between the primary and grey color as
 * IsOptionChecked changes.
 */
using System;
using System.ComponentModel;
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecoderResetPage : ContentPage
    {
        public DecoderResetViewModel ViewModel { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The overwrite item can be null, so it is added only when set.
            if (ToolbarItemOverwriteFactorySettings != null)
            {
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemOverwriteFactorySettings);
            }
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemExecuteReset);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;

            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemExecuteReset);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemOverwriteFactorySettings);

            base.OnDisappearing();
        }

        public ToolbarItem ToolbarItemExecuteReset
        {
            get;
            private set;
        }

        public ToolbarItem ToolbarItemOverwriteFactorySettings
        {
            get;
            private set;
        }

        private void ToolbarItemExecuteReset_Clicked(object sender, EventArgs e)
        {
            ViewModel.ExecuteResetCommand.Execute(null);
        }

        /// <summary>
        /// This handler overwrites the factory settings rather than running the reset.
        /// </summary>
        private void ToolbarItemOverwriteFactorySettings_Clicked(object sender, EventArgs e)
        {
            ViewModel.OverwriteFactorySettingsCommand.Execute(null);
        }

        private void This_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only IsOptionChecked changes matter; nameof keeps the compared name in step with the
            // property if it is renamed.
            if (e.PropertyName.Equals(nameof(ViewModel.IsOptionChecked)))
            {
                // Marshalled so the toolbar icon is changed on the UI thread, whatever thread
                // raised the event.
                Device.BeginInvokeOnMainThread(() =>
                {
                    // Only an exact true gives the primary color; false, or any other value, gives
                    // grey.
                    if (ViewModel.IsOptionChecked == true)
                        ToolbarItemExecuteReset.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "replay", eIconColor.Primary);
                    else ToolbarItemExecuteReset.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "replay", eIconColor.Grey);
                });
            }
        }
    }
}
