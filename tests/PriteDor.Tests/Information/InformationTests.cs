/*
 * Covers the programmer's pages and a decoder's pages reached through its menu. The programmer
 * pages are the first-connection WiFi welcome, firmware update, each information entry, protocol,
 * SUSI and WiFi configuration, current state, error log and reset. The decoder pages are power
 * management, error log, reset and detail with its update. InitializeAsync starts a ProductServer
 * and points the ProductServerAddress setting at it, then fills the product database from it. It
 * also connects a programmer wrapper to the started device, and DisposeAsync undoes each step.
 * Most checks change a view model, then read the device's Configuration or its decoder's CVs, or
 * connect a second time to read values back.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Files;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.Views;
using PriteDor.Views.CommandStation;
using PriteDor.Views.Common;
using PriteDor.Views.Debugger;
using PriteDor.Views.Information;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;
using SmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;
using Menu = PriteDor.Models.Menu;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Information
{
    /// <summary>
    /// The information and debugger pages of a SmartProgrammer and its decoder, and its first
    /// connection, on the headless platform against the programmer and product-server stand-ins.
    /// </summary>
    [Collection("ProgramData")]
    public class InformationTests : IAsyncLifetime
    {
        /// <summary>
        /// Each test has its own server, device and folder; the folder path is global and is
        /// restored in DisposeAsync.
        /// </summary>
        private readonly ProductServer.Server server = new ProductServer.Server();
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        private SmartProgrammer programmer;
        private App app;

        public async Task InitializeAsync()
        {
            Forms.Init();
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            // The product database update against this server must succeed, or the test fails
            // during setup.
            Assert.True(await ProductDatabase.Update());
            programmer = new SmartProgrammer(new Station(device.Address));
            // The wrapper stays connected for the whole test and is disconnected first in
            // DisposeAsync.
            Assert.True(await programmer.Connect());
            app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
        }

        public async Task DisposeAsync()
        {
            await programmer.Disconnect();
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task FirstConnectionStoresTheDetectedWiFiNetworkAndGoesOnToTheMainPage()
        {
            // An empty stored SSID on the device is what makes the programmer count as first
            // connected here.
            device.Configuration["WiFiSsid"] = string.Empty;
            Assert.True(programmer.IsFirstConnection);
            var page = await Show(() => new SolderaSmartProgrammerWelcomePage(programmer));
            // With no network known yet, connecting to WiFi is not offered.
            Assert.False(page.ViewModel.CanConnectToWiFi);

            // No network detected or typed: Connect is refused and nothing is stored.
            await OnMain(() => Click(page.ToolbarItemConnect));
            // Connect with no network keeps the welcome page on top and leaves the device's SSID
            // empty.
            Assert.Same(page, Top(app));
            Assert.Equal(string.Empty, device.Configuration["WiFiSsid"]);

            // Refresh is expected to take the network name from the LocalWiFiSsid setting into the
            // view model.
            BrilaTor.Models.App.SetSetting("LocalWiFiSsid", "Railway room");
            await OnMain(() => Click(page.ToolbarItemRefresh));
            Assert.Equal("Railway room", page.ViewModel.WiFiSsid);
            page.ViewModel.WiFiPassword = "secret";
            await OnMain(() => Click(page.ToolbarItemConnect));
            // A successful connect replaces the welcome page with the main page, removes it from
            // the stack and ends the first connection.
            await Until(() => Top(app) is MainPage);
            Assert.Equal("Railway room", device.Configuration["WiFiSsid"]);
            Assert.Equal("secret", device.Configuration["WiFiPassword"]);
            Assert.False(programmer.IsFirstConnection);
            Assert.DoesNotContain(page, app.MainPage.Navigation.NavigationStack);
        }

        [Fact]
        public async Task SkipGoesOnToTheMainPageWithoutStoringANetwork()
        {
            device.Configuration["WiFiSsid"] = string.Empty;
            var page = await Show(() => new SolderaSmartProgrammerWelcomePage(programmer));
            await OnMain(() => Click(page.ToolbarItemSkip));
            await Until(() => Top(app) is MainPage);
            // Skip stores nothing on the device, so the programmer still counts as first
            // connected.
            Assert.True(programmer.IsFirstConnection);
        }

        [Fact]
        public async Task FirmwarePageInstallsThePublishedFirmwareIntoTheProgrammer()
        {
            var page = await Show(() => new FirmwarePage(programmer));
            // The device starts at 1.4.0, and the server is expected to publish 1.6.2.
            Assert.Equal("1.4.0", page.ViewModel.Firmware1CurrentVersion);
            await Until(() => page.ViewModel.Firmware1AvailableVersion == "1.6.2" && page.ToolbarItems.Contains(page.ToolbarInstallUpdate));

            await OnMain(() => Click(page.ToolbarInstallUpdate));
            // The install item leaves the toolbar when the update ends; the wait gets a larger
            // limit of 20 for the upload.
            await Until(() => !page.ToolbarItems.Contains(page.ToolbarInstallUpdate), 20);
            Assert.Equal(new Version(1, 6, 2), device.FirmwareVersion);
            // The bytes the device received must equal the programmer software the server
            // publishes.
            Assert.Equal(await (await SoftwareVersion.GetSoftwareVersion(Station.SolderaSmartProgrammerSoftwareId)).GetData(), device.ProgrammerFirmware);
            Assert.Equal("1.6.2", page.ViewModel.Firmware1CurrentVersion);
            // With 1.6.2 installed, no further update is reported.
            Assert.False(await programmer.FirmwareCheckUpdate());
        }

        [Fact]
        public async Task TheProgrammersMenuOpensEachInformationPageForIt()
        {
            // Entries of the information group; the expected array fixes both their content and
            // their order.
            string[] titles = Menu.For(programmer).Where(entry => entry.Group == "information").Select(entry => entry.Title).ToArray();
            Assert.Equal(new[] { "menu.protocolConfiguration", "menu.currentState", "menu.wiFiConfiguration", "menu.susiProtocol", "menu.decoderDetail", "menu.decoderReset", "menu.errorLog" }, titles);
            Assert.Contains(Menu.For(programmer), entry => entry.Page == typeof(SettingsPspPage));
            Assert.Contains(Menu.For(programmer), entry => entry.Page == typeof(FirmwarePage));
            foreach (string title in titles)
            {
                // Every entry must build a page; the cast to ContentPage fails for any other kind.
                Assert.NotNull(await Open<ContentPage>(programmer, title));
            }

            // The optional view goes with the entry: protocols and power both show.
            var protocols = await Open<CommandStationProtocolConfigurationPage>(programmer, "menu.protocolConfiguration");
            // From this entry both sections show, while the settings page's power route shows
            // power only.
            Assert.True(protocols.ViewModel.IsProtocolsVisible && protocols.ViewModel.IsPowerVisible);
        }

        [Fact]
        public async Task ProtocolSusiAndWiFiChangesAreStoredInTheProgrammerAndReadBack()
        {
            var protocols = await Open<CommandStationProtocolConfigurationPage>(programmer, "menu.protocolConfiguration");
            // The device's maximum track voltage starts at 18.
            Assert.Equal(18, protocols.ViewModel.ProtocolConfiguration.TrackDigitalVoltageMaximum);
            protocols.ViewModel.ProtocolConfiguration.TrackDigitalVoltageMaximum = 20;
            protocols.ViewModel.ProtocolConfiguration.IsProtocolMfxEnabled = true;
            var susi = await Open<SusiProtocolPage>(programmer, "menu.susiProtocol");
            susi.ViewModel.Susi.SusiProtocolDelayPackets = 12;
            susi.ViewModel.Susi.IsSusiProtocolSendFunctionGroup9 = true;
            // Setting a view model property is enough to store it; the device keeps text values,
            // with true as "1".
            Assert.Equal("20", device.Configuration["TrackDigitalVoltageMaximum"]);
            Assert.Equal("1", device.Configuration["IsProtocolMfxEnabled"]);
            Assert.Equal("12", device.Configuration["SusiProtocolDelayPackets"]);
            Assert.Equal("1", device.Configuration["IsSusiProtocolSendFunctionGroup9"]);

            // Another connection to the programmer reads them back.
            var again = new SmartProgrammer(new Station(device.Address));
            Assert.True(await again.Connect());
            Assert.Equal(20, (await Open<CommandStationProtocolConfigurationPage>(again, "menu.protocolConfiguration")).ViewModel.ProtocolConfiguration.TrackDigitalVoltageMaximum);
            Assert.Equal(12, (await Open<SusiProtocolPage>(again, "menu.susiProtocol")).ViewModel.Susi.SusiProtocolDelayPackets);

            // WiFi: a network without a name is refused; a named one is stored and shown on reopening.
            var wiFi = await Open<WiFiConfigurationPage>(again, "menu.wiFiConfiguration");
            // The device's stored network name is "Layout" at start.
            Assert.Equal("Layout", wiFi.ViewModel.WiFiSsid);
            // Shown again, it lists Store once; left, it no longer takes the shared toolbar's items.
            await OnMain(() => { ((IPageController)wiFi).SendDisappearing(); ((IPageController)wiFi).SendAppearing(); return true; });
            Assert.Single(wiFi.ToolbarItems, item => item == wiFi.ToolbarItemStoreConfiguration);
            await OnMain(() => { ((IPageController)wiFi).SendDisappearing(); return true; });
            Assert.False(await FollowsToolbar(wiFi));
            wiFi.ViewModel.WiFiSsid = string.Empty;
            await OnMain(() => Click(wiFi.ToolbarItemStoreConfiguration));
            // An empty name is refused: the device keeps "Layout".
            Assert.Equal("Layout", device.Configuration["WiFiSsid"]);
            wiFi.ViewModel.WiFiSsid = "Railway room";
            wiFi.ViewModel.WiFiPassword = "secret";
            await OnMain(() => Click(wiFi.ToolbarItemStoreConfiguration));
            // Reopened through the first wrapper, the page shows the name the second wrapper
            // stored.
            Assert.Equal("Railway room", (await Open<WiFiConfigurationPage>(programmer, "menu.wiFiConfiguration")).ViewModel.WiFiSsid);
            Assert.Equal("secret", device.Configuration["WiFiPassword"]);
            await again.Disconnect();
        }

        [Fact]
        public async Task CurrentStateFollowsTheTrack()
        {
            var page = await Open<CommandStationCurrentStatePage>(programmer, "menu.currentState");
            // IsLoaded turns true once first values are read; with the track off, the voltage
            // reads 0.
            await Until(() => page.ViewModel.IsLoaded);
            Assert.Equal(0, page.ViewModel.TrackVoltage);
            programmer.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            // After switching to main-track programming, the page must show 18 and 0.01 within a
            // limit of 5.
            await Until(() => page.ViewModel.TrackVoltage == 18 && page.ViewModel.TrackCurrent == 0.01, 5);
        }

        [Fact]
        public async Task ErrorLogShowsWhatTheProgrammerRefusedAndClearingEmptiesIt()
        {
            // ShortCircuit adds the first entry to the device's error log; the refused value 30
            // adds the second.
            device.ShortCircuit();
            // The device refuses 30 as out of range, so the setter throws.
            Assert.ThrowsAny<Exception>(() => programmer.TrackDigitalVoltageMaximum = 30);
            var page = await Open<ErrorPage>(programmer, "menu.errorLog");
            await Until(() => page.ViewModel.Entries.Length == 2);
            Assert.Equal("short circuit", page.ViewModel.Entries[0]);
            // Entries are listed oldest first, in the device's own wording.
            Assert.Equal("CONFIG SET TrackDigitalVoltageMaximum 30: out of range", page.ViewModel.Entries[1]);

            await OnMain(() => Click(page.ToolbarItemResetErrorLog));
            await Until(() => page.ViewModel.Entries.Length == 0);
            // Clearing also empties the device's log, not only the page.
            Assert.Empty(device.ErrorLog);
        }

        [Fact]
        public async Task ResetRestoresTheDecodersCvsOnlyWhenChosen()
        {
            // CV 1 and CV 347 on page 8, bank 0 are given values that a reset would change.
            device.Decoder.Set(1, 42);
            device.Decoder.SetPaged(8, 0, 347, 25);
            var page = await Open<DecoderResetPage>(programmer, "menu.decoderReset");
            // The decoder on the programmer's track is not known by its settings: no factory overwrite.
            Assert.Null(page.ToolbarItemOverwriteFactorySettings);

            await OnMain(() => Click(page.ToolbarItemExecuteReset));
            // A fixed pause leaves time for a reset; without the option checked, CV 1 must still
            // be 42.
            await Task.Delay(300);
            Assert.True(device.Decoder.TryRead(1, out byte address) && address == 42);

            page.ViewModel.IsOptionChecked = true;
            await OnMain(() => Click(page.ToolbarItemExecuteReset));
            // The page unchecks the option once the reset is done, which marks the end to wait
            // for.
            await Until(() => !page.ViewModel.IsOptionChecked);
            // After the chosen reset, CV 1 holds 3, the paged CV is gone, CV 8 holds 162 and the
            // track is off again.
            Assert.True(device.Decoder.TryRead(1, out address) && address == 3);
            Assert.False(device.Decoder.TryReadPaged(8, 0, 347, out _));
            Assert.True(device.Decoder.TryRead(8, out byte manufacturer) && manufacturer == 162);
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
        }

        [Fact]
        public async Task ADecodersPowerManagementErrorLogAndFactorySettingsGoThroughItsCvTable()
        {
            // The decoder's CVs are read and written on the programming track.
            programmer.CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            var decoder = Decoder();
            // The error CV is filled before any page opens; the error log below must list it as
            // "Error 1" and "Error 3".
            device.Decoder.SetPaged(8, 0, 495, 0x05);
            var power = await Open<PowerManagementPage>(decoder, "menu.powerManagement");
            power.ViewModel.PowerManagement.PowerLostDataTimeout = 25;
            power.ViewModel.PowerManagement.IsPowerLostSpeedRecoverEnabled = true;
            // Each property write goes straight to a paged CV on page 8, bank 0: the timeout to CV
            // 347, the recover flag as 0x40 to CV 322.
            Assert.True(device.Decoder.TryReadPaged(8, 0, 347, out byte timeout) && timeout == 25);
            Assert.True(device.Decoder.TryReadPaged(8, 0, 322, out byte flags) && flags == 0x40);
            // A new decoder object reads the timeout back from the device.
            Assert.Equal(25, (await Open<PowerManagementPage>(Decoder(), "menu.powerManagement")).ViewModel.PowerManagement.PowerLostDataTimeout);

            var errorLog = await Open<ErrorPage>(decoder, "menu.errorLog");
            await Until(() => errorLog.ViewModel.Entries.SequenceEqual(new[] { "Error 1", "Error 3" }));
            errorLog.ViewModel.ClearErrorLogCommand.Execute(null);
            // Clearing writes 0 to the error CV.
            Assert.True(device.Decoder.TryReadPaged(8, 0, 495, out byte errors) && errors == 0);

            var reset = await Open<DecoderResetPage>(decoder, "menu.decoderReset");
            // Unlike the programmer's reset page, this decoder's has the factory overwrite item;
            // it sets the timeout CV back to 0.
            await OnMain(() => Click(reset.ToolbarItemOverwriteFactorySettings));
            await Until(() => device.Decoder.TryReadPaged(8, 0, 347, out timeout) && timeout == 0);
        }

        [Fact]
        public async Task DecoderDetailsFromTheHubShowTheDecoderBeneathTheReadingHudAndItsUpdate()
        {
            // The reading HUD lies over the page, which stays the page shown.
            var shownBeneath = new System.Collections.Generic.List<bool>();
            // Runs on the main thread and records, for each HUD shown, whether a popup is open
            // while no modal page is pushed.
            EventHandler<BrilaTor.EventArgs.ShowHudEventArgs> onHud = (sender, e) => Device.BeginInvokeOnMainThread(() =>
                shownBeneath.Add(Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopupStack.Count > 0 && app.MainPage.Navigation.ModalStack.Count == 0));
            BrilaTor.Models.App.ShowHud += onHud;
            MenuEntry entry = Menu.For(programmer).Single(e => e.Title == "menu.decoderDetail");
            // The detail page is reached through a MasterPage pushed onto the app, as the hub
            // does.
            var master = await OnMain(() => new MasterPage(new MasterViewModel(programmer, entry.Group, entry.ToLeftMenuItem(programmer))));
            await await OnMain(() => app.MainPage.Navigation.PushAsync(master));
            var page = (DecoderDetailPage)master.ViewModel.CurrentPage;
            await OnMain(() => { page.IsPlatformEnabled = true; ((IPageController)page).SendAppearing(); return true; });
            // Reading the decoder can take a while, so the wait gets a limit of 15.
            await Until(() => page.ViewModel.DecoderDetail != null, 15);
            // The handler is removed before the checks, so later HUDs add nothing to the list.
            BrilaTor.Models.App.ShowHud -= onHud;
            // At least one HUD must have been shown, and every one as a popup over the page rather
            // than a modal.
            Assert.True(shownBeneath.Count > 0 && shownBeneath.All(shown => shown));
            Assert.Equal("SmartDecoder XP 5.1 PluX22", page.ViewModel.DecoderDetail.Product);
            Assert.StartsWith("5.1.12", page.ViewModel.DecoderDetail.Model);
            // The server is expected to publish a newer firmware than the one read, so an update
            // is offered.
            Assert.True(page.ViewModel.DecoderUpdateAvailable);
            await Until(() => ToolbarItemsViewModel.GetInstance().ToolbarItems.Contains(page.ToolbarItemUpdate));

            // The detail object read before the update; the wait below ends once the page holds a
            // different one.
            var read = page.ViewModel.DecoderDetail;
            await OnMain(() => Click(page.ToolbarItemUpdate));
            // Once updated, the decoder is read again and shows the version it now runs.
            await Until(() => page.ViewModel.DecoderDetail != read, 30);
            byte[] image = SolderaDecoderFirmwareFile.Load(await (await SoftwareVersion.GetSoftwareVersion("XP5_1")).GetData()).FileData;
            // The decoder must now hold the FileData of the firmware file published for "XP5_1",
            // and be out of its bootloader.
            Assert.Equal(image, device.Decoder.Firmware);
            Assert.False(device.Decoder.IsInBootloader);
            Assert.StartsWith("5.1.14", page.ViewModel.DecoderDetail.Model);
            Assert.False(page.ViewModel.DecoderUpdateAvailable);
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
        }

        [Fact]
        public async Task SettingsPageChoosesAProgrammerAndOpensItsPages()
        {
            BrilaTor.Models.App.SetSetting("SolderaSmartProgrammerAddresses", device.Address);
            // With the programmer as the open object, the settings page must list this very
            // wrapper.
            MasterViewModel.OpenObject = programmer;
            var page = await Show(() => new SettingsPspPage());
            // A fixed pause lets the page's list fill before exactly one entry is required.
            await Task.Delay(500);
            var listed = Assert.Single(page.ViewModel.SolderaSmartProgrammers);
            Assert.Same(programmer, listed.SolderaSmartProgrammer);
            var toolbar = ToolbarItemsViewModel.GetInstance().ToolbarItems;
            // The WiFi item is not offered until a programmer is selected.
            Assert.DoesNotContain(page.ToolbarItemWiFiSettings, toolbar);

            page.ViewModel.SelectedSolderaSmartProgrammer = listed;
            // Selecting the programmer must report a firmware update and add the WiFi item.
            await Until(() => page.ViewModel.IsFirmwareUpdateAvailable && toolbar.Contains(page.ToolbarItemWiFiSettings));
            await OnMain(() => Click(page.ToolbarItemWiFiSettings));
            await Until(() => Top(app) is WiFiConfigurationPage);
            // The WiFi page is popped so the Power item can push the next page.
            await await OnMain(() => app.MainPage.Navigation.PopAsync());
            await OnMain(() => Click(page.ToolbarItemPowerSettings));
            await Until(() => Top(app) is CommandStationProtocolConfigurationPage);
            var power = (CommandStationProtocolConfigurationPage)Top(app);
            Assert.True(power.ViewModel.IsPowerVisible);
            // Reached from settings, only the power section shows.
            Assert.False(power.ViewModel.IsProtocolsVisible);

            // Left, the page no longer takes the shared toolbar's items.
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
            Assert.False(await FollowsToolbar(page));
        }

        /// <summary>The page of the object's menu entry, as MasterPage opens it, shown.</summary>
        private async Task<T> Open<T>(object currentObject, string title) where T : Page
        {
            // Unlike the fixture's Open, the entry is found by its title key, and the page is only
            // made to appear, not pushed.
            MenuEntry entry = Menu.For(currentObject).Single(e => e.Title == title);
            var page = (T)(Page)await OnMain(() => new MasterViewModel(currentObject, entry.Group, entry.ToLeftMenuItem(currentObject)).CurrentPage);
            await OnMain(() => { page.IsPlatformEnabled = true; ((IPageController)page).SendAppearing(); return true; });
            return page;
        }

        /// <summary>The XP 5.1 on the programmer's track, its CVs read and written at once.</summary>
        private SolderaSmartDecoderXP5_1 Decoder()
        {
            // The model is fetched by manufacturer and model identifier, run synchronously because
            // Decoder is not async.
            var model = BrilaTor.Helpers.AsyncHelpers.RunSync(() => DecoderModel.GetDecoderModel("A2000000", "2A110C29"));
            var decoder = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(programmer.CommandStation, "3", null), model));
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            decoder.Decoder.AutomaticWriteConfigurationVariable = true;
            return decoder;
        }

        private async Task<T> Show<T>(Func<T> create) where T : Page
        {
            // Unlike Open, Show pushes the page onto the app's navigation, so Top(app) and back
            // navigation see it.
            T page = await OnMain(create);
            await await OnMain(() => app.MainPage.Navigation.PushAsync(page));
            await OnMain(() => { page.IsPlatformEnabled = true; ((IPageController)page).SendAppearing(); return true; });
            return page;
        }
    }
}
