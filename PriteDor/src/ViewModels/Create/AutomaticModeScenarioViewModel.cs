/*
 * Loads the automatic-mode scenarios from the product database into a bound list for the
 * programmer that is open in the menu. Continue hands the chosen scenario's model to that
 * programmer, awaits storing its details and then pops this page.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;
using Scenario = BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario;

namespace PriteDor.ViewModels.Create
{
    /// <summary>
    /// The automatic-mode scenarios offered for the programmer whose menu is open; Next loads the
    /// one chosen into the programmer and goes back.
    /// </summary>
    public class AutomaticModeScenarioViewModel : BaseViewModel
    {
        public AutomaticModeScenarioViewModel()
        {
            Title = Translation.GetTranslation("title.automaticModeScenario");
            // The open object must be a programmer when the page is built; the cast throws
            // otherwise.
            Programmer = (SolderaSmartProgrammer)MasterViewModel.OpenObject;
            LoadScenariosCommand = new Command(async () =>
            {
                var scenarios = await Scenario.GetAutomaticModeScenarios();
                // The list is rebuilt on the main thread after the fetch, cleared first so
                // repeated loads do not stack.
                Device.BeginInvokeOnMainThread(() =>
                {
                    Scenarios.Clear();
                    foreach (Scenario scenario in scenarios)
                    {
                        Scenarios.Add(new ScenarioViewModel(scenario));
                    }
                });
            });
            ContinueWithScenarioCommand = new Command(async () =>
            {
                // SelectedItem must be set before Continue runs; its Model is passed, not the row.
                Programmer.GetAutomaticModeScenario(SelectedItem.Model);
                await Programmer.StoreSolderaSmartProgrammerDetails();
                await Application.Current.MainPage.Navigation.PopAsync();
            });
        }

        public SolderaSmartProgrammer Programmer { get; }

        public ObservableCollection<ScenarioViewModel> Scenarios { get; } = new ObservableCollection<ScenarioViewModel>();

        public ScenarioViewModel SelectedItem { get; set; }

        public ICommand LoadScenariosCommand { get; }

        public ICommand ContinueWithScenarioCommand { get; }

        public class ScenarioViewModel : BaseViewModel
        {
            public ScenarioViewModel(Scenario model)
            {
                Model = model;
                // Rows show the scenario's translated name.
                Title = model.Name.Translation;
            }

            public Scenario Model { get; }
        }
    }
}
