/*
 * Hosts a SelectConnectorsViewModel handed in by the caller as both ViewModel and binding context,
 * and keeps its IsLoaded flag true from appearing until disappearing.
 */
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.ViewModels.FunctionMapping;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionMapping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectConnectorsPage : ContentPage
    {
        public SelectConnectorsViewModel ViewModel { get; }

        public SelectConnectorsPage(SelectConnectorsViewModel viewModel)
        {
            // Assigned before InitializeComponent so the XAML bindings resolve against the given
            // view model.
            BindingContext = ViewModel = viewModel;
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
