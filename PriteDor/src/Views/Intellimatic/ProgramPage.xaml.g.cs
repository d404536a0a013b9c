namespace PriteDor.Views.Intellimatic {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\Intellimatic\\ProgramPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ProgramPage : global::Xamarin.Forms.ContentPage {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ListView ListViewLines;
        
        public PriteDor.ViewModels.Intellimatic.ProgramViewModel ViewModel {
            get;
            private set;
        }
        
        public ProgramPage() {
            this.InitializeComponent();
        }
        
        public ProgramPage(object currentObject, PriteDor.Interfaces.Project.IIntellimaticProgram intellimaticProgram) {
            this.BindingContext = this.ViewModel = new PriteDor.ViewModels.Intellimatic.ProgramViewModel(currentObject, intellimaticProgram);
            this.InitializeComponent();
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            this.ViewModel.IsLoaded = true;
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ProgramPage));
            this.ListViewLines = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "ListViewLines");
        }
    }
}
