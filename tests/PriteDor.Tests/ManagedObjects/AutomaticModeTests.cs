/*
 * Drives the automatic-mode pages against the SmartProgrammer device and a local product server,
 * checking both the view models and what reaches the device. Each test gets its own program-data
 * folder and a started server whose address is stored as a setting. The server is stopped and the
 * folder removed only after the base class has torn down. The scenario test walks the pages in the
 * order a user would: load and pick a scenario, give it a locomotive, an accessory and sensors,
 * then start and stop it. It waits on view-model state with Until, and uses fixed sleeps only
 * where nothing is expected to change.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Devices.SmartProgrammer;
using PriteDor.ViewModels.AutomaticMode;
using PriteDor.Views.AutomaticMode;
using PriteDor.Views.Create;
using Xamarin.Forms;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.ManagedObjects
{
    /// <summary>
    /// The automatic mode of a SmartProgrammer: its sensors, and a scenario from the product
    /// server loaded, given its locomotive, sensors and accessory, started and stopped.
    /// </summary>
    [Collection("ProgramData")]
    public class AutomaticModeTests : ProgrammerPageTests
    {
        /// <summary>
        /// Started in InitializeAsync and stopped in DisposeAsync; its address reaches the app only
        /// through the ProductServerAddress setting.
        /// </summary>
        private readonly ProductServer.Server server = new ProductServer.Server();
        /// <summary>
        /// A fresh path for each test instance, since xUnit builds a new instance for every test;
        /// format N gives 32 hex digits without hyphens.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured when the instance is built, before InitializeAsync changes the static path, so
        /// that DisposeAsync can put it back.
        /// </summary>
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;

        public override async Task InitializeAsync()
        {
            // The path and the server setting are in place before base.InitializeAsync, so the
            // base setup already runs against the temporary folder and the started server.
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            await base.InitializeAsync();
        }

        public override async Task DisposeAsync()
        {
            // Teardown runs in reverse order, so the base class goes first while the server and
            // the folder still exist; passing true to Directory.Delete removes the folder's
            // contents too.
            await base.DisposeAsync();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task SensorsShowWhatTheProgrammerReportsAndTheTrackPowerToggles()
        {
            var page = await Push(new SensorsPage());
            // The page shows one entry per sensor the device reports; entry 2 is titled Sensor 3,
            // so titles count from one while indexes count from zero.
            Assert.Equal(device.Sensors.Length, page.ViewModel.Sensors.Length);
            Assert.Equal(new[] { "Sensor 3", "Off" }, new[] { page.ViewModel.Sensors[2].Title, page.ViewModel.Sensors[2].State });
            device.SetSensor(2, true);
            // The new state reaches the view model later, so it is polled; checking entry 1
            // afterwards shows that only the addressed sensor changed.
            await Until(() => page.ViewModel.Sensors[2].State == "On");
            Assert.Equal("Off", page.ViewModel.Sensors[1].State);

            // Clicking Track power puts the device into rail operation, and the view model then
            // reports power on.
            await OnMain(() => Click(Shared, "Track power"));
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            Assert.True(page.ViewModel.TrackPowerState);
        }

        [Fact]
        public async Task ScenarioIsLoadedGivenItsObjectsStartedAndStopped()
        {
            programmer.AddManagedCar("BR 218", 218).StoreChanges();
            programmer.AddManagedAccessory(12);
            var page = await Push(new ScenarioPage());
            // Before a scenario is loaded, Load is the only shared toolbar item; Start appears
            // only after loading.
            Assert.Equal(new[] { "Load" }, Shared.Select(item => item.Text));

            await OnMain(() => Click(Shared, "Load"));
            await Until(() => Top() is AutomaticModeScenarioPage);
            var choose = (AutomaticModeScenarioPage)await Shown();
            // The list fills from the product server, so the test waits for both entries before it
            // selects the first.
            await Until(() => choose.ViewModel.Scenarios.Count == 2);
            await OnMain(() => ((ListView)choose.Content).SelectedItem = choose.ViewModel.Scenarios[0]);
            await OnMain(() => Click(choose.ToolbarItems, "Next"));
            await Until(() => Top() == page);
            await Shown();
            Assert.Equal("Shuttle train", page.ViewModel.ScenarioName);
            Assert.Equal(new[] { "Load", "Start" }, Shared.Select(item => item.Text));
            // Loading also stores the scenario on the device under its name.
            Assert.Contains("Shuttle train", device.Stored["scenario"].Keys);

            // Not every sensor given: it does not start.
            await OnMain(() => Click(Shared, "Start"));
            // This is a fixed wait because a refused start changes nothing that could be polled;
            // it only shows that no start happened within 300 ms.
            await Task.Delay(300);
            Assert.False(page.ViewModel.IsRunning);
            Assert.Null(device.RunningScenario);

            page.ViewModel.LocomotivesCommand.Execute(null);
            var locomotives = (ScenarioLocomotivesPage)await Shown();
            Assert.Equal("Train", locomotives.ViewModel.Cars.Single().Name);
            // Index 0 picks the first managed car, which is the only one added here: BR 218 at
            // address 218.
            locomotives.ViewModel.Cars[0].SelectedIndex = 0;
            locomotives.ViewModel.Cars[0].IsInverted = true;
            await Back();

            await Shown();
            page.ViewModel.AccessoriesCommand.Execute(null);
            var accessories = (ScenarioAccessoriesPage)await Shown();
            accessories.ViewModel.Accessories[0].SelectedIndex = 0;
            await Back();

            await Shown();
            page.ViewModel.SensorsCommand.Execute(null);
            var sensors = (ScenarioSensorsPage)await Shown();
            // Queues the replies for the prompts opened by selecting the two sensor entries. The
            // reply 1 becomes SelectedIndex 0 on the first entry, and 5 gives the second the title
            // Right end: Sensor 5, so entered numbers count from one.
            Answer("1\n5\n");
            var list = (ListView)sensors.Content;
            await OnMain(() => list.SelectedItem = sensors.ViewModel.Sensors[0]);
            await Until(() => sensors.ViewModel.Sensors[0].SelectedIndex == 0);
            await OnMain(() => list.SelectedItem = sensors.ViewModel.Sensors[1]);
            await Until(() => sensors.ViewModel.Sensors[1].Title == "Right end: Sensor 5");
            await Back();
            await Shown();

            // Sensors (slot, sensor, inverted), locomotive and accessory (slot, address, inverted), the two states.
            // The status button changes on the main thread only.
            bool offMain = false;
            // Device.IsInvokeRequired is true off the main thread, and |= keeps a single off-main
            // change flagged until the final assertion.
            page.ToolbarItemStatus.PropertyChanged += (sender, e) => offMain |= Device.IsInvokeRequired;
            await OnMain(() => Click(Shared, "Start"));
            await Until(() => page.ViewModel.IsRunning);
            // Compared byte for byte with the device's running scenario, so any change to the
            // order or encoding of the slots breaks the test.
            var expected = new byte[] { 2, 1, 1, 0, 2, 5, 0, 1, 1, 0, 218, 1, 1, 1, 0, 12, 1, 2, 6, 1, 1, 1, 2, 1, 1, 6, 1, 1, 0, 2, 1, 0 };
            Assert.Equal(expected, device.RunningScenario);
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            // The toolbar text is updated on the main thread after IsRunning changes, so it is
            // polled separately.
            await Until(() => page.ToolbarItemStatus.Text == "Stop");
            await OnMain(() => Click(Shared, "Stop"));
            await Until(() => !page.ViewModel.IsRunning);
            // Stopping clears the device's running scenario, and the button then turns back to
            // Start.
            Assert.Null(device.RunningScenario);
            await Until(() => page.ToolbarItemStatus.Text == "Start");
            Assert.False(offMain);
        }
    }
}
