/*
 * Adds this page's Next item to the shared toolbar list held by ToolbarItemsViewModel while the
 * page is on screen, and runs the view model's NextCommand when that item is clicked.
 */
using PriteDor.ViewModels;

using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.ManagedObjects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddAccessoryPage : ContentPage
    {
        public ViewModels.ManagedObjects.AddAccessoryViewModel ViewModel { get; private set; }

        private ToolbarItem ToolbarItemNext;
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(this.ToolbarItemNext);
            this.ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // Takes back the item added in OnAppearing, so the shared list does not keep this
            // page's Next item once the page is left.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(this.ToolbarItemNext);
            base.OnDisappearing();
        }

        private void ToolbarItemNext_Clicked(object sender, EventArgs e)
        {
            // The command gets no parameter.
            this.ViewModel.NextCommand.Execute(null);
        }
    }
}
