/*
 * Edits one accessory item. While the page is visible, its optional Next and Delete toolbar items
 * are placed in the collection from ToolbarItemsViewModel.GetInstance() and the item's IsLoaded
 * flag is true; both are undone when the page disappears. Leaving by Back or Next ends the edit.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.ManagedObjects;
using Xamarin.Forms;

namespace PriteDor.Views.ManagedObjects
{
	public partial class AccessoryItemPage : ContentPage
	{
		public AccessoryListViewModel.AccessoryItem ViewModel { get; private set; }

		public ToolbarItem ToolbarItemNext { get; private set; }
		public ToolbarItem ToolbarItemDelete { get; private set; }


		protected override void OnAppearing() {
			base.OnAppearing();
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			// Either toolbar item may be null, so only the ones that exist are added, Delete
			// before Next.
			if (ToolbarItemDelete != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemDelete);

			if (ToolbarItemNext != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNext);

			ViewModel.IsLoaded = true;

		}


		protected override void OnDisappearing() {
			ViewModel.IsLoaded = false;
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemDelete);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNext);
			base.OnDisappearing();
		}


		/// <summary>
		/// An accessory still marked new is deleted rather than kept, any other has its edits
		/// stored. The base result then decides whether navigation goes ahead.
		/// </summary>
		protected override bool OnBackButtonPressed() {
			if (ViewModel.IsNew)
				ViewModel.Accessory.Delete();
			else
				ViewModel.Accessory.StoreChanges();

			return base.OnBackButtonPressed();
		}


		#region EventHandler
		async private void ButtonNext_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.Accessory.StoreChanges();
			// With no modal page open, the page is popped from the normal stack; otherwise the top
			// modal page is popped.
			if (Application.Current.MainPage.Navigation.ModalStack.Count == 0)
				await Application.Current.MainPage.Navigation.PopAsync();
			else
				await Application.Current.MainPage.Navigation.PopModalAsync();
		}

		private void ButtonDelete_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.DeleteCommand.Execute(null);
		}
        #endregion
    }

}
