namespace PriteDor.Views.AutomaticMode {
	using PriteDor.ViewModels.AutomaticMode;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System.ComponentModel;
    using PriteDor.ViewModels;

    [Xamarin.Forms.Xaml.XamlCompilationAttribute(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    [Xamarin.Forms.Xaml.XamlFilePathAttribute(@"D:\source\repos\PriteDor\PriteDor\PriteDor\Views\AutomaticMode\SensorsPage.xaml")]
    
    public partial class SensorsPage : Xamarin.Forms.ContentPage {
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.ContentPage page;

        public SensorsViewModel ViewModel { get; private set; }

        public ToolbarItem ToolbarItemTrackPowerState { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var toolbarItemViewModel = ToolbarItemsViewModel.GetInstance();
            if (ToolbarItemTrackPowerState != null)
                toolbarItemViewModel.ToolbarItems.Add(ToolbarItemTrackPowerState);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            var toolbarItemViewModel = ToolbarItemsViewModel.GetInstance();
            if (ToolbarItemTrackPowerState != null)
                toolbarItemViewModel.ToolbarItems.Remove(ToolbarItemTrackPowerState);
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        private void ToolbarItemTrackPowerState_Activated(object sender, System.EventArgs e)
        {
            ViewModel.ToggleTrackPowerState.Execute(null);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
            => Device.BeginInvokeOnMainThread(() =>
            {
                if (e.PropertyName == nameof(ViewModel.TrackPowerState) && ToolbarItemTrackPowerState != null)
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        ToolbarItemTrackPowerState.IconImageSource = BrilaTor.Files.MaterialDesignIcon.GetMaterialDesignIconPath(BrilaTor.Files.MaterialDesignIcon.MaterialDesignIconCategory.device, ViewModel.TrackPowerState ? "flash_on" : "flash_off");
                    });
            });

        [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(SensorsPage));
            page = ((Xamarin.Forms.ContentPage)(this.FindByName("page")));
        }
    }
}
