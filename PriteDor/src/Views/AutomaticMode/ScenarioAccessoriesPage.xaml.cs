using BrilaTor.Files;
using PriteDor.Interfaces.CommandStation;
using PriteDor.ViewModels.AutomaticMode;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.AutomaticMode
{
    /// <summary>
    /// Scenario-Accessories-Seite.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScenarioAccessoriesPage : ContentPage
    {
        /// <summary>
        /// Gibt der aktuelle ViewModel zurück.
        /// </summary>
        public ScenarioAccessoriesViewModel ViewModel { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="currentObject">Objekt. Dieses Objekt wird Übergeben, damit nach einer Änderung die richtige Seite zurück aufgerufen werden kann.</param>
        /// <param name="scenario">Szenario, das bearbeitet werden soll.</param>
        public ScenarioAccessoriesPage(object currentObject, IAutomaticModeScenario scenario)
        {
            // currentObject is passed on so the view model can return to the right page after a
            // change.
            BindingContext = ViewModel = new ScenarioAccessoriesViewModel(currentObject, scenario);

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Elternfunktion aufrufen
            base.OnAppearing();

            // The scenario view model and each accessory entry are enabled separately. Entries not
            // flagged here remain not loaded.
            ViewModel.IsLoaded = true;

            // Accessories must be non-null by the time the page appears, or the loop throws.
            for (int i = 0; i < ViewModel.Accessories.Length; i++)
            {
                ViewModel.Accessories[i].IsLoaded = true;
            }
        }
    }
}
