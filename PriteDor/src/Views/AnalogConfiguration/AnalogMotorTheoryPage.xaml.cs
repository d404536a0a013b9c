[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.AnalogConfiguration.AnalogMotorTheoryPage.xaml", "src/Views/AnalogConfiguration/AnalogMotorTheoryPage.xaml", typeof(PriteDor.Views.AnalogConfiguration.AnalogMotorTheoryPage))]

namespace PriteDor.Views.AnalogConfiguration {
	using Rg.Plugins.Popup.Pages;
    using PriteDor.ViewModels.AnalogConfiguration;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using PriteDor.Interfaces.Project.MotorControlTheory;
    using BrilaTor.Files;
    using PriteDor.ViewModels;
    using BrilaTor.Translation;

    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Xaml.XamlFilePathAttribute(@"D:\source\repos\PriteDor\PriteDor\PriteDor\Views\AnalogConfiguration\AnalogMotorTheoryPage.xaml")]
    
    public partial class AnalogMotorTheoryPage : Xamarin.Forms.ContentPage {

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ContentPage page;

        public AnalogMotorTheoryViewModel ViewModel { get; private set; }

        public AnalogMotorTheoryPage(IAnalog currentObject)
        {
            ViewModel = new AnalogMotorTheoryViewModel(currentObject);
            this.BindingContext = ViewModel;
            this.InitializeComponent();

            ToolbarItemReset = new ToolbarItem()
            {
                Text = Translation.GetTranslation("toolbar.reset"),
                IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.content, "replay")
            };
            ToolbarItemReset.Command = ViewModel.ResetButtonClicked;
        }

        public ToolbarItem ToolbarItemReset { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var toolbarItemViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemViewModel.ToolbarItems.Add(ToolbarItemReset);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            var toolbarItemViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemViewModel.ToolbarItems.Remove(ToolbarItemReset);
            base.OnDisappearing();
        }

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AnalogMotorTheoryPage));
            page = ((Xamarin.Forms.ContentPage)(this.FindByName("page")));
        }
    }
}
