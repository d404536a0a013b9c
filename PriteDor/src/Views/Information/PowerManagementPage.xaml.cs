/*
 * Binds a PowerManagementViewModel built from the IPowerManagement passed in, removes the
 * navigation back button on Android, and sets IsLoaded on appearing and clears it on disappearing.
 */
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PowerManagementPage : ContentPage
    {
        public PowerManagementViewModel ViewModel { get; private set; }

        public PowerManagementPage(IPowerManagement currentObject)
        {
            BindingContext = ViewModel = new PowerManagementViewModel(currentObject);
            InitializeComponent();
            // Only Android loses the back button; other platforms keep the default one.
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
