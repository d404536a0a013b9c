/*
 * Hosts a SelectFunctionKeysViewModel supplied by the caller as both ViewModel and binding
 * context, with IsLoaded true from appearing until disappearing.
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
    public partial class SelectFunctionKeysPage : ContentPage
    {
        public SelectFunctionKeysViewModel ViewModel { get; }

        public SelectFunctionKeysPage(SelectFunctionKeysViewModel viewModel)
        {
            // Assigned before InitializeComponent so the bindings built from XAML use this view
            // model at once.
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
