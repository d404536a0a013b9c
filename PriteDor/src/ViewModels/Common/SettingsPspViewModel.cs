/*
 * Lists the programmer whose menu is open and those found by discovery, connects the one chosen
 * and checks whether newer firmware exists for it. Showing the page subscribes to the static found
 * event and refreshes; refresh clears the list, puts the open programmer first and restarts
 * discovery. Found programmers join the list on the main thread unless one with the same host and
 * port is there. Hiding the page drops the choice, stops discovery and unsubscribes. The three
 * page commands open pages for the chosen programmer, so a choice must be made first.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Views.Debugger;
using PriteDor.Views.Information;
using Xamarin.Forms;

using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;
using SolderaSmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;
using eConfigurationView = PriteDor.ViewModels.Information.CommandStationProtocolConfigurationViewModel.eConfigurationView;

namespace PriteDor.ViewModels.Common
{
    /// <summary>
    /// The SmartProgrammers that discovery finds, the one whose menu is open among them; the one
    /// chosen is connected, and its firmware, power and WiFi pages open from here.
    /// </summary>
    public class SettingsPspViewModel : BaseViewModel
    {
        private SolderaSmartProgrammerViewModel selectedSolderaSmartProgrammer;
        private bool isFirmwareUpdateAvailable;

        public SettingsPspViewModel()
        {
            Title = Translation.GetTranslation("menu.settingsPsp");
            RefreshListCommand = new Command(() =>
            {
                SolderaSmartProgrammers.Clear();
                // The open programmer is listed at once, and as its Title is its host and port,
                // the found handler does not add it a second time.
                if (MasterViewModel.OpenObject is SolderaSmartProgrammer open)
                {
                    SolderaSmartProgrammers.Add(new SolderaSmartProgrammerViewModel(open));
                }
                Station.DiscoverSolderaSmartProgrammer();
            });
            // The commands read the choice when they run, not when they are built.
            SmartProgrammerUpdateFirmwareCommand = new Command(() => Open(new FirmwarePage(SelectedSolderaSmartProgrammer.SolderaSmartProgrammer)));
            SmartProgrammerEditPowerCommand = new Command(() => Open(new CommandStationProtocolConfigurationPage(SelectedSolderaSmartProgrammer.SolderaSmartProgrammer, eConfigurationView.Power)));
            SmartProgrammerEditWiFiCommand = new Command(() => Open(new WiFiConfigurationPage(SelectedSolderaSmartProgrammer.SolderaSmartProgrammer)));
        }

        public ObservableCollection<SolderaSmartProgrammerViewModel> SolderaSmartProgrammers { get; } = new ObservableCollection<SolderaSmartProgrammerViewModel>();

        /// <summary>Choosing a programmer connects it, if it is not yet, and looks for its firmware.</summary>
        public SolderaSmartProgrammerViewModel SelectedSolderaSmartProgrammer
        {
            get => selectedSolderaSmartProgrammer;
            set
            {
                SetProperty(ref selectedSolderaSmartProgrammer, value);
                // The flag is cleared before connecting, so a result found for an earlier choice
                // is not shown for this one.
                IsFirmwareUpdateAvailable = false;
                OnPropertyChanged(nameof(HasSelectedSolderaSmartProgrammer));
                // Connect is async void and not awaited: the setter returns before the connection
                // and the firmware check end.
                Connect(value);
            }
        }

        public bool HasSelectedSolderaSmartProgrammer => SelectedSolderaSmartProgrammer != null;

        public bool IsFirmwareUpdateAvailable
        {
            get => isFirmwareUpdateAvailable;
            private set => SetProperty(ref isFirmwareUpdateAvailable, value);
        }

        public ICommand RefreshListCommand { get; }

        public ICommand SmartProgrammerUpdateFirmwareCommand { get; }

        public ICommand SmartProgrammerEditPowerCommand { get; }

        public ICommand SmartProgrammerEditWiFiCommand { get; }

        /// <summary>Discovery runs, and a programmer stays chosen, while the page is shown.</summary>
        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                if (value && !base.IsLoaded)
                {
                    // Subscribed before the refresh starts discovery, so no reply is lost; only
                    // the hidden-to-shown change acts, so the handler is not added twice.
                    Station.SolderaSmartProgrammerFound += SolderaSmartProgrammerFound;
                    RefreshListCommand.Execute(null);
                }
                else if (!value && base.IsLoaded)
                {
                    // The page takes its programmer items off: the choice goes with them.
                    SelectedSolderaSmartProgrammer = null;
                    Station.DiscoverSolderaSmartProgrammerStop();
                    Station.SolderaSmartProgrammerFound -= SolderaSmartProgrammerFound;
                }
                base.IsLoaded = value;
            }
        }

        private void SolderaSmartProgrammerFound(object sender, BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammerFoundEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Entries are matched by Title, which holds the host and port; a reply for a
                // programmer already listed under the same host and port is dropped.
                if (!SolderaSmartProgrammers.Any(item => item.Title == e.SolderaSmartProgrammer.HostAndPort))
                {
                    SolderaSmartProgrammers.Add(new SolderaSmartProgrammerViewModel(new SolderaSmartProgrammer(e.SolderaSmartProgrammer)));
                }
            });
        }

        private async void Connect(SolderaSmartProgrammerViewModel item)
        {
            // Skipped for null; an unconnected programmer is connected first, and a failed connect
            // ends here. The check against the current choice means that if A is chosen, then B
            // while A is still connecting, A's finished connect does not start a firmware check
            // shown for B.
            if (item != null && (item.SolderaSmartProgrammer.IsConnected || await item.SolderaSmartProgrammer.Connect()) && item == SelectedSolderaSmartProgrammer)
            {
                IsFirmwareUpdateAvailable = await item.SolderaSmartProgrammer.FirmwareCheckUpdate();
            }
        }

        private static async void Open(Page page)
        {
            // Pushes onto the main page's navigation stack; async void, so callers do not wait for
            // the push.
            await Application.Current.MainPage.Navigation.PushAsync(page);
        }

        public class SolderaSmartProgrammerViewModel : BaseViewModel
        {
            public SolderaSmartProgrammerViewModel(SolderaSmartProgrammer solderaSmartProgrammer)
            {
                SolderaSmartProgrammer = solderaSmartProgrammer;
                Title = solderaSmartProgrammer.CommandStation.HostAndPort;
            }

            public SolderaSmartProgrammer SolderaSmartProgrammer { get; }
        }
    }
}
