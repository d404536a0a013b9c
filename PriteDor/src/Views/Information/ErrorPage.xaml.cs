/*
 * Shows the error log and adds a reset button to a shared toolbar only while the page is visible.
 * Pressing that button runs the view model's clear-log command off the UI thread.
 */
using System;
using System.Threading.Tasks;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ErrorPage : ContentPage
    {
        public ToolbarItem ToolbarItemResetErrorLog;

        public ErrorLogViewModel ViewModel { get; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The toolbar list is shared through a single instance, so this add must be matched by
            // the remove in OnDisappearing.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemResetErrorLog);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemResetErrorLog);
            // Shown again, the page reads the log again.
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
        private void ToolbarItemResetErrorLog_Clicked(Object sender, EventArgs e) =>
        new Command(async () =>
        {
            // Task.Run runs the clear command on a thread-pool thread. The argument passed to the
            // outer Command is not used by its lambda.
            await Task.Run(() => ViewModel.ClearErrorLogCommand.Execute(null));
        }).Execute(true);

    }
}
