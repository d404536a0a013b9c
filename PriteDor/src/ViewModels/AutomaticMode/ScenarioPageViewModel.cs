using System.Linq;
using System.Windows.Input;
using BrilaTor.Helpers;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;
using PriteDor.Views.AutomaticMode;
using PriteDor.Views.Create;
using Xamarin.Forms;

namespace PriteDor.ViewModels.AutomaticMode
{
    /// <summary>
    /// The automatic mode of the programmer whose menu is open: the scenario last loaded (chosen
    /// on AutomaticModeScenarioPage), its locomotives, sensors and accessories, and running it.
    /// </summary>
    public class ScenarioPageViewModel : BaseViewModel
    {
        private bool isRunning;

        public ScenarioPageViewModel()
        {
            Title = Translation.GetTranslation("menu.automaticMode");
            Programmer = (SolderaSmartProgrammer)MasterViewModel.OpenObject;
            LoadScenarioCommand = new Command<Page>(async page => await page.Navigation.PushAsync(new AutomaticModeScenarioPage()));
            LocomotivesCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new ScenarioLocomotivesPage(Programmer, Scenario)));
            SensorsCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new ScenarioSensorsPage(Programmer, Scenario)));
            AccessoriesCommand = new Command(async () => await Application.Current.MainPage.Navigation.PushAsync(new ScenarioAccessoriesPage(Programmer, Scenario)));
        }

        public SolderaSmartProgrammer Programmer { get; }

        public IAutomaticModeScenario Scenario => Programmer.AutomaticModeScenarios.LastOrDefault();

        public string ScenarioName => Scenario?.Name;

        public bool HasScenario => Scenario != null;

        public ICommand LoadScenarioCommand { get; }

        public ICommand LocomotivesCommand { get; }

        public ICommand SensorsCommand { get; }

        public ICommand AccessoriesCommand { get; }

        /// <summary>
        /// Back from choosing, the page shows the scenario loaded.
        /// </summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                base.IsLoaded = value;
                OnPropertyChanged(nameof(Scenario));
                OnPropertyChanged(nameof(ScenarioName));
                OnPropertyChanged(nameof(HasScenario));
            }
        }

        /// <summary>
        /// Setting it starts the scenario on the programmer, with the track switched on, or stops
        /// it. A scenario runs only with every sensor it uses given (its data needs them all).
        /// </summary>
        public bool IsRunning
        {
            get => isRunning;
            set
            {
                if (value == isRunning)
                {
                    return;
                }

                if (value && Scenario.GetAutomaticModeMappingSensors().Values.Contains(null))
                {
                    Device.BeginInvokeOnMainThread(async () => await Application.Current.MainPage.DisplayAlert(Scenario.Name, Translation.GetTranslation("dialog.scenarioSensorsMissingMessage"), Translation.GetTranslation("dialog.ok")));
                    return;
                }

                if (value)
                {
                    Programmer.TrackPowerState = true;
                    AsyncHelpers.RunSync(() => Programmer.CommandStation.StartAutomaticMode(Scenario.Data));
                }
                else
                {
                    AsyncHelpers.RunSync(() => Programmer.CommandStation.StopAutomaticMode());
                }

                SetProperty(ref isRunning, value);
            }
        }
    }
}
