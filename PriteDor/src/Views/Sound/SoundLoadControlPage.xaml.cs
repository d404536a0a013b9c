/*
 * Hosts the load-control view model. While the page is visible, its optional TestDrive and Reset
 * toolbar items sit in the collection from ToolbarItemsViewModel.GetInstance(), and IsLoaded is
 * true. The handlers run StartLoadControlTestDriveCommand or
 * ResetLoadControlToFactorySettingsCommand with a null parameter.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class SoundLoadControlPage : ContentPage
	{
		/// <summary>
		/// Get-only, so it can be assigned only in a constructor or initializer.
		/// </summary>
		public SoundLoadControlViewModel ViewModel { get; }

		public ToolbarItem ToolbarItemTestDrive;
		public ToolbarItem ToolbarItemReset;


		protected override void OnAppearing() {
			base.OnAppearing();

			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			// Null items are skipped; TestDrive is added before Reset.
			if(ToolbarItemTestDrive != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTestDrive);

			if (ToolbarItemReset != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemReset);

			ViewModel.IsLoaded = true;
		}


		protected override void OnDisappearing() {
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTestDrive);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemReset);

			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}


		#region EventHandler

		private void ToolbarItemTestDrive_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.StartLoadControlTestDriveCommand.Execute(null);
		}

		private void ToolbarItemReset_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.ResetLoadControlToFactorySettingsCommand.Execute(null);
		}

        #endregion
    }

}
