/*
 * Shows a project's configuration variables with read and write buttons for them. The view model
 * is created first, bound as context, and supplies the button texts through its indexer. Each
 * appearance reloads the items through LoadItemsCommand and then puts both buttons on the shared
 * toolbar, and leaving removes them again. Button clicks only forward to ReadCVsCommand and
 * WriteCVsCommand.
 */
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProjectConfigurationVariablesPage : ContentPage
    {
        public ToolbarItem ToolbarItemReadCvs;
        public ToolbarItem ToolbarItemWriteCvs;
        public ViewModels.CV.ProjectConfigurationVariablesViewModel ViewModel { get; private set; }

        public ProjectConfigurationVariablesPage()
        {
            BindingContext = ViewModel = new ViewModels.CV.ProjectConfigurationVariablesViewModel();
            InitializeComponent();
            // Both buttons are built once per page, so OnDisappearing can remove exactly the
            // objects that OnAppearing added.
            ToolbarItemReadCvs = new ToolbarItem { Text = ViewModel["Read"] };
            ToolbarItemReadCvs.Clicked += ToolbarItemReadCvs_Clicked;
            ToolbarItemWriteCvs = new ToolbarItem { Text = ViewModel["Write"] };
            ToolbarItemWriteCvs.Clicked += ToolbarItemWriteCvs_Clicked;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Items are loaded before the toolbar items appear, so read and write act on the
            // current list.
            this.ViewModel.LoadItemsCommand.Execute(null);

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemReadCvs);
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemWriteCvs);

            // IsLoaded is set only after the reload has been started and both buttons are on the
            // toolbar.
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // Removal must use the same instances that were added, or the buttons would stay on
            // the shared toolbar for other pages.
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemReadCvs);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemWriteCvs);
            // IsLoaded is set on appearing but never cleared here, unlike the other pages.
            base.OnDisappearing();
        }

        private void ToolbarItemReadCvs_Clicked(object sender, System.EventArgs e)
        {
            this.ViewModel.ReadCVsCommand.Execute(null);
        }

        private void ToolbarItemWriteCvs_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.WriteCVsCommand.Execute(null);
        }

    }
}
