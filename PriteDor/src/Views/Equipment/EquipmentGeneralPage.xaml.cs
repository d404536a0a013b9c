/*
 * Page that shows a GeneralViewModel for the given object and toggles its IsLoaded flag as the
 * page appears and disappears. Choosing a blink generator from the list opens its own page.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Equipment;

namespace PriteDor.Views.Equipment
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class EquipmentGeneralPage : ContentPage
	{
		public GeneralViewModel ViewModel { get; private set; }

		public EquipmentGeneralPage(object currentObject)
		{
			BindingContext = ViewModel = new GeneralViewModel(currentObject);
			InitializeComponent();
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			ViewModel.IsLoaded = true;
		}

		protected override void OnDisappearing()
		{
			ViewModel.IsLoaded = false;
			base.OnDisappearing();
		}

		/// <summary>
		/// Opens the page of the chosen blink generator, then clears the selection so the same row
		/// can be picked again. Clearing raises this handler once more with a null item, which the
		/// type test ignores.
		/// </summary>
		private void ListViewExtendedBlinkGenerator_ItemSelected(object sender, SelectedItemChangedEventArgs e)
		{
			ExtendedBlinkGeneratorViewModel extendedBlinkGeneratorViewModel = e.SelectedItem as ExtendedBlinkGeneratorViewModel;
			if (extendedBlinkGeneratorViewModel != null)
			{
				Navigation.PushAsync(new ExtendedBlinkGeneratorPage(extendedBlinkGeneratorViewModel));
			}
			(sender as ListView).SelectedItem = null;
		}
	}
}
