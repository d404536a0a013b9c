namespace PriteDor.Views.ManagedObjects {
    
    
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\ManagedObjects\\CarItemPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class CarItemPage : global::Xamarin.Forms.ContentPage {
        
        private PriteDor.ViewModels.ManagedObjects.CarListViewModel.CarItem ViewModel;
        
        public global::Xamarin.Forms.ToolbarItem ToolbarItemDelete {
            get;
            private set;
        }
        
        public global::Xamarin.Forms.ToolbarItem ToolbarItemRefresh {
            get;
            private set;
        }
        
        protected override void OnAppearing() {
            base.OnAppearing();
            PriteDor.ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemDelete);
            this.ViewModel.IsLoaded = true;
        }
        
        private async void ListViewFunction_ItemSelected(object sender, global::Xamarin.Forms.SelectedItemChangedEventArgs e) {
            PriteDor.ViewModels.ManagedObjects.CarListViewModel.CarItemFunction carItemFunction = (e.SelectedItem as PriteDor.ViewModels.ManagedObjects.CarListViewModel.CarItemFunction);
            if (carItemFunction == null) {
                return;
            }
            this.ViewModel.ShowSaveDialog = false;
            await this.Navigation.PushAsync(new CarFunctionPage(carItemFunction));
            (sender as global::Xamarin.Forms.ListView).SelectedItem = null;
        }
        
        protected override async void OnDisappearing() {
            PriteDor.ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemDelete);
            if ((this.ViewModel.ShowSaveDialog && this.ViewModel.ShowSaveIcon)) {
                if (await this.DisplayAlert(BrilaTor.Translation.Translation.GetTranslation("dialog.carSaveTitle"), BrilaTor.Translation.Translation.GetTranslation("dialog.carSaveQuestion"), BrilaTor.Translation.Translation.GetTranslation("dialog.yes"), BrilaTor.Translation.Translation.GetTranslation("dialog.no"))) {
                    this.ViewModel.StoreChanges();
                }
                else {
                    this.ViewModel.DismissChanges();
                }
            }
            base.OnDisappearing();
        }
        
        private void ToolbarItemDelete_Clicked(object sender, System.EventArgs e) {
            this.ViewModel.DeleteCommand.Execute(null);
        }
        
        private void ToolbarItemRefresh_Clicked(object sender, System.EventArgs e) {
            this.ViewModel.RefreshRailcomCommand.Execute(null);
        }
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(CarItemPage));
        }
    }
}
