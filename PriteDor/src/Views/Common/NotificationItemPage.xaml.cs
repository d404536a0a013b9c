/*
 * Shows one notification through the view model handed in by the list page. Its IsLoaded is true
 * only while the page is on screen.
 */
using PriteDor.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationItemPage : ContentPage
    {
        public NotificationViewModel.NotificationItemViewModel ViewModel { get; }

        public NotificationItemPage(NotificationViewModel.NotificationItemViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = ViewModel = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // Cleared before base.OnDisappearing, mirroring OnAppearing, which sets it after the
            // base call.
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
    }
}
