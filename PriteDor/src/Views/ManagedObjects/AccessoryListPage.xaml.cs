/*
 * Lists accessories and opens an AccessoryItemPage for the one picked. On appearing, the Add and
 * Clear toolbar items go into the collection from ToolbarItemsViewModel.GetInstance(), the list is
 * reloaded and IsLoaded is set. Disappearing reverses the flag and the toolbar items, and the Add
 * and Clear handlers only forward to view model commands.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
	public partial class AccessoryListPage : ContentPage
	{
		ToolbarItem ToolbarItemAddAccessory;
		ToolbarItem ToolbarItemClearAccessories;
		AccessoryListViewModel ViewModel;

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemAddAccessory);
			toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemClearAccessories);

            // Runs on every appearance, so it also runs again after returning from an
            // AccessoryItemPage.
            ViewModel.LoadItemsCommand.Execute(null);
			ViewModel.IsLoaded = true;
		}


		protected override void OnDisappearing() {
			ViewModel.IsLoaded = false;
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemAddAccessory);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemClearAccessories);
			base.OnDisappearing();
		}



		#region EventHandler

		async private void ListViewAccessories_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
            // Clearing the selection below raises this event again with a null item, which this
            // check turns away. Clearing it after the push lets the same accessory be picked
            // again.
            if (!(e.SelectedItem is AccessoryListViewModel.AccessoryItem currentAccessory))
                return;

            await Navigation.PushAsync(new AccessoryItemPage(currentAccessory));
            (sender as ListView).SelectedItem = null;
		}


		private void ToolbarItemAdd_Clicked(object sender, EventArgs e)
		{
			ViewModel.AddAccessoryCommand.Execute(null);
		}

		private void ToolbarItemClear_Clicked(object sender, EventArgs e)
		{
			ViewModel.ClearAccessoriesCommand.Execute(null);
		}
		
        #endregion
    }

}
