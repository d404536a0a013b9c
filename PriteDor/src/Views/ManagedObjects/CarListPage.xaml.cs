/*
 * Lists cars from its view model, reloads them each time the page appears, and contributes two
 * toolbar items to a shared toolbar list between appearing and disappearing. Selecting a row opens
 * a CarItemPage for that car, while the toolbar items run the view model's add and clear commands.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteDor.ViewModels;
using PriteDor.ViewModels.ManagedObjects;

namespace PriteDor.Views.ManagedObjects
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CarListPage : ContentPage
    {
        private CarListViewModel ViewModel;

        private ToolbarItem ToolbarItemAddLocomotive;
        private ToolbarItem ToolbarItemClearLocomotives;

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();
            toolbarItems.ToolbarItems.Add(this.ToolbarItemAddLocomotive);
            toolbarItems.ToolbarItems.Add(this.ToolbarItemClearLocomotives);
            // Loading runs on every appearance, so returning from a CarItemPage reloads the items.
            this.ViewModel.LoadItemsCommand.Execute(null);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            this.ViewModel.IsLoaded = false;
            ToolbarItemsViewModel toolbarItems = ToolbarItemsViewModel.GetInstance();
            toolbarItems.ToolbarItems.Remove(this.ToolbarItemAddLocomotive);
            toolbarItems.ToolbarItems.Remove(this.ToolbarItemClearLocomotives);
            base.OnDisappearing();
        }
        /// <summary>
        /// Any selection that is not a CarItem, including the null raised when the selection is
        /// cleared below, returns early; clearing after navigation lets the same car be picked
        /// again.
        /// </summary>
        private async void ListViewCars_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            CarListViewModel.CarItem item = e.SelectedItem as CarListViewModel.CarItem;

            if (item == null)
                return;

            await this.Navigation.PushAsync(new CarItemPage(item));
            (sender as ListView).SelectedItem = null;
        }
        private void ToolbarItemAddLocomotive_Clicked(object sender, EventArgs e)
        {
            this.ViewModel.AddLocomotiveCommand.Execute(null);
        }

        private void ToolbarItemClearLocomotives_Clicked(object sender, EventArgs e)
        {
            this.ViewModel.ClearLocomotivesCommand.Execute(null);
        }
    }
}
