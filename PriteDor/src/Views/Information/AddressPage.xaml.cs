/*
 * Shows an address view model built from whatever object the caller passes, and marks that model
 * loaded only while the page is on screen.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using PriteDor.ViewModels.Information;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AddressPage : ContentPage
    {
        public AddressViewModel ViewModel { get; private set; }
        public AddressPage(object currentObject)
        {
            // The view model is set as binding context before InitializeComponent, so XAML
            // bindings resolve against it from the start.
            this.BindingContext = this.ViewModel = new AddressViewModel(currentObject);

            InitializeComponent();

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
