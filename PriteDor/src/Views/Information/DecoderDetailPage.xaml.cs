/*
 * Shows decoder details and keeps an update item in the shared toolbar list in step with the view
 * model's DecoderUpdateAvailable flag. The item is added on appearing, re-evaluated on each change
 * of that flag, and removed on disappearing; clicking it runs the view model's update command.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteDor.ViewModels;
using PriteDor.ViewModels.Information;


namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecoderDetailPage : ContentPage
    {
        public ToolbarItem ToolbarItemUpdate;
        public DecoderDetailViewModel ViewModel { get; private set; }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();

            // Checked here as well as in the property handler because the flag may already be true
            // before the page appears.
            if (ViewModel.DecoderUpdateAvailable)
            {
                toolbarItems.ToolbarItems.Add(this.ToolbarItemUpdate);
            }
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            this.ViewModel.IsLoaded = false;
            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();

            toolbarItems.ToolbarItems.Remove(this.ToolbarItemUpdate);
            base.OnDisappearing();
        }

        private void ToolbarItemUpdate_Clicked(object sender, EventArgs e)
        {
            ViewModel.UpdateDecoderCommand.Execute(null);
        }

        /// <summary>
        /// Removing before the conditional add keeps at most one copy of the item in the list,
        /// whatever value the flag changes to; the work is posted to the main thread because the
        /// change may be raised off it.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "DecoderUpdateAvailable")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();
                    toolbarItems.ToolbarItems.Remove(this.ToolbarItemUpdate);
                    if (ViewModel.DecoderUpdateAvailable)
                    {
                        toolbarItems.ToolbarItems.Add(this.ToolbarItemUpdate);
                    }
                });
            }
        }
    }
}
