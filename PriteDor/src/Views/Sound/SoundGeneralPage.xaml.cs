/*
 * Shows general sound data for the given object through a GeneralViewModel whose IsLoaded flag
 * tracks whether the page is visible.
 */
using PriteDor.ViewModels.Sound;
using Xamarin.Forms;

namespace PriteDor.Views.Sound
{
	public partial class SoundGeneralPage : ContentPage
	{
		public GeneralViewModel ViewModel { get; private set; }

		public SoundGeneralPage(object currentObject) {
			// Set before InitializeComponent, so the XAML bindings find this view model as the
			// controls are built.
			BindingContext = ViewModel = new GeneralViewModel(currentObject);
            InitializeComponent();
        }

		protected override void OnAppearing() {
			base.OnAppearing();
			ViewModel.IsLoaded = true;
		}

        
		protected override void OnDisappearing() {
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}
	}

}
