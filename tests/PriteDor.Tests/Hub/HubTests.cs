/*
 * Exercises the hub pages on the headless platform. It covers the welcome page's discovery of a
 * programmer and a measure car, and a project's grouped menu with its search and master page. It
 * also covers writing a decoder's pending CVs from its hub and leaving the last hub. Each test
 * gets a started SmartProgrammerDevice and a fresh program-data folder. The constructor swaps that
 * folder's path into the global setting and Dispose restores the old one. Pages are created and
 * their events sent on the main thread through OnMain, and asynchronous results are polled with
 * Until.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Cars.SolderaMeasureCar;
using Devices.MeasureCar;
using Devices.SmartProgrammer;
using Menu = PriteDor.Models.Menu;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.Views;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.Hub
{
    /// <summary>
    /// The hub: the welcome page's device tiles, a project's menu groups and a menu entry's page,
    /// on the headless platform.
    /// </summary>
    [Collection("ProgramData")]
    public class HubTests : IDisposable
    {
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public HubTests()
        {
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            // The device's address is stored under the programmer address setting before any page
            // is created.
            BrilaTor.Models.App.SetSetting("SolderaSmartProgrammerAddresses", device.Address);
        }

        public void Dispose()
        {
            device.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task WelcomePageShowsATileForTheDiscoveredProgrammerAndMeasureCar()
        {
            // The measure car device is disposed when the block ends, after its connection has
            // been closed.
            using (var car = new MeasureCarDevice(100))
            {
                BrilaTor.Models.App.SetSetting("MeasureCarSerialPort", car.PortName);
                // The discovery handler is registered as the IMeasureCarConnectionHandler
                // singleton before the welcome page is built.
                DependencyService.RegisterSingleton<IMeasureCarConnectionHandler>(new HeadlessStart.SerialMeasureCarDiscover());
                var welcome = await OnMain(() => new WelcomePage());
                await OnMain(() => { ((IPageController)welcome).SendAppearing(); return true; });
                // Discovery fills both lists asynchronously; the test waits until exactly one of
                // each is found.
                await Until(() => welcome.ViewModel.CommandStations.Count == 1 && welcome.ViewModel.SmartMeasureCars.Count == 1);
                var names = new[] { welcome.ViewModel.CommandStations[0].Name, welcome.ViewModel.SmartMeasureCars[0].Connection.Name };
                // Tiles can lag behind the view model, so the names are also awaited among the
                // page's labels.
                await Until(() => names.All(Labels(welcome).Contains));
                Assert.Contains(Translation("button.nmraDccDecoder"), Labels(welcome));

                // On the next appearance, each keeps its one tile.
                await OnMain(() => { ((IPageController)welcome).SendDisappearing(); ((IPageController)welcome).SendAppearing(); return true; });
                // A fixed pause gives a second discovery round time to add duplicate tiles before
                // one tile per name is required.
                await Task.Delay(500);
                await Until(() => names.All(name => Labels(welcome).Count(l => l == name) == 1));
                Assert.Single(welcome.ViewModel.CommandStations);
                await welcome.ViewModel.SmartMeasureCars[0].Connection.Disconnect();
            }
        }

        [Fact]
        public async Task HubListsTheProjectsGroupsAndAnEntryOpensItsPageForTheProject()
        {
            var project = new ProjectFile(eDecoderModel.SolderaSmartDecoder4_1);
            var hub = await OnMain(() => new MainPage(project));
            var groups = hub.ViewModel.Groups;
            Assert.NotEmpty(groups);
            // There must be one group per distinct Group among the project's menu entries.
            Assert.Equal(Menu.For(project).Select(e => e.Group).Distinct().Count(), groups.Count);
            Assert.NotNull(hub.ToolbarItemSave);

            // The search lists the entries whose title holds the text, for this object only.
            var entry = Menu.For(project).First();
            var search = hub.SearchViewModel;
            search.SearchFor(Translation(entry.Title));
            Assert.True(search.SearchResultVisible);
            // Every search result must lead to a page of the project's own menu, so entries meant
            // for other object types are not offered.
            Assert.All(search.SearchResults, item => Assert.Contains(Menu.For(project), e => e.Page == item.Destination));

            // The group's first entry opens for the project, beside the group's menu.
            var master = await OnMain(() => new MasterViewModel(project, groups[0].Main, groups[0]));
            var first = Menu.For(project).First(e => e.Group == groups[0].Main);
            Assert.IsType(first.Page, master.CurrentPage);
            // Building the master view model records the project as the open object; the end of
            // the test checks this again.
            Assert.Same(project, MasterViewModel.OpenObject);
            Assert.Equal(Menu.For(project).Count(e => e.Group == groups[0].Main), master.LeftMenuItems.Count);
            // Only the entry whose page is shown is marked active.
            Assert.True(master.LeftMenuItems.Single(i => i.Destination == first.Page).IsActive);

            // Another entry chosen in the menu becomes the active one, on the main thread only.
            var menu = await OnMain(() => new MasterMenuPage(master));
            // The entry picked must differ from the open one and must not be an expert entry.
            var other = master.LeftMenuItems.First(i => i.Destination != first.Page && !i.IsExpert);
            bool offMain = false;
            // IsInvokeRequired is true when a change is raised off the main thread; through |= a
            // single such change keeps offMain true.
            other.PropertyChanged += (sender, e) => offMain |= Device.IsInvokeRequired;
            await OnMain(() => menu.ItemsListView.SelectedItem = other);
            await Until(() => other.IsActive && master.CurrentPage.GetType() == other.Destination);
            Assert.False(offMain);

            // Back from another object's hub, the menu's object is the open one again.
            var page = await OnMain(() => new MasterPage(master));
            // A MainViewModel for a second project is built as another object's hub would build
            // it; appearing again must bring the first project back.
            new MainViewModel(new ProjectFile(eDecoderModel.SolderaSmartDecoder4_1));
            await OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
            Assert.Same(project, MasterViewModel.OpenObject);
        }

        [Fact]
        public async Task WriteOnADecodersHubStoresItsChangedCvsOnTheProgrammer()
        {
            var station = new BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer(device.Address);
            Assert.True(await station.Connect());
            var decoder = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new BrilaTor.Models.Cars.Locomotive(station, "3", null), null));
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            var hub = await OnMain(() => new MainPage(decoder));
            await OnMain(() => { ((IPageController)hub).SendAppearing(); return true; });
            // Once the hub has appeared, the programmer's mode is expected to be off.
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);

            decoder.EngineVoltageMinimum = 9;
            // Automatic writing is off for this decoder, so the change only waits:
            // StoreChangesState stays false until Write stores it.
            Assert.False(decoder.StoreChangesState);
            await OnMain(() => { ((IMenuItemController)hub.ToolbarItemWrite).Activate(); return true; });
            await Until(() => decoder.StoreChangesState);
            // CV 2 must now hold 9, and the programmer must be back in the off mode after the
            // write.
            Assert.True(device.Decoder.TryRead(2, out byte cv2));
            Assert.Equal(9, cv2);
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
            await station.Disconnect();
        }

        [Fact]
        public async Task BackFromTheLastHubReleasesTheDecodersStationAlsoAfterItsPrompt()
        {
            // This test uses an App of its own and pushes its hubs onto that app's navigation.
            var app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            // A decoder whose car has no station has none to release.
            var alone = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new BrilaTor.Models.Cars.Locomotive(null, "3", null), null)) { Decoder = { AutomaticWriteConfigurationVariable = true } };
            var hub = await OnMain(() => new MainPage(alone));
            await await OnMain(() => app.MainPage.Navigation.PushAsync(hub));
            // Back on a hub whose decoder has no station must still pop it.
            await OnMain(() => app.MainPage.SendBackButtonPressed());
            await Until(() => Top(app) != hub);

            // Changes waiting to be written are asked for first (not written here).
            var station = new BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer(device.Address);
            Assert.True(await station.Connect());
            var decoder = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new BrilaTor.Models.Cars.Locomotive(station, "3", null), null));
            hub = await OnMain(() => new MainPage(decoder) { IsPlatformEnabled = true });
            await await OnMain(() => app.MainPage.Navigation.PushAsync(hub));
            decoder.EngineVoltageMinimum = 9;
            // The power mode is changed before leaving, so the final check shows leaving returned
            // the device to ModeOff.
            await OnMain(() => station.PowerMode = 2);
            // The prompt's answer is fed as "n" through standard input, so the back navigation
            // goes on without writing.
            Console.SetIn(new StringReader("n\n"));
            await OnMain(() => app.MainPage.SendBackButtonPressed());
            await Until(() => Top(app) != hub);
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
        }

        /// <summary>
        /// Looks up the translated text of a key such as "button.nmraDccDecoder".
        /// </summary>
        private static string Translation(string key) => BrilaTor.Translation.Translation.GetTranslation(key);
    }
}
