/*
 * Binds a SusiProtocolViewModel built from the object passed in, hides the back button on Android,
 * and keeps IsLoaded true from appearing until disappearing.
 */
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SusiProtocolPage : ContentPage
    {
        public SusiProtocolViewModel ViewModel { get; private set; }

        public SusiProtocolPage(object currentObject)
        {
            BindingContext = ViewModel = new SusiProtocolViewModel(currentObject);
            InitializeComponent();
            // The back button is hidden only on Android; other platforms keep it.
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
