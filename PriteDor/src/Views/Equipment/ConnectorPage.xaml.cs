/*
 * Page that shows a ConnectorViewModel for a given object and connector, and raises the view
 * model's IsLoaded flag only while the page is visible.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Equipment;
using BrilaTor.Enums;

namespace PriteDor.Views.Equipment
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ConnectorPage : ContentPage
	{
		public ConnectorViewModel ViewModel { get; private set; }

		public ConnectorPage(object currentObject, eConnectorPhysical connectorName = null)
		{
			// A missing connector falls back to eConnectorPhysical.None, so the view model always
			// receives one.
			if (connectorName == null)
			{
				connectorName = eConnectorPhysical.None;
			}
			// The binding context is set before InitializeComponent builds the XAML controls.
			BindingContext = ViewModel = new ConnectorViewModel(currentObject, connectorName);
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
	}
}
