/*
 * Lists the function keys through a GeneralViewModel built from the IFunctionKeys passed in, and
 * sets its IsLoaded flag once the page appears.
 */
using System.Net.Http;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels.FunctionKeys;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionKeys
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionKeysGeneralPage : ContentPage
    {
        public GeneralViewModel ViewModel { get; private set; }

        public FunctionKeysGeneralPage(IFunctionKeys functionGeneral)
        {
            // Set before InitializeComponent so the XAML bindings find the view model.
            BindingContext = ViewModel = new GeneralViewModel(functionGeneral);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }
    }
}
