using System;
using System.Threading.Tasks;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class CreateSoundslotFromTemplatePage : ContentPage
	{
		public ToolbarItem ToolbarItemPlay;
		public ToolbarItem ToolbarItemImport;

		public CreateSoundslotFromTemplateViewModel ViewModel { get; private set; }


		protected override void OnSizeAllocated(double width, double height) {
			base.OnSizeAllocated(width, height);
			(Application.Current as App).OnWindowSizeChanged(width, height);
		}

		protected override void OnAppearing() {
			base.OnAppearing();
			Task.Run(async () => await ViewModel.LoadProducts());
			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing() {
			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemPlay);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemImport);
			base.OnDisappearing();
		}


		#region EventHandler
		private void ListViewTemplates_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			if (!(e.SelectedItem is CreateSoundslotFromTemplateViewModel.TemplateViewModel item))
				return;

			ViewModel.SelectedTemplate = item;

			ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemPlay);
			toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemImport);
			toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemPlay);
			toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemImport);
        }
        #endregion

#if __WPF__
        private void page_Loaded(object sender, EventArgs e)
		{
			(Application.Current as App).OnWindowSizeChanged(this.Width, this.Height);
		}

		private void ToolbarItem_Clicked(object sender, EventArgs e)
		{
			this.ViewModel.SoundImportCommand.Execute(null);
		}

		private void ToolbarItemPlay_Clicked(object sender, EventArgs e)
		{ 
			this.ViewModel.SoundPlayCommand.Execute(null);
        }
#endif
    }

}
