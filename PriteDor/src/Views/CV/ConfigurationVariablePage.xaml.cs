/*
 * Page for reading and writing a configuration variable of the view model's current object. Read
 * and Write toolbar items are built once in the constructor, added to the shared toolbar
 * collection when the page appears, and removed when it disappears. Clicking them runs
 * ReadCvCommand or WriteCvCommand with a null parameter. When the current object is a
 * BaseCommandStation, appearing switches its track power on. IsLoaded marks whether the page is
 * visible.
 */
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ConfigurationVariablePage : ContentPage
    {
        public ToolbarItem ToolbarItemRead;
        public ToolbarItem ToolbarItemWrite;
        public ViewModels.CV.ConfigurationVariableViewModel ViewModel { get; private set; }
        public Interfaces.CommandStation.ICar Locomotive { get; private set; }

        public ConfigurationVariablePage()
        {
            BindingContext = ViewModel = new ViewModels.CV.ConfigurationVariableViewModel();
            InitializeComponent();
            // Button labels come from the view model's indexer under the keys "Read" and "Write".
            ToolbarItemRead = new ToolbarItem { Text = ViewModel["Read"] };
            ToolbarItemRead.Clicked += ToolbarItemRead_Clicked;
            ToolbarItemWrite = new ToolbarItem { Text = ViewModel["Write"] };
            ToolbarItemWrite.Clicked += ToolbarItemWrite_Clicked;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The same instances created in the constructor are added here, so the removal in
            // OnDisappearing finds them.
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemRead);
            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemWrite);

            // Track power is needed before read or write commands can reach the track, so it is
            // switched on only for a BaseCommandStation current object.
            if (ViewModel.CurrentObject is Models.Implementions.BaseCommandStation)
                ((Models.Implementions.BaseCommandStation)ViewModel.CurrentObject).TrackPowerState = true;

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemRead);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemWrite);

            ViewModel.IsLoaded = false;
            base.OnDisappearing();
        }

        private void ToolbarItemRead_Clicked(object sender, System.EventArgs e)
        {
            this.ViewModel.ReadCvCommand.Execute(null);
        }

        private void ToolbarItemWrite_Clicked(object sender, System.EventArgs e)
        {
            this.ViewModel.WriteCvCommand.Execute(null);
        }
    }
}
