namespace PriteDor.Views.Information {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Information\\CommandStationCurrentStatePage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CommandStationCurrentStatePage : global::Xamarin.Forms.ContentPage {
        
        public PriteDor.ViewModels.Information.CommandStationCurrentStateViewModel ViewModel {
            get;
            private set;
        }
        
        public CommandStationCurrentStatePage(PriteDor.Interfaces.CommandStation.ICurrentStateInformation currentObject) {
            this.BindingContext = this.ViewModel = new PriteDor.ViewModels.Information.CommandStationCurrentStateViewModel(currentObject);
            this.InitializeComponent();
            if ((global::Xamarin.Forms.Device.RuntimePlatform == "Android")) {
                global::Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
            }
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            this.ViewModel.IsLoaded = true;
        }
        
        protected override void OnDisappearing() {
            this.ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CommandStationCurrentStatePage));
        }
    }
}
