/*
 * Shows the programmers listed by the view model that was passed in, and connects to the one
 * tapped. The view model's IsLoaded is true only between OnAppearing and OnDisappearing.
 */
using PriteDor.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConnectSolderaSmartProgrammerPage : ContentPage
    {
        public ConnectSolderaSmartProgrammerViewModel ViewModel { get; }

        public ConnectSolderaSmartProgrammerPage(ConnectSolderaSmartProgrammerViewModel viewModel)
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
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        void ListViewSolderaSmartProgrammers_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // A cleared selection arrives as null and is ignored. Any other item is passed as the
            // ConnectCommand parameter.
            if (e.SelectedItem != null)
            {
                ViewModel.ConnectCommand.Execute(e.SelectedItem);
            }
        }
    }
}
