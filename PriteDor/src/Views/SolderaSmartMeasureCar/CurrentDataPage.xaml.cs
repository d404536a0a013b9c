/*
 * Shows data for the object passed in, through a view model built from that object.
 */
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.SolderaSmartMeasureCar
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CurrentDataPage : ContentPage
    {
        public ViewModels.SolderaSmartMeasureCar.CurrentDataViewModel ViewModel { get; private set; }

        public CurrentDataPage(object currentObject)
        {
            // The view model is set as binding context before InitializeComponent, so the XAML
            // bindings already have it when they are created.
            this.BindingContext = this.ViewModel = new ViewModels.SolderaSmartMeasureCar.CurrentDataViewModel(currentObject);
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            this.ViewModel.IsLoaded = true;
        }
    }
}
