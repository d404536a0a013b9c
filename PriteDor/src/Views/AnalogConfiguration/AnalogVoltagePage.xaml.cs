[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.AnalogConfiguration.AnalogVoltagePage.xaml", "src/Views/AnalogConfiguration/AnalogVoltagePage.xaml", typeof(PriteDor.Views.AnalogConfiguration.AnalogVoltagePage))]

namespace PriteDor.Views.AnalogConfiguration {
	using Rg.Plugins.Popup.Pages;
	using PriteDor.ViewModels.AnalogConfiguration;
	using PriteDor.Interfaces.Project.MotorControlTheory;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using PriteDor.Interfaces.Project;
	using BrilaTor.Files;
	using PriteDor.ViewModels;
	using BrilaTor.Translation;
	
	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[XamlFilePath(@"D:\source\repos\PriteDor\PriteDor\PriteDor\Views\AnalogConfiguration\AnalogVoltagePage.xaml")]
	public partial class AnalogVoltagePage : ContentPage {

		[System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
		private Xamarin.Forms.ContentPage page;

		public AnalogVoltageViewModel ViewModel { get; private set; }

        public AnalogVoltagePage(IEngineDirectCurrent currentObject)
        {
            ViewModel = new AnalogVoltageViewModel(currentObject);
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
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AnalogVoltagePage));
			page = ((Xamarin.Forms.ContentPage)(this.FindByName("page")));
		}
	}
}
