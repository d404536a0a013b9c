namespace PriteDor.Views.ManagedObjects {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\ManagedObjects\\AddCarPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class AddCarPage : global::Xamarin.Forms.ContentPage {
        
        private global::Xamarin.Forms.ToolbarItem ToolbarItemDetectLocomotive;
        
        private global::Xamarin.Forms.ToolbarItem ToolbarItemNext;
        
        public PriteDor.ViewModels.ManagedObjects.AddCarViewModel ViewModel {
            get;
            private set;
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            PriteDor.ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            if ((this.ViewModel.CurrentObject is PriteDor.Interfaces.CommandStation.IProgramingTrack) 
                        && (this.ViewModel.CurrentObject is PriteDor.Interfaces.CommandStation.IConfigurationVariable)) {
                toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemDetectLocomotive);
            }
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemNext);
            this.ViewModel.IsLoaded = true;
        }
        
        protected override void OnDisappearing() {
            PriteDor.ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemDetectLocomotive);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemNext);
            base.OnDisappearing();
        }
        
        private void ToolbarItemDetectLocomotive_Clicked(object sender, System.EventArgs e) {
            this.ViewModel.DetectLocomotiveCommand.Execute(null);
        }
        
        private void ToolbarItemNext_Clicked(object sender, System.EventArgs e) {
            this.ViewModel.NextCommand.Execute(null);
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(AddCarPage));
        }
    }
}
