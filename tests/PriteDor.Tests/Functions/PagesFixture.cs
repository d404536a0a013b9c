/*
 * Shared base for the function page tests, setting up an isolated program-data folder, a station
 * connected on the programming track and a running App. Its helpers open pages, drive controls and
 * read the device's CVs. InitializeAsync must run before any helper: it swaps the global
 * ProgramDataPath, fills the decoder model database and connects the station. DisposeAsync undoes
 * these steps in reverse. Every control change and page event goes through OnMain, so
 * Xamarin.Forms objects are touched on the main thread only. The xUnit collection keeps these
 * classes from running alongside other tests that swap the same global path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Functions
{
    /// <summary>
    /// The equipment, function key and mapping pages on the headless platform, opened through
    /// their menu entries for a project or for a decoder on the SmartProgrammer stand-in's
    /// programming track, in a program-data folder of its own.
    /// </summary>
    [Collection("ProgramData")]
    public abstract class PagesFixture : IAsyncLifetime
    {
        /// <summary>
        /// Two decoder models shared by the subclasses; InitializeAsync stores both in the database
        /// of the fresh folder.
        /// </summary>
        protected static readonly DecoderModel IntelliDrive = new DecoderModel { Manufacturer = "A2000000", Model = "240C3229", Class = "IntelliDrive2", Socket = "652" };
        protected static readonly DecoderModel Xp51 = new DecoderModel { Manufacturer = "A2000000", Model = "380C3C29", Class = "XP5_1", Socket = "652", HasFeatureSolderaSound = true };
        /// <summary>
        /// Started as a field initializer, so xUnit's new class instance per test gives every test
        /// its own running device.
        /// </summary>
        protected readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        /// <summary>
        /// A GUID-named folder under the temp path per test; the previous global path is kept so
        /// DisposeAsync can restore it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        protected Station station;
        protected App app;

        public async Task InitializeAsync()
        {
            Forms.Init();
            // The path is switched before the database is used, so both inserts land in the new
            // folder's database.
            BrilaTor.Models.App.ProgramDataPath = folder;
            await BrilaTor.Models.App.Database.InsertAsync(IntelliDrive);
            await BrilaTor.Models.App.Database.InsertAsync(Xp51);
            station = new Station(device.Address);
            Assert.True(await station.Connect());
            // The station is put on the programming track, where OnTrack's decoders are read and
            // written.
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            // The toolbar view model is a shared instance, so items left by an earlier test are
            // cleared before Toolbar looks items up by text.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Clear();
        }

        public async Task DisposeAsync()
        {
            // Teardown disconnects, stops the device, restores the path, then deletes the folder
            // and everything in it.
            await station.Disconnect();
            device.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// A decoder of the class on the programming track, read as it is needed.
        /// </summary>
        protected T OnTrack<T>(Func<Locomotive, T> create, bool writeDirect) where T : BaseDecoder
        {
            // The callback wraps a locomotive at address "3" on this station into the decoder type
            // under test.
            var decoder = create(new Locomotive(station, "3", null));
            // Reading is always automatic; writeDirect decides whether changes are written as they
            // are made.
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            decoder.Decoder.AutomaticWriteConfigurationVariable = writeDirect;
            return decoder;
        }

        protected byte? Paged(byte page, byte bank, int cv)
        {
            // Null when the device's decoder holds no value there; Paged(1, 1, 263) reads CV 263
            // on page 1, bank 1.
            return device.Decoder.TryReadPaged(page, bank, cv, out byte value) ? value : (byte?)null;
        }

        protected static ProjectFile Project(eDecoderModel decoderType)
        {
            // A new project for the decoder type with an 8-pin plug; it is serialized only when
            // Reopen saves it.
            return new ProjectFile(new LocomotiveProgrammingFile { DecoderType = decoderType, ConnectorPlug = eConnectorPlug._8_Pin_Quick_Dismantling });
        }

        /// <summary>
        /// The project as its file was saved, opened again.
        /// </summary>
        protected static ProjectFile Reopen(ProjectFile project)
        {
            // The file is saved to bytes and loaded from a MemoryStream, so nothing is written
            // into the folder.
            return new ProjectFile(LocomotiveProgrammingFile.LoadFromStream(new MemoryStream(project.File.Save())));
        }

        /// <summary>
        /// The page of the object's menu entry, opened as the menu opens it, shown on top.
        /// </summary>
        protected async Task<T> Open<T>(object currentObject) where T : Page
        {
            // Single fails the test when the object's menu has no entry, or more than one, for
            // page type T.
            var entry = PriteDor.Models.Menu.For(currentObject).Single(e => e.Page == typeof(T));
            // The page is taken from a MasterViewModel built on the main thread; the cast fails if
            // the entry opens another type.
            var page = (T)(Page)await OnMain(() => new MasterViewModel(currentObject, entry.Group, entry.ToLeftMenuItem(currentObject)).CurrentPage);
            // The outer await gets the PushAsync task from the main thread, and the inner one
            // waits for the push itself.
            await await OnMain(() => Navigation.PushAsync(page));
            // Appearing is sent after the push, so the page's appearing logic has run before the
            // test uses it.
            await Appear(page);
            return page;
        }

        protected INavigation Navigation => app.MainPage.Navigation;

        /// <summary>
        /// Throws if the main page is not a NavigationPage; Shown and the tests compare pages
        /// against this.
        /// </summary>
        protected Page Top => ((NavigationPage)app.MainPage).CurrentPage;

        protected async Task<T> Shown<T>() where T : Page
        {
            // Until polls until the page of type T is on top; it is then sent Appearing before
            // being returned.
            await Until(() => Top is T);
            var page = (T)Top;
            await Appear(page);
            return page;
        }

        protected static Task Appear(Page page) => OnMain(() => { ((IPageController)page).SendAppearing(); return true; });

        protected static Task Disappear(Page page) => OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });

        protected static Task Set(Action action) => OnMain(() => { action(); return true; });

        protected static Task Tap(Button button) => Set(() => ((IButtonController)button).SendClicked());

        /// <summary>
        /// Null when no item has the text, while two items with the same text fail SingleOrDefault;
        /// null entries in the list never match.
        /// </summary>
        protected static ToolbarItem Toolbar(string text) => ToolbarItemsViewModel.GetInstance().ToolbarItems.SingleOrDefault(item => item?.Text == text);

        /// <summary>
        /// When no item has the text, the cast yields null and Activate throws on the main thread,
        /// failing the test.
        /// </summary>
        protected static Task Click(string toolbarItem) => Set(() => ((IMenuItemController)Toolbar(toolbarItem)).Activate());

        /// <summary>
        /// Chooses the list item whose text is given, as a tap does.
        /// </summary>
        protected static Task Choose<TItem>(ListView list, Func<TItem, bool> item) => Set(() => list.SelectedItem = list.ItemsSource.Cast<TItem>().Single(item));
    }
}
