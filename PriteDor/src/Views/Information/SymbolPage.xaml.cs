/*
 * Binds a SymbolViewModel built from the object passed in, hides the back button on Android, and
 * keeps IsLoaded true only while the page is shown.
 */
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SymbolPage : ContentPage
    {
        public SymbolViewModel ViewModel { get; private set; }

        public SymbolPage(object currentObject)
        {
            BindingContext = ViewModel = new SymbolViewModel(currentObject);
            InitializeComponent();
            // Only Android hides the back button; elsewhere the default one stays.
            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasBackButton(this, false);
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
