using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class CreateSoundslotFromMicrophonePage : ContentPage
	{
		public ToolbarItem ToolbarItemPlay;
		public ToolbarItem ToolbarItemImport;

		public CreateSoundslotFromMicrophoneViewModel ViewModel { get; private set; }


		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);
			(Application.Current as App).OnWindowSizeChanged(width, height);
		}

		protected override void OnAppearing() {
			base.OnAppearing();
			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing() {
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemPlay);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemImport);
			base.OnDisappearing();
		}

#if __WPF__
		private void page_Loaded(object sender, EventArgs e)
		{
			(Application.Current as App).OnWindowSizeChanged(this.Width, this.Height);
		}

		private void ToolbarItem_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.SoundImportCommand.Execute(null);
		}
#endif
	}

}
