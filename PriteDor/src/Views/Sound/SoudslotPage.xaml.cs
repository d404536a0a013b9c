/*
 * Shows one sound slot. While the page is visible, its optional Replace and Trigger toolbar items
 * sit in the collection from ToolbarItemsViewModel.GetInstance(), and the view model's IsLoaded
 * flag follows the same visibility. Both toolbar handlers execute the matching view model command
 * with a null parameter.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class SoudslotPage : ContentPage
	{
		public ToolbarItem ToolbarItemTriggerFunctionKey;
		public ToolbarItem ToolbarItemReplaceSoundslot;

		public SoundslotViewModel ViewModel { get; private set; }

		protected override void OnAppearing() {
			base.OnAppearing();

			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			// Either item may be null, so only the existing ones are added, Replace before
			// Trigger.
			if (ToolbarItemReplaceSoundslot != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemReplaceSoundslot);

			if (ToolbarItemTriggerFunctionKey != null)
				toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTriggerFunctionKey);

			ViewModel.IsLoaded = true;
		}


		protected override void OnDisappearing() {
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemReplaceSoundslot);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTriggerFunctionKey);

			// Cleared only after the toolbar items are taken back out.
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}


		#region EventHandler

		private void ToolbarItemTriggerFunctionKey_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.RunSoundOnLocomotiveCommand.Execute(null);
        }

		private void ToolbarItemReplaceSoundslot_Clicked(object sender, EventArgs e)
		{
			ViewModel.ReplaceSoundslotCommand.Execute(null);
		}
        #endregion
    }

}
