/*
 * Shows the basic configuration settings of the view model's current object. While the page is
 * visible, a current object that is a BaseDecoder has its car's command station put into
 * programming-track power mode, and leaving the page sets it back to normal. A Store toolbar item
 * goes into the shared toolbar collection only when that decoder does not write configuration
 * variables automatically. Clicking Store runs StoreConfigurationCommand. IsLoaded is set true at
 * the end of appearing and cleared first on disappearing.
 */
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CV
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicConfigurationPage : ContentPage
    {
        /// <summary>
        /// Created once in the constructor and reused each time the page appears, so OnDisappearing
        /// can remove the same instance it added.
        /// </summary>
        public ToolbarItem ToolbarItemStoreConfiguration;

        public ViewModels.CV.BasicConfigurationViewModel ViewModel { get; private set; }
        public BasicConfigurationPage()
        {
            // The view model is assigned to BindingContext before InitializeComponent, so the XAML
            // bindings resolve against it as the page is built.
            BindingContext = ViewModel = new ViewModels.CV.BasicConfigurationViewModel();
            InitializeComponent();
            // The label comes from the view model's indexer under the key "Store".
            ToolbarItemStoreConfiguration = new ToolbarItem { Text = ViewModel["Store"] };
            ToolbarItemStoreConfiguration.Clicked += ToolbarItemStoreConfiguration_Clicked;

            if (Device.RuntimePlatform == Device.Android)
                NavigationPage.SetHasBackButton(this, false);
        }

        protected override void OnAppearing()
        {

            if (ViewModel.CurrentObject is Models.Implementions.BaseDecoder)
                (ViewModel.CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.ProgrammingTrack;

            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            // The Store button is offered only for a BaseDecoder whose
            // AutomaticWriteConfigurationVariable is false.
            if (this.ViewModel.CurrentObject is Models.Implementions.BaseDecoder && !(this.ViewModel.CurrentObject as Models.Implementions.BaseDecoder).Decoder.AutomaticWriteConfigurationVariable)
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemStoreConfiguration);

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;

            if (ViewModel.CurrentObject is Models.Implementions.BaseDecoder)
                (ViewModel.CurrentObject as Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;

            // This removal is not conditioned, unlike the add in OnAppearing.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemStoreConfiguration);
            base.OnDisappearing();
        }

        private void ToolbarItemStoreConfiguration_Clicked(object sender, System.EventArgs e)
        {
            // The command always gets true as its parameter.
            this.ViewModel.StoreConfigurationCommand.Execute(true);
        }
    }
}
