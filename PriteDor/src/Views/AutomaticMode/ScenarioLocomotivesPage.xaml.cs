using BrilaTor.Files;
using PriteDor.Interfaces.CommandStation;
using PriteDor.ViewModels.AutomaticMode;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.AutomaticMode
{
    /// <summary>
    /// Scenario-Lokomotiven-Seite.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScenarioLocomotivesPage : ContentPage
    {
        /// <summary>
        /// Gibt der aktuelle ViewModel zurück.
        /// </summary>
        public ScenarioCarsViewModel ViewModel { get; private set; }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="currentObject">Objekt. Dieses Objekt wird Übergeben, damit nach einer Änderung die richtige Seite zurück aufgerufen werden kann.</param>
        /// <param name="scenario">Szenario, das bearbeitet werden soll.</param>
        public ScenarioLocomotivesPage(object currentObject, IAutomaticModeScenario scenario)
        {
            // currentObject is passed on so the view model can return to the right page after a
            // change.
            BindingContext = ViewModel = new ScenarioCarsViewModel(currentObject, scenario);

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Elternfunktion aufrufen
            base.OnAppearing();

            // The scenario view model and each car entry are enabled separately. Entries not
            // flagged here remain not loaded.
            ViewModel.IsLoaded = true;

            // Cars must be non-null by the time the page appears, or the loop throws.
            for (int i = 0; i < ViewModel.Cars.Length; i++)
            {
                ViewModel.Cars[i].IsLoaded = true;
            }
        }
    }
}
