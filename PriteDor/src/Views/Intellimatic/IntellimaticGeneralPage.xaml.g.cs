namespace PriteDor.Views.Intellimatic {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Intellimatic\\IntellimaticGeneralPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class IntellimaticGeneralPage : global::Xamarin.Forms.ContentPage {
        
        public PriteDor.ViewModels.Intellimatic.GeneralViewModel ViewModel {
            get;
            private set;
        }
        
        public IntellimaticGeneralPage(PriteDor.Interfaces.Project.IIntellimatic currentObject) {
            this.BindingContext = this.ViewModel = new PriteDor.ViewModels.Intellimatic.GeneralViewModel(currentObject);
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            this.ViewModel.IsLoaded = true;
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(IntellimaticGeneralPage));
        }
    }
}
