namespace PriteDor.Views.AutomaticMode {
	using PriteDor.ViewModels.AutomaticMode;
    using PriteDor.Interfaces.CommandStation;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Xaml.XamlFilePathAttribute(@"D:\source\repos\PriteDor\PriteDor\PriteDor\Views\AutomaticMode\ScenarioSensorsPage.xaml")]
    
    public partial class ScenarioSensorsPage : Xamarin.Forms.ContentPage {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ContentPage page;
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ListView ListViewSensors;
        
        public ScenarioSensorsPage(object currentObject, IAutomaticModeScenario scenario)
        {
            ViewModel = new ScenarioSensorsViewModel(currentObject, scenario);
            this.BindingContext = ViewModel;
            this.InitializeComponent();
        }

                public ScenarioSensorsViewModel ViewModel { get; private set; }

                protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
            for (int index = 0; index < ViewModel.Sensors.Length; index++)
                ViewModel.Sensors[index].IsLoaded = true;
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(ScenarioSensorsPage));
            page = ((Xamarin.Forms.ContentPage)(this.FindByName("page")));
            ListViewSensors = ((Xamarin.Forms.ListView)(this.FindByName("ListViewSensors")));
        }
    }
}
