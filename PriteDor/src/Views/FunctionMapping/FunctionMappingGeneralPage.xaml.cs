/*
 * Shows the function mappings through a GeneralViewModel built from the IFunctionMappings passed
 * in. IsLoaded is set after the base call on appearing and cleared before it on disappearing, so
 * it is true only while the page is on screen.
 */
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.FunctionMapping;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionMapping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionMappingGeneralPage : ContentPage
    {
        public GeneralViewModel ViewModel { get; private set; }

        public FunctionMappingGeneralPage(IFunctionMappings functionMappings)
        {
            BindingContext = ViewModel = new GeneralViewModel(functionMappings);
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
