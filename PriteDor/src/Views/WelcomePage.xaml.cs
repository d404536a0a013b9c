/*
 * Runs the start page, which shows tiles for creating a decoder project, for each known command
 * station and measuring car, and for opening a saved project file. OnAppearing builds the tiles
 * from the view model, subscribes to its collections and adds this page's toolbar items to a
 * shared toolbar collection. OnDisappearing undoes each of those steps, so the two must stay
 * paired. Tiles come from CreateFrame, and tapping one pushes a page for the chosen decoder model,
 * station, car or file. Collection handlers add tiles on the main thread with
 * Device.BeginInvokeOnMainThread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Resources;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.Esu;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using BrilaTor.Models.CommandStations.Esu;
using BrilaTor.Models.CommandStations.NetworkDeviceConnector;
using BrilaTor.Models.CommandStations.SolderaProgrammerBoard;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.DataStore;
using BrilaTor.Resources;
using BrilaTor.Translation;
using PriteDor.Layouts;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.Views.Common;
using PriteDor.Views.Common.Information;
using PriteDor.Views.Create;
using PriteDor.Views.CommandStation;
using PriteDor.Views.Debugger;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WelcomePage : ContentPage
    {
        /// <summary>
        /// View model holding the observable collections this page renders. Its IsLoaded flag is
        /// true only between the end of OnAppearing and the start of OnDisappearing.
        /// </summary>
        public WelcomeViewModel ViewModel { get; private set; }

        /// <summary>
        /// This page's toolbar items. They live in the shared ToolbarItemsViewModel collection only
        /// while the page is visible, and are added and removed by reference.
        /// </summary>
        private ToolbarItem ToolbarItemSettings;
        private ToolbarItem ToolbarItemNotification;
        private ToolbarItem ToolbarItemInformation;
        /// <summary>
        /// Handler subscribed to the shared toolbar collection in OnAppearing and unsubscribed in
        /// OnDisappearing. The same delegate instance must be used both times, or the -= has no
        /// effect.
        /// </summary>
        private NotifyCollectionChangedEventHandler toolbarItemsChanged;
        
        /// <summary>
        /// Tears down what OnAppearing built, so the next appearance starts from an empty layout
        /// and a single subscription per event.
        /// </summary>
        protected override void OnDisappearing()
        {
            // Cleared first, so code checking IsLoaded sees the page as unloaded while the
            // teardown runs.
            ViewModel.IsLoaded = false;
            // The tile and recent-files handlers are detached here; OnAppearing attaches them again.
            ViewModel.CommandStations.CollectionChanged -= CommandStations_CollectionChanged;
            // Without these -= calls, each return to the page would add another subscription, and
            // every collection change would add duplicate tiles.
            ViewModel.SmartMeasureCars.CollectionChanged -= SmartMeasureCars_CollectionChanged;
            ViewModel.RecentlyUsedFiles.CollectionChanged -= RecentlyUsedFiles_CollectionChanged;
            // Both tile panels are emptied because OnAppearing rebuilds them. The recent-files
            // panel is rebuilt by its own handler instead.
            WrapLayoutCreateProject.Children.Clear();
            CommandStations.Children.Clear();

            // The toolbar collection is shared, so only this page's three items are removed and
            // items from other pages stay.
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemSettings);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNotification);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemInformation);
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;
            
            base.OnDisappearing();
        }
        
        /// <summary>
        /// Builds the four "create project" tiles. Clearing first keeps repeated calls from
        /// stacking duplicates. Each tile pushes a start page for one decoder model: the three
        /// Soldera models use BeginWithTemplatePage, and the NMRA DCC model uses
        /// BeginWithEmptyPage.
        /// </summary>
        private void InitializeCreateProjectComponent()
        {
            WrapLayoutCreateProject.Children.Clear();

            // Create new project
            WrapLayoutCreateProject.Children.Add(CreateFrame(Translation.GetTranslation("button.solderaSmartDecoder4_1S", false),
                ImageSource.FromStream((() => new MemoryStream(AppMenuIconsResource.ButtonDecoderSolderaSound))),
                async (sender, e) => {await Navigation.PushAsync(new BeginWithTemplatePage(eDecoderModel.SolderaSmartDecoder4_1S));}));
            
            // The image factory creates a new MemoryStream over the resource bytes on every call,
            // so the image source can be loaded again.
            WrapLayoutCreateProject.Children.Add(CreateFrame(Translation.GetTranslation("button.solderaSmartDecoder4_1", false),
                ImageSource.FromStream((() => new MemoryStream(AppMenuIconsResource.ButtonDecoderSoldera))),
                async (sender, e) => {await Navigation.PushAsync(new BeginWithTemplatePage(eDecoderModel.SolderaSmartDecoder4_1));}));

            // The "function decoder" label opens the template page for
            // eDecoderModel.SolderaSmartDecoder4_0.
            WrapLayoutCreateProject.Children.Add(CreateFrame(Translation.GetTranslation("button.solderaFunctionDecoder", false),
                ImageSource.FromStream((() => new MemoryStream(AppMenuIconsResource.ButtonDecoderSoldera))),
                async (sender, e) => {await Navigation.PushAsync(new BeginWithTemplatePage(eDecoderModel.SolderaSmartDecoder4_0));}));

            WrapLayoutCreateProject.Children.Add(CreateFrame(Translation.GetTranslation("button.nmraDccDecoder", false),
                ImageSource.FromStream((() => new MemoryStream(AppMenuIconsResource.ButtonDecoderDefault))),
                async (sender, e) => {await Navigation.PushAsync(new BeginWithEmptyPage(eDecoderModel.NMRA_DCC));}));
        }

        /// <summary>
        /// Runs on each appearance, mirroring OnDisappearing. It rebuilds the tiles, then
        /// subscribes to changes, then installs the toolbar items, and finally marks the view model
        /// loaded.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Set up Create project Buttons
            InitializeCreateProjectComponent();

            // Set up the Command Station Buttons
            foreach (iCommandStation commandStation in ViewModel.CommandStations)
            {
                // Stations already in the collection get tiles here. The handler subscribed below
                // only reacts to stations added afterwards.
                AddCommandStationButton(commandStation);
            }

            // Set up Subscription for collection changes
            ViewModel.CommandStations.CollectionChanged += CommandStations_CollectionChanged;

            // No tiles are built here for measuring cars already in the collection. Car tiles come
            // only from additions reported through this handler.
            ViewModel.SmartMeasureCars.CollectionChanged += SmartMeasureCars_CollectionChanged;

            ViewModel.RecentlyUsedFiles.CollectionChanged += RecentlyUsedFiles_CollectionChanged;
            
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Subscribed before the Add calls, so the handler also sees this page's own three
            // additions.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged;
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemSettings);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNotification);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemInformation);
            
            ViewModel.IsLoaded = true;
        }

        /// <summary>
        /// Forwards every size allocation, including rotation or window resizing, to the App so it
        /// can react to the new width and height.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ((App)Application.Current).OnWindowSizeChanged(width, height);
        }

        /// <summary>
        /// Handles only additions. For a Remove or Reset notification NewItems is null and nothing
        /// happens, so existing tiles stay until the page is rebuilt on the next appearance.
        /// </summary>
        private void CommandStations_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Exceptions from the loop are swallowed. This includes a new item that is not an
            // iCommandStation, which fails the foreach cast.
            if (e.NewItems == null){return;}
            try
            {
                foreach (iCommandStation commandStation in e.NewItems)
                {
                    AddCommandStationButton(commandStation);
                }
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Adds one tile for a command station. The tile's image is chosen by the station's runtime
        /// type, and the UI change is queued on the main thread.
        /// </summary>
        private void AddCommandStationButton(iCommandStation commandStation)
        {
            StackLayout btn_commandStation = new StackLayout { Orientation = StackOrientation.Vertical, Spacing = 25 };

            // Is iCommandStation a NetworkDeviceConnectorClient?
            // The NetworkDeviceConnectorClient has its own picture about the virtual image of the command station
            if (commandStation is NetworkDeviceConnectorClient)
            {
                // Network connector clients use their own Name and Picture stream, and their
                // tile's tap handler does nothing.
                Device.BeginInvokeOnMainThread(() => CommandStations.Children.Add(CreateFrame(((NetworkDeviceConnectorClient)commandStation).Name,
                    ImageSource.FromStream((() => ((NetworkDeviceConnectorClient)commandStation).Picture)), (sender1, e1) => { })));
                return;
            }

            // Loads the command station image resources for the current UI culture. The two true
            // arguments create the set if needed and fall back to parent cultures.
            ResourceSet resourceSet = CommandStationsResource.ResourceManager.GetResourceSet(System.Globalization.CultureInfo.CurrentUICulture, true, true);
            IDictionaryEnumerator dictionaryEnumerator = resourceSet.GetEnumerator();

            ImageSource image = null;
            // Picks the resource whose key equals the runtime type's simple name. For example, an
            // EsuECoS2 instance uses the entry keyed "EsuECoS2". If no key matches, image stays
            // null and the tile gets no picture.
            while (dictionaryEnumerator.MoveNext())
            {
                if (((string) dictionaryEnumerator.Key).Equals(commandStation.GetType().Name))
                {
                    // The lambda reads dictionaryEnumerator.Value when the image loads, not now.
                    // It still points at the matching entry because the loop breaks and the
                    // enumerator is not moved again.
                    image = ImageSource.FromStream((() => new MemoryStream((byte[]) dictionaryEnumerator.Value)));
                    break;
                }
            }

            // The tap handler shows a "connecting" HUD, waits, then chooses the target page by the
            // station's concrete type. Each branch wraps the model object in its
            // Models.Implementions counterpart before passing it to MainPage.
            Device.BeginInvokeOnMainThread(() => CommandStations.Children.Add(CreateFrame(commandStation.Name, image,
                async (sender1, e1) =>
                {
                    BrilaTor.Models.App.OnShowHud(this, new BrilaTor.EventArgs.ShowHudEventArgs()
                                        {
                                            HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.Default,
                                            Message = Translation.GetTranslation("process.commandStationConnecting", false)
                                        });

                    // The 500 ms wait blocks a thread-pool thread rather than the UI thread, so
                    // the HUD can render before navigation starts.
                    await Task.Run(() => Task.Delay(500).Wait()); // Wait a little bit

                    if (commandStation is BrilaTor.Models.CommandStations.Esu.SolderaSmartBox)
                    {
                        await Navigation.PushAsync(new MainPage(new Models.Implementions.SolderaSmartBox((BrilaTor.Models.CommandStations.Esu.SolderaSmartBox)commandStation)));
                    }
                    else if (commandStation is BrilaTor.Models.CommandStations.Esu.EsuECoS2)
                    {
                        await Navigation.PushAsync(new MainPage(new Models.Implementions.EsuECoS2((BrilaTor.Models.CommandStations.Esu.EsuECoS2)commandStation)));
                    }
                    else if (commandStation is BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard)
                    {
                        await Navigation.PushAsync(new MainPage(new Models.Implementions.SolderaProgrammerBoard((BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard)commandStation)));
                    }
                    else if (commandStation is BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer)
                    {
                        // The smart programmer is connected before any page is pushed. If the
                        // connection fails, the final else shows a "no connection" alert.
                        Models.Implementions.SolderaSmartProgrammer solderaProgrammer = new Models.Implementions.SolderaSmartProgrammer((BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer)commandStation);

                        await solderaProgrammer.Connect();

                        if (solderaProgrammer.IsConnected)
                        {
                            // Check the available firmware for the soldera smart programmer
                            SoftwareVersion softwareVersion = await SoftwareVersion.GetSoftwareVersion(BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer.SolderaSmartProgrammerSoftwareId);

                            IPlatformSpecificCode dependencyService = DependencyService.Get<IPlatformSpecificCode>();
                            if (dependencyService != null && softwareVersion != null)
                            {
                                Version solderaSmartProgrammerSoftwareVersion = solderaProgrammer.CommandStation.Firmware.Programmer;
                                Version currentAvailableSoftwareVersion = new Version(softwareVersion.Version);
                                
                                // A negative CompareTo means the device firmware is older. For
                                // example, device 1.2 against available 1.3 gives -1 and offers
                                // the update. Equal or newer versions fall through to normal
                                // navigation.
                                if (solderaSmartProgrammerSoftwareVersion.CompareTo(currentAvailableSoftwareVersion) < 0)
                                {
                                    // The HUD is removed before the alert, and the short delay
                                    // lets that happen before the dialog opens.
                                    BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());

                                    await Task.Run(() => Task.Delay(200).Wait());

                                    bool result = await Xamarin.Forms.Application.Current.MainPage.DisplayAlert(
                                        Translation.GetTranslation("dialog.solderaSmartProgrammerUpdateTitle", false),
                                        Translation.GetTranslation("dialog.solderaSmartProgrammerUpdateMessage", false),
                                        Translation.GetTranslation("dialog.install", false),
                                        Translation.GetTranslation("dialog.skip", false));

                                    // On "install", MainPage is pushed under the firmware update
                                    // page, so going back from the update lands on the
                                    // programmer's main page. On "skip", the code continues to the
                                    // first-connection check.
                                    if (result)
                                    {
                                        await Navigation.PushAsync(new MainPage(solderaProgrammer));
                                        await Navigation.PushAsync(
                                            new MasterPage(new MasterViewModel(solderaProgrammer, "debugger",
                                                new LeftMenuItem()
                                                {
                                                    Title = Translation.GetTranslation("menu.update", false),
                                                    Destination = typeof(FirmwarePage),
                                                    Parameters = new object[] { solderaProgrammer }
                                                })));
                                        return;
                                    }
                                }
                            }

                            // A first connection opens the programmer's welcome page; later
                            // connections go straight to MainPage.
                            if (solderaProgrammer.IsFirstConnection)
                            {
                                await Navigation.PushAsync(new SolderaSmartProgrammerWelcomePage(solderaProgrammer));
                            }
                            else
                            {
                                await Navigation.PushAsync(new MainPage(solderaProgrammer));
                            }
                        }
                        else
                        {
                            await DisplayAlert(Translation.GetTranslation("dialog.commandStationNoConnectionTitle", false),
                                Translation.GetTranslation("dialog.commandStationNoConnectionMessage", false),
                                Translation.GetTranslation("dialog.ok", false));
                        }
                    }
                })));
        }

        /// <summary>
        /// Adds a tile for each newly added measuring car, named after its connection and using the
        /// fixed measuring car image. Tapping it opens MainPage for that car.
        /// </summary>
        private void SmartMeasureCars_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                try
                {
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        IEnumerator enumerator = e.NewItems.GetEnumerator();

                        while (enumerator.MoveNext())
                        {
                            // The cast assumes every new item is a SmartMeasureCar.
                            SmartMeasureCar smartMeasureCar = (SmartMeasureCar) enumerator.Current;
                            CommandStations.Children.Add(CreateFrame(smartMeasureCar.Connection.Name,
                                ImageSource.FromStream((() => new MemoryStream(CommandStationsResource.SolderaSmartMeasureCar))),
                                async (sender1, e1) =>
                                {await Navigation.PushAsync(new MainPage(new Models.Implementions.SolderaSmartMeasureCar(smartMeasureCar))); }));
                        }
                    });
                }
                catch (Exception ex){ /*Ignored*/}
            }
        }

        /// <summary>
        /// Reacts to any change to the recently used files, including removals, by rebuilding the
        /// panel. The panel holds only the "open project" tile; no tile is made for the listed
        /// files themselves.
        /// </summary>
        private void RecentlyUsedFiles_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            try
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    RecentlyUsedFiles.Children.Clear();

                    // Reopen latest file
                    RecentlyUsedFiles.Children.Add(CreateFrame(Translation.GetTranslation("button.openProject", false),
                        ImageSource.FromStream((() => new MemoryStream(AppMenuIconsResource.ButtonOpen))),
                        async (sender1, e1) =>
                        {
                            try
                            {
                                // The file picker comes from the platform's global IFileAccess
                                // instance. If none is registered, the tap does nothing.
                                IFileAccess fileAccess = DependencyService.Get<IFileAccess>(DependencyFetchTarget.GlobalInstance);
                                if (fileAccess != null)
                                {
                                    using Stream stream = await fileAccess.OpenFileAndGetStream(FilePickerOptions.ProjectFileOpen);
                                    // A null stream, such as from a cancelled picker, and a file
                                    // that fails to load as a null result both end the tap without
                                    // navigation. Exceptions from opening or parsing are
                                    // swallowed.
                                    if (stream != null)
                                    {
                                        // The file is fully loaded before its stream is released,
                                        // so ProjectFile receives loaded data, not the stream.
                                        LocomotiveProgrammingFile locomotiveProgrammingFile = LocomotiveProgrammingFile.LoadFromStream(stream);
                                        stream.Dispose();

                                        if (locomotiveProgrammingFile != null)
                                        {
                                            await Navigation.PushAsync(new MainPage(new ProjectFile(locomotiveProgrammingFile)));
                                        }
                                    }
                                }
                            }
                            catch (Exception exception)
                            {
                                // Ignored
                            }
                        }));
                });
            }
            catch (Exception ex)
            {
                // ignored
            }
        }
    }
}
