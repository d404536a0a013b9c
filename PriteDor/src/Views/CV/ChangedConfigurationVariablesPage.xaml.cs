/*
 * Lists the changed configuration variables of the IConfigurationVariables object given to the
 * constructor. Each time the page appears, it sets IsLoaded and reloads the items through
 * LoadItemsCommand. On disappearing it clears IsLoaded. On Android the back button is hidden.
 */
using PriteDor.ViewModels.CV;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ChangedConfigurationVariablesPage : ContentPage
    {
        public ChangedConfigurationVariablesViewModel ViewModel { get; private set; }
        public ChangedConfigurationVariablesPage(Interfaces.Project.IConfigurationVariables currentObject)
        {
            BindingContext = ViewModel = new ChangedConfigurationVariablesViewModel(currentObject);
            InitializeComponent();
            if (Device.RuntimePlatform == Device.Android)
                Xamarin.Forms.NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
            // This runs on every appearance, so the list is refreshed after returning from another
            // page.
            ViewModel.LoadItemsCommand.Execute(null);
        }
        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }
    }
}
