/*
 * Binds a NameViewModel built from the object passed in, hides the navigation back button on
 * Android, and keeps IsLoaded true only while the page is shown.
 */
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NamePage : ContentPage
    {

        public NameViewModel ViewModel { get; private set; }

        public NamePage(object currentObject)
        {
            BindingContext = ViewModel = new NameViewModel(currentObject);
            InitializeComponent();
            // On other platforms the default back button stays.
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
