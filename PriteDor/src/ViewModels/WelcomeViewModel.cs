/*
 * Backs the welcome page, which lists command stations and measure cars found by discovery,
 * recently opened files and a notification badge in the toolbar. The constructor subscribes to the
 * static found events of each device type, so any later discovery feeds the observable
 * collections. Setting IsLoaded to true reloads the recent files on a background task, fills the
 * measure cars from the current instances, starts every discovery and refreshes the badge. Setting
 * it to false stops the programmer and measure car discoveries.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.WindowsSpecific;

namespace PriteDor.ViewModels
{
    public class WelcomeViewModel : BaseViewModel
    {
        public ObservableCollection<iCommandStation> CommandStations { get; private set; } = new ObservableCollection<iCommandStation>();
        public ObservableCollection<SmartMeasureCar> SmartMeasureCars { get; private set; } = new ObservableCollection<SmartMeasureCar>();
        public ObservableCollection<string> RecentlyUsedFiles { get; private set; } = new ObservableCollection<string>();

        public WelcomeViewModel()
        {
            // Discover new CommandStations
            SolderaSmartProgrammer.SolderaSmartProgrammerFound += (sender, e) => AddCommandStation(e.SolderaSmartProgrammer);
            BrilaTor.Models.CommandStations.Esu.SolderaSmartBox.SolderaSmartBoxFound += (sender, e) => AddCommandStation(e.SolderaSmartBox);
            BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard.SolderaProgrammerBoardFound += (sender, e) => AddCommandStation(e.SolderaProgrammerBoard);
            BrilaTor.Models.CommandStations.NetworkDeviceConnector.NetworkDeviceConnectorClient.NetworkDeviceConnectorFound += (sender, e) => AddCommandStation(e.NetworkDeviceConnectorClient);
            // Each found measure car is added, then the panel flag is announced, because
            // CommandStationsPanelVisible is computed and raises no change of its own.
            SmartMeasureCar.SmartMeasureCarFound += (sender, e) => { SmartMeasureCars.Add(e.MeasureCar); OnPropertyChanged(nameof(CommandStationsPanelVisible)); };

            Notification.NotificationUpdated += Notification_Refreshed;

            // Set the page title
            this.Title = Translation.GetTranslation("info.welcome");
        }

        /// <summary>
        /// A station found again on a later discovery keeps its one tile.
        /// </summary>
        private void AddCommandStation(iCommandStation commandStation)
        {
            // Stations are matched by Name alone, so a second object with an already listed Name
            // is dropped even if it is a different instance.
            if (System.Linq.Enumerable.Any(CommandStations, listed => listed.Name == commandStation.Name))
                return;
            CommandStations.Add(commandStation);
            OnPropertyChanged(nameof(CommandStationsPanelVisible));
        }

        /// <summary>
        /// Awaits the unread notifications and switches between two states: with 0 unread it shows
        /// the empty bell and the translated label, and with 3 unread it shows the active bell and
        /// the text "- 3 -".
        /// </summary>
        private async void Notification_Refreshed(object sender, EventArgs e)
        {
            Notification[] n = await Notification.GetUnReadedNotifications();

            if (n.Length == 0)
            {
                ToolbarItemNotificationIcon = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Communication, "notifications_none");
                ToolbarItemNotificationText = Translation.GetTranslation("toolbar.notification");
            }
            else
            {
                ToolbarItemNotificationIcon = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Communication, "notifications_active");
                ToolbarItemNotificationText = $"- {n.Length} -";
            }
        }

        public override bool IsLoaded
        {
            get
            {
                return base.IsLoaded;
            }
            set
            {
                base.IsLoaded = value;

                if (value)
                {
                    // Load all recent used files
                    RecentlyUsedFiles.Clear();
                    // The file list is read off the UI thread, and the synchronous Clear above
                    // runs first so old paths are gone before new ones arrive. If no
                    // ILocomotiveProgrammingFileManager is registered, the list stays empty.
                    Task.Run(async () =>
                    {
                        ILocomotiveProgrammingFileManager fileManager = DependencyService.Get<ILocomotiveProgrammingFileManager>();

                        if (fileManager != null)
                        {
                            string[] paths = await fileManager.LastOpenFiles();
                            foreach (string path in paths)
                            {
                                // Each add is sent back to the main thread, because the bound
                                // collection must change on the UI thread; the foreach variable is
                                // fresh per pass, so each lambda adds its own path.
                                Device.BeginInvokeOnMainThread(() => RecentlyUsedFiles.Add(path));
                            }
                        }
                    });

                    // The page makes the measure cars' tiles as they come in: those still connected come in again.
                    SmartMeasureCars.Clear();
                    foreach (SmartMeasureCar smartMeasureCar in SmartMeasureCar.Instances)
                        SmartMeasureCars.Add(smartMeasureCar);

                    // Discover new CommandStations
                    SolderaSmartProgrammer.DiscoverSolderaSmartProgrammer();
                    BrilaTor.Models.CommandStations.Esu.Platform2.Base.DiscoverSolderaSmartBoxes();
                    BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard.DiscoverSolderaProgrammerBoards();
                    BrilaTor.Models.CommandStations.NetworkDeviceConnector.NetworkDeviceConnectorClient.DiscoverNetworkDeviceConnectors();
                    SmartMeasureCar.Discover();
                    // Called directly with a null sender, so the badge is right on load without
                    // waiting for a NotificationUpdated event.
                    this.Notification_Refreshed(null, new EventArgs());
                }
                else
                {
                    SolderaSmartProgrammer.DiscoverSolderaSmartProgrammerStop();
                    SmartMeasureCar.DiscoverStop();
                }
            }
        }

        string toolbarItemNotificationText = string.Empty;
        /// <summary>
        /// Both toolbar properties start as empty strings and get their first real values from the
        /// refresh run on load.
        /// </summary>
        public string ToolbarItemNotificationText { get => toolbarItemNotificationText; set => SetProperty(ref this.toolbarItemNotificationText, value); }

        string toolbarItemNotificationIcon = string.Empty;
        public string ToolbarItemNotificationIcon { get => toolbarItemNotificationIcon; set => SetProperty(ref this.toolbarItemNotificationIcon, value); }

        /// <summary>
        /// Computed from both counts on every read, so 0 stations and 1 measure car gives true;
        /// bindings see a change only through the explicit OnPropertyChanged calls made when an
        /// item is added.
        /// </summary>
        public bool CommandStationsPanelVisible => this.CommandStations.Count + this.SmartMeasureCars.Count > 0;
    }
}
