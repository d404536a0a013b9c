using System;
using System.Threading;

using PriteDor.Interfaces.Project.Sound;
using PriteDor.ViewModels.Sound;

using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class SoundfilesPage : ContentPage
	{
		public SoundfilesViewModel ViewModel { get; private set; }


		public SoundfilesPage(object currentObject) {
			BindingContext = ViewModel = new SoundfilesViewModel(currentObject);
			InitializeComponent();

			Appearing += (sender, e) =>
			{
				if (this.ViewModel.Files.Count == 0)
					this.ViewModel.LoadFilesCommand.Execute(null);
			};
        }

        protected override void OnAppearing() {
			base.OnAppearing();
			ViewModel.IsLoaded = true;
		}


#region EventHandler

		private void ListViewFiles_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
		}

		private async void ButtonPlay_Clicked(object sender, EventArgs e)
		{
			Color color = (sender as Button).BackgroundColor;
			(sender as Button).BackgroundColor = Color.Red;
			await ((sender as Button).BindingContext as ISoundfile).Play(CancellationToken.None);
			(sender as Button).BackgroundColor = color;
        }
#endregion

#if __WPF__
		private void page_Loaded(object sender, EventArgs e)
		{
			if (this.ViewModel.Files.Count == 0)
				this.ViewModel.LoadFilesCommand.Execute(null);
		}

#endif
	}

}
