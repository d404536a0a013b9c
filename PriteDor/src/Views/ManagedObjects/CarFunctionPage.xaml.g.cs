namespace PriteDor.Views.ManagedObjects {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\ManagedObjects\\CarFunctionPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CarFunctionPage : global::Xamarin.Forms.ContentPage {
        
        public System.Collections.Generic.Dictionary<int, string> RailComFunctionIcons;
        
        public PriteDor.ViewModels.ManagedObjects.CarListViewModel.CarItemFunction ViewModel {
            get;
            private set;
        }
        
        public CarFunctionPage(PriteDor.ViewModels.ManagedObjects.CarListViewModel.CarItemFunction function) {
            this.RailComFunctionIcons = new System.Collections.Generic.Dictionary<int, string>();
            this.BindingContext = this.ViewModel = function;
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            this.ViewModel.IsLoaded = true;
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CarFunctionPage));
        }
    }
}
