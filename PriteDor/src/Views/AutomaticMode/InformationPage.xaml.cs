/*
 * Shows a view model built from whatever object the caller passes in, binds the page to it, and
 * marks that view model loaded each time the page appears.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Translation;
using PriteDor.Models;
using PriteDor.ViewModels;
using PriteDor.ViewModels.AutomaticMode;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.AutomaticMode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPage : ContentPage
    {
        public InformationViewModel ViewModel { get; private set; }

        public InformationPage(object currentObject)
        {
            // The view model is created and set as the binding context before InitializeComponent,
            // so XAML bindings resolve against it as they are built.
            BindingContext = ViewModel = new InformationViewModel(currentObject);
            InitializeComponent();
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }
    }
}
