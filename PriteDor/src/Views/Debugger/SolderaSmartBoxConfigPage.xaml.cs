/*
 * Debugger page for SolderaSmartBox configuration, backed by a view model that it creates itself
 * and flags as loaded on appearing.
 */
using Xamarin.Forms;


using PriteDor.ViewModels.Debugger;

namespace PriteDor.Views.Debugger
{
    public partial class SolderaSmartBoxConfigPage : ContentPage
    {
        public SolderaSmartBoxConfigViewModel ViewModel { get; private set; }

        public SolderaSmartBoxConfigPage()
        {
            // The binding context is set before InitializeComponent, so XAML bindings resolve
            // against this view model.
            BindingContext = ViewModel = new SolderaSmartBoxConfigViewModel();
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModel.IsLoaded = true;
        }
    }
}
