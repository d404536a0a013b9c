/*
 * Hosts the protocol configuration view model for a command station configuration object, passing
 * along which configuration view to show, and toggles the model's IsLoaded flag as the page
 * appears and disappears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteDor.ViewModels;
using PriteDor.ViewModels.Information;
using PriteDor.Interfaces.CommandStation;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommandStationProtocolConfigurationPage : ContentPage
    {
        public CommandStationProtocolConfigurationViewModel ViewModel { get; private set; }
        /// <summary>
        /// configurationView defaults to All when the caller does not narrow what the view model
        /// presents.
        /// </summary>
        public CommandStationProtocolConfigurationPage(IProtocolConfiguration currentObject,
            CommandStationProtocolConfigurationViewModel.eConfigurationView configurationView = CommandStationProtocolConfigurationViewModel.eConfigurationView.All)
        {
            this.BindingContext = this.ViewModel = new CommandStationProtocolConfigurationViewModel(currentObject, configurationView);

            InitializeComponent();

            // On Android the navigation bar's back button is hidden for this page; other platforms
            // keep the default.
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasBackButton(this, false);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            this.ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

    }
}
