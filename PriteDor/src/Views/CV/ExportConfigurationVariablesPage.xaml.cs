/*
 * Runs the screen that exports configuration variables. The constructor creates the view model and
 * binds it, and its indexer supplies the button text. The page lifecycle then puts one export
 * button on the shared toolbar and sets the view model's IsLoaded flag while the page is visible.
 */
using PriteDor.ViewModels;

namespace PriteDor.Views.CV
{
    [Xamarin.Forms.Xaml.XamlCompilation(Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class ExportConfigurationVariablesPage : Xamarin.Forms.ContentPage
    {
        public ViewModels.CV.ExportConfigurationVariablesViewModel ViewModel { get; private set; }
        public Xamarin.Forms.ToolbarItem ExportToolbarItem { get; private set; }

        public ExportConfigurationVariablesPage()
        {
            // The view model is bound before InitializeComponent, so bindings declared in the XAML
            // have their context as soon as the markup loads.
            BindingContext = ViewModel = new ViewModels.CV.ExportConfigurationVariablesViewModel();
            InitializeComponent();
            ExportToolbarItem = new Xamarin.Forms.ToolbarItem { Text = ViewModel["Export"] };
            ExportToolbarItem.Clicked += ExportToolbarItem_Clicked;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The shared toolbar gains the export item while this page is shown; OnDisappearing
            // removes the same instance.
            toolbarItemsViewModel.ToolbarItems.Add(this.ExportToolbarItem);

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // IsLoaded is cleared before the button leaves the toolbar, the reverse of the order
            // in OnAppearing.
            ViewModel.IsLoaded = false;
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(this.ExportToolbarItem);
            base.OnDisappearing();
        }

        private void ExportToolbarItem_Clicked(object sender, System.EventArgs e)
        {
            // The click only forwards to the view model's export command with no parameter; the
            // page does no export work itself.
            this.ViewModel.ExportCommand.Execute(null);
        }
    }
}
