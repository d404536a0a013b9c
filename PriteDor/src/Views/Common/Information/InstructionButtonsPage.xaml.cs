/*
 * Shows the button instruction page and ties its view model's IsLoaded flag to visibility: true
 * while the page is shown, false once it disappears.
 */
using PriteDor.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common.Information
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstructionButtonsPage : ContentPage
    {
        public InstructionButtonsViewModel ViewModel { get; private set; }

        public InstructionButtonsPage()
        {
            // Set before InitializeComponent so that XAML bindings resolve against the view model
            // from the start.
            BindingContext = ViewModel = new InstructionButtonsViewModel();
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasBackButton(this, false);
            }
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Set after base.OnAppearing, whereas OnDisappearing clears it before calling the
            // base.
            ViewModel.IsLoaded = true;
        }


        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
    }
}
