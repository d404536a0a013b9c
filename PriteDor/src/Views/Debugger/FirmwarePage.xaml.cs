/*
 * Shows firmware versions and adds or removes this page's update actions in the shared toolbar
 * collection held by ToolbarItemsViewModel.GetInstance(). On appearing it adds the
 * check-for-update item, marks the view model loaded, and shows the install item only when the
 * available and current versions differ. On disappearing it removes both items and clears the
 * loaded flag. A change to the current version repeats the install check on the main thread. While
 * the page is visible, each change to the shared collection is copied into this page's own
 * ToolbarItems.
 */
using PriteDor.ViewModels;
using PriteDor.ViewModels.Debugger;

using System.Collections.Specialized;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Debugger
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwarePage : ContentPage
    {
        public FirmwareViewModel ViewModel { get; private set; }
        public ToolbarItem ToolbarCheckForUpdate;
        public ToolbarItem ToolbarInstallUpdate;

        /// <summary>
        /// Removing the install item before the check keeps it from being added twice when this
        /// runs again after a version change.
        /// </summary>
        private void CheckUpdateButton()
        {
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarInstallUpdate);

            // String-style equality: any difference between available and current, not only a
            // newer available version, shows the install item.
            if (!ViewModel.Firmware1AvailableVersion.Equals(ViewModel.Firmware1CurrentVersion))
            {
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarInstallUpdate);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarCheckForUpdate);
            ViewModel.IsLoaded = true;
            CheckUpdateButton();
        }

        protected override void OnDisappearing()
        {
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarCheckForUpdate);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarInstallUpdate);
            ViewModel.IsLoaded = false;

            base.OnDisappearing();
        }

        private void ToolbarItemStart_Clicked(object sender, System.EventArgs e) => ViewModel.CheckForUpdateCommand.Execute(true);

        private void ToolbarItemInstall_Clicked(object sender, System.EventArgs e) => ViewModel.InstallUpdateCommand.Execute(true);

        /// <summary>
        /// Matches on the property name string, so renaming Firmware1CurrentVersion in the view
        /// model silently stops this update.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals("Firmware1CurrentVersion"))
            {
                // Property changes may be raised off the UI thread, and toolbar changes have to
                // run on the main thread.
                Device.BeginInvokeOnMainThread(() => CheckUpdateButton());
            }
        }
        private void Toolbar_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (IsVisible)
            {
                var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                // The page's items are rebuilt in full from the shared collection, so their order
                // always follows it whatever kind of change was raised.
                ToolbarItems.Clear();
                foreach (ToolbarItem item in toolbarItemsViewModel.ToolbarItems)
                {
                    ToolbarItems.Add(item);
                }
            }
        }
    }
}
