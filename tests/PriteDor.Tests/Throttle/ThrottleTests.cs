/*
 * Runs the throttle, tester, simulation, signal tower and decoder-detail pages headlessly. Each
 * test builds a page on the UI thread through OnMain and raises its appearing event. It then
 * drives the page's view model or controls and polls the simulated programmer device until the
 * recorded state matches. InitializeAsync moves the program data into a fresh temp folder, starts
 * the product server, fills the product database from it and connects a programmer model to the
 * device; DisposeAsync undoes this in reverse. The data path, settings and
 * MasterViewModel.OpenObject are process-wide, so the class sits in the ProgramData collection and
 * never runs in parallel with other classes of that collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Controls;
using PriteDor.Views.Throttle;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static PriteDor.Tests.Ui;
using SmartProgrammer = PriteDor.Models.Implementions.SolderaSmartProgrammer;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Throttle
{
    /// <summary>
    /// The throttle pages on the headless platform, driving the SmartProgrammer stand-in through
    /// the programmer's model, with the product database filled from the product-server stand-in.
    /// </summary>
    [Collection("ProgramData")]
    public class ThrottleTests : IAsyncLifetime
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own server, device and
        /// temp folder.
        /// </summary>
        private readonly ProductServer.Server server = new ProductServer.Server();
        /// <summary>
        /// The device is started here, at construction, before InitializeAsync runs.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction, before InitializeAsync replaces it, so DisposeAsync can put
        /// the former path back.
        /// </summary>
        private readonly string formerFolder = BrilaTor.Models.App.ProgramDataPath;
        private SmartProgrammer programmer;

        public async Task InitializeAsync()
        {
            // Forms.Init has to run before any page or view is created.
            Forms.Init();
            // Set before the database update, so the downloaded product data is written into this
            // test's folder.
            BrilaTor.Models.App.ProgramDataPath = folder;
            server.Start();
            BrilaTor.Models.App.SetSetting("ProductServerAddress", server.Address);
            // Update reports success as a bool, so a failed download stops the test here, before a
            // programmer is built.
            Assert.True(await ProductDatabase.Update());
            programmer = new SmartProgrammer(new Station(device.Address));
            Assert.True(await programmer.Connect());
        }

        public async Task DisposeAsync()
        {
            // The programmer disconnects while the device is still running, before the device and
            // server stop.
            await programmer.Disconnect();
            device.Stop();
            server.Stop();
            BrilaTor.Models.App.ProgramDataPath = formerFolder;
            // The recursive delete removes the database and anything else the test wrote under the
            // folder.
            Directory.Delete(folder, true);
        }

        [Fact]
        public async Task LocomotiveIsDetectedAndDrivenWithItsFunctions()
        {
            var page = await OnMain(() => new ThrottleLocomotivePage(programmer));
            await Appear(page);
            var vm = page.ViewModel;

            // No loco chosen: the speed is not sent and stays 0.
            vm.Speed = 30;
            // With no car address chosen, the setter refuses the speed: 30 reads back as 0, and no
            // loco appears in device.Driven.
            Assert.Equal(0, vm.Speed);
            Assert.Empty(device.Driven);

            // Detection runs asynchronously, so the test waits for the address change to settle
            // and the decoder name to fill, using the longer limit of 20.
            vm.DetectLocoAddressCommand.Execute(null);
            await Until(() => !vm.CarAddressHasChanged && vm.DecoderName != string.Empty, 20);
            Assert.Equal("3", vm.CarAddress);
            Assert.Equal("SmartDecoder XP 5.1 PluX22", vm.DecoderName);
            Assert.Equal(32, vm.Functions.Count);

            // Toggling track power takes effect at once, so TrackPowerState can be checked without
            // waiting.
            vm.ToggleTrackPowerState.Execute(null);
            Assert.True(vm.TrackPowerState);
            // The slider is moved on the UI thread, so the speed reaches the view model through
            // its binding, as a user's drag would.
            await OnMain(() => Views<Slider>(page).Single().Value = 40);
            // One toggle from the starting direction gives Forward false on the device, as the
            // check below expects.
            vm.ToggleDirectionCommand.Execute(null);
            Switch(vm.Functions[0]).IsToggled = true;
            Switch(vm.Functions[2]).IsToggled = true;
            // device.Driven is keyed by address, here 3; waiting for both functions gives the
            // asynchronous sends time to land before the checks.
            await Until(() => device.Driven[3].Functions.Count == 2);
            Assert.Equal((40, false), (device.Driven[3].Step, device.Driven[3].Forward));
            // The functions are sorted because the order in which they reach the device is not
            // fixed.
            Assert.Equal(new[] { 0, 2 }, device.Driven[3].Functions.OrderBy(f => f));
            Assert.Equal(40, vm.Speed);
        }

        [Fact]
        public async Task ThrottleDrivesALocoOnTheSmartBox()
        {
            // The same throttle page runs here against a different command station, whose device
            // reports its state as text.
            var box = new Devices.EsuPlatform2.EsuPlatform2Device("SmartBox");
            string state = null;
            // Each report overwrites state, so the waits below match only the latest report.
            box.Reported += reported => state = reported;
            // The using block disposes what Start returns when the block ends, even if a wait
            // fails.
            using (box.Start())
            {
                var station = new PriteDor.Models.Implementions.SolderaSmartBox(new BrilaTor.Models.CommandStations.Esu.SolderaSmartBox(box.Address));
                var page = await OnMain(() => new ThrottleLocomotivePage(station));
                await Appear(page);
                // Once an address is set, the speed is accepted; "-" in the report means no
                // function is on.
                page.ViewModel.CarAddress = "1234";
                page.ViewModel.Speed = 57;
                await Until(() => state == "Loco 1234: speed 57 forward, functions on -");
                Switch(page.ViewModel.Functions[3]).IsToggled = true;
                await Until(() => state == "Loco 1234: speed 57 forward, functions on F3");
            }
        }

        [Fact]
        public async Task AnalogPageSwitchesTheAnalogTrackAndTheTestersNem651Power()
        {
            // These pages take their device from MasterViewModel.OpenObject rather than from a
            // constructor argument, so it is set before the page is built.
            PriteDor.ViewModels.MasterViewModel.OpenObject = programmer;
            var page = await OnMain(() => new ThrottleAnalogPage());
            await Appear(page);
            // Appearing alone moves the device into ModeProgMain, before any button is pressed.
            Assert.Equal(SmartProgrammerDevice.ModeProgMain, device.Mode);

            await Click(page.ToolbarItemTrackPowerState);
            await Click(page.ToolbarItemNem651PowerState);
            // Both clicks have already written the configuration by the time they return, so no
            // wait is needed; the labels below update later.
            Assert.Equal(("1", "1"), (device.Configuration["IsAnalogTrackEnabled"], device.Configuration["IsTesterNem651Enabled"]));
            await Until(() => Views<Label>(page).Count(label => label.Text == "True") == 2);
            // A second click on track power toggles it back off, giving "0".
            await Click(page.ToolbarItemTrackPowerState);
            Assert.Equal("0", device.Configuration["IsAnalogTrackEnabled"]);
        }

        [Fact]
        public async Task SusiPagePowersTheModuleFromTheChosenDeviceAndSwitchesItsFunctions()
        {
            PriteDor.ViewModels.MasterViewModel.OpenObject = programmer;
            var page = await OnMain(() => new ThrottleSusiPage());
            await Appear(page);
            // There is one power item per SUSI source, in this order, which decides what First and
            // Last pick below.
            Assert.Equal(new[] { "SUSI SmartProgrammer", "SUSI SmartTester" }, page.ToolbarItemsSusiPowerState.Values.Select(item => item.Text));

            // The last item, SUSI SmartTester, gives ModeSusiExtCommand with SusiDevice 1.
            await Click(page.ToolbarItemsSusiPowerState.Values.Last());
            Assert.Equal((SmartProgrammerDevice.ModeSusiExtCommand, 1), (device.Mode, device.SusiDevice));
            Switch(page.ViewModel.Functions[1]).IsToggled = true;
            await Until(() => device.SusiFunctions.Contains(1));
            // Clicking the first item after this leaves the device in ModeOff.
            await Click(page.ToolbarItemsSusiPowerState.Values.First());
            Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
        }

        [Fact]
        public async Task CarsPageDrivesTheChosenStoredCarWithItsFunctions()
        {
            // Stored car c1 has address 3 and three functions, of which only F0 and F2 are active.
            device.Stored["car"] = new System.Collections.Generic.Dictionary<string, string>
            {
                { "c1", "{\"Name\":\"BR 01\",\"Address\":3,\"Functions\":[{\"IsActive\":true},{\"IsActive\":false},{\"IsActive\":true}]}" },
            };
            PriteDor.ViewModels.MasterViewModel.OpenObject = programmer;
            var page = await OnMain(() => new ThrottleCarsPage());
            await Appear(page);
            // No car is current until its button is clicked.
            Assert.False(page.ViewModel.HasCurrentCar);
            var toolbar = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems;

            // SendClicked raises the button's Clicked event as a tap would; the lambda returns
            // true only to give OnMain a result.
            await OnMain(() => { ((IButtonController)Views<Button>(page).Single(button => button.Text == "BR 01")).SendClicked(); return true; });
            Assert.Equal("BR 01", page.ViewModel.CurrentCar.Name);
            // Only active functions get a button, so F1 is left out and the last button is F2.
            Assert.Equal(new[] { "F0", "F2" }, Views<FunctionButtonControl>(page).Select(f => f.Children.OfType<Label>().Single().Text));
            page.ViewModel.ToggleTrackPowerState.Execute(null);
            await OnMain(() => Views<Slider>(page).Single().Value = 20);
            Switch(Views<FunctionButtonControl>(page).Last()).IsToggled = true;
            await Until(() => device.Driven[3].Functions.Contains(2));
            Assert.Equal(20, device.Driven[3].Step);
            // The page shows the chosen speed step 20 as a label.
            Assert.Contains(Views<Label>(page), label => label.Text == "20");

            // No car chosen any more: no Edit.
            await OnMain(() => page.ViewModel.CurrentCar = null);
            // toolbar is the shared singleton list; clearing CurrentCar removes the page's Edit
            // item from it.
            Assert.DoesNotContain(page.ToolbarItemEdit, toolbar);
        }

        [Fact]
        public async Task SignalTowerSwitchesAStoredAccessoryAndOpensIt()
        {
            // Registering accessory 5 with the programmer is what gives the signal tower its "5"
            // button.
            programmer.AddManagedAccessory(5);
            PriteDor.ViewModels.MasterViewModel.OpenObject = programmer;
            var app = await OnMain(() => new App());
            app.MainPage.IsPlatformEnabled = true;
            var page = await OnMain(() => new SignalTowerPage());
            // OnMain returns the Task from PushAsync, so the second await waits for the push
            // itself.
            await await OnMain(() => app.MainPage.Navigation.PushAsync(page));
            await Appear(page);
            page.ViewModel.ToggleTrackPowerState.Execute(null);

            await OnMain(() => { ((IButtonController)Views<Button>(page).Single(button => button.Text == "5")).SendClicked(); return true; });
            // The click sets accessory 5 on the device at once, before the navigation below
            // finishes.
            Assert.Equal(1, device.Accessories[5]);
            await Until(() => ((NavigationPage)app.MainPage).CurrentPage is PriteDor.Views.ManagedObjects.AccessoryItemPage);
        }

        [Fact]
        public async Task ShortCircuitShowsItsDialogAndTheTrackIsOff()
        {
            string alert = null;
            // Page alerts are sent through MessagingCenter under AlertSignalName, so subscribing
            // here captures each alert's title.
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => alert = args.Title);
            try
            {
                var app = await OnMain(() => new App());
                app.MainPage.IsPlatformEnabled = true;
                var page = await OnMain(() => new ThrottleLocomotivePage(programmer));
                await Appear(page);
                page.ViewModel.ToggleTrackPowerState.Execute(null);
                // Turning track power on from this page puts the device into rail operation.
                Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);

                // The device reports a short circuit; the page shows an alert titled "Short
                // circuit" and clears its track power.
                device.ShortCircuit();
                await Until(() => alert == "Short circuit");
                Assert.False(page.ViewModel.TrackPowerState);
            }
            finally
            {
                // Unsubscribing in finally keeps this test's handler from outliving it, even if a
                // wait fails.
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            }
        }

        [Fact]
        public async Task TesterShowsTheOutputsAndTheMotorOfTheDrivenCar()
        {
            // One stored car with address 3 and no functions, for the picker below.
            device.Stored["car"] = new System.Collections.Generic.Dictionary<string, string> { { "c1", "{\"Name\":\"BR 01\",\"Address\":3}" } };
            await OnMain(() => new App());
            var page = await OnMain(() => new TesterPage(programmer));
            await Appear(page);
            var vm = page.ViewModel;
            // Picking the first stored car fills CarAddress from its address.
            await OnMain(() => Views<Picker>(page).Single().SelectedIndex = 0);
            Assert.Equal("3", vm.CarAddress);
            await Click(page.ToolbarItemDetect);
            await Until(() => vm.DecoderName != string.Empty, 20);

            await Click(page.ToolbarItemTrackPowerState);
            // On the tester page, the track power item sets the device's IsTesterEnabled flag.
            Assert.Equal("1", device.Configuration["IsTesterEnabled"]);
            await OnMain(() => Views<Slider>(page).Single().Value = 40);
            Switch(vm.Functions[0]).IsToggled = true;
            Switch(vm.Functions[1]).IsToggled = true;
            // Several grids can share one connector view model as their context, so Distinct keeps
            // one tile per output.
            var tiles = await OnMain(() => Views<Grid>(page).Select(grid => grid.BindingContext).OfType<PriteDor.ViewModels.Throttle.ThrottleCarsViewModel.CarConnectorViewModel>().Distinct().ToList());
            Assert.Equal(new[] { "AUX0_FRONT", "AUX0_REAR", "AUX1", "AUX2", "AUX3", "AUX4", "AUX5", "AUX6", "AUX7" }, tiles.Select(tile => tile.Title));
            await Until(() => vm.CurrentSpeedRpm == "20 U/s" && tiles[2].PwmText == "100 %");
            // With F0 and F1 on, AUX0_FRONT and AUX1 (index 2) read 100 and every other output
            // reads 0.
            Assert.Equal(new byte[] { 100, 0, 100, 0, 0, 0, 0, 0, 0 }, tiles.Select(tile => tile.Pwm));
        }

        [Fact]
        public async Task SimulationOutputsFollowTheFunctionKeysThroughTheMappings()
        {
            // The project is built in memory from a programming file, and the page simulates it
            // without a device.
            var project = new PriteDor.Models.Implementions.ProjectFile(new BrilaTor.Files.LocomotiveProgrammingFile
            {
                DecoderType = BrilaTor.Enums.eDecoderModel.SolderaSmartDecoder4_1, ConnectorPlug = BrilaTor.Enums.eConnectorPlug._8_Pin_Quick_Dismantling,
            });
            var light = project.AddFunctionKey(0);
            var horn = project.AddFunctionKey(1);
            // Forward mapping: F0 in the forward direction drives AUX1.
            var forward = project.AddFunctionMapping();
            forward.Ons.Add(light);
            forward.OutsPhysical.Add(BrilaTor.Enums.eConnectorPhysical.AUX1);
            // Backward mapping: F0 drives AUX2, but only when the direction is Backward.
            var backward = project.AddFunctionMapping();
            backward.Ons.Add(light);
            backward.OutsPhysical.Add(BrilaTor.Enums.eConnectorPhysical.AUX2);
            backward.Direction = BrilaTor.Enums.eDirections.Backward;
            // This mapping needs both F0 and F1 on to drive AUX0_REAR.
            var both = project.AddFunctionMapping();
            both.Ons.Add(light);
            both.Ons.Add(horn);
            both.OutsPhysical.Add(BrilaTor.Enums.eConnectorPhysical.AUX0_REAR);

            await OnMain(() => new App());
            var page = await OnMain(() => new SimulationPage(project));
            await Appear(page);
            var outputs = page.ViewModel.Connectors;
            Assert.All(outputs, output => Assert.Equal(0, output.Pwm));
            Switch(page.ViewModel.Functions[0]).IsToggled = true;
            // F0 alone while driving forward matches only the forward mapping, so only AUX1 is on,
            // and it is on at once.
            Assert.Equal(new[] { "AUX1" }, outputs.Where(output => output.Pwm == 100).Select(output => output.Title));
            Switch(page.ViewModel.Functions[1]).IsToggled = true;
            // Adding F1 completes the two-key mapping, so AUX0_REAR joins AUX1.
            Assert.Equal(new[] { "AUX0_REAR", "AUX1" }, outputs.Where(output => output.Pwm == 100).Select(output => output.Title).OrderBy(t => t));
            await Until(() => Views<Label>(page).Count(label => label.Text == "100 %") == 2);
            Switch(page.ViewModel.Functions[0]).IsToggled = false;
            // Turning F0 off ends every mapping, even with F1 still on, so all outputs return to
            // 0.
            Assert.All(outputs, output => Assert.Equal(0, output.Pwm));
        }

        /// <summary>
        /// DependencyService creates this class itself, so the copied text is kept in a static
        /// field where the test can read it.
        /// </summary>
        private class Clipboard : PriteDor.Interfaces.Common.IClipboard
        {
            public static string Text;

            public void SetText(string text) => Text = text;
        }

        [Fact]
        public async Task DecoderDetailsAreReadOnTheTrackAndCopied()
        {
            device.Stored["car"] = new System.Collections.Generic.Dictionary<string, string> { { "c1", "{\"Name\":\"BR 01\",\"Address\":3}" } };
            // Registers the Clipboard class above as the app's IClipboard, so the page's Copy
            // lands in Clipboard.Text.
            DependencyService.Register<PriteDor.Interfaces.Common.IClipboard, Clipboard>();
            PriteDor.ViewModels.MasterViewModel.OpenObject = programmer;
            var page = await OnMain(() => new DecoderdetailsPage());
            await Appear(page);
            Assert.Equal(SmartProgrammerDevice.ModeRailOperation, device.Mode);
            var toolbar = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems;
            // Before a read, the shared toolbar holds only Read and Edit; Copy is added only after
            // details have been read.
            Assert.Equal(new[] { page.ToolbarItemRead, page.ToolbarItemEdit }, toolbar);

            await Click(page.ToolbarItemRead);
            await Until(() => toolbar.Contains(page.ToolbarItemCopy), 20);
            Assert.Contains(Views<Label>(page), label => label.Text == "Address: 3");
            Assert.Equal("SmartDecoder XP 5.1 PluX22", page.ViewModel.DecoderDetail.Product);
            await Click(page.ToolbarItemCopy);
            // The copied text begins with the product name and the address, each on its own line.
            Assert.StartsWith("SmartDecoder XP 5.1 PluX22\n3\n", Clipboard.Text);

            // Shown again, the details read can still be copied; a car picked and cleared stays chosen.
            await OnMain(() => { ((IPageController)page).SendDisappearing(); return true; });
            await Appear(page);
            Assert.Contains(page.ToolbarItemCopy, toolbar);
            await OnMain(() => Views<Picker>(page).Single().SelectedIndex = 0);
            // Setting the picker back to -1 after picking index 0 leaves BR 01 as the selected
            // car.
            await OnMain(() => Views<Picker>(page).Single().SelectedIndex = -1);
            Assert.Equal("BR 01", page.ViewModel.SelectedManagedCar.Name);
        }

        /// <summary>
        /// Activate runs the toolbar item's command as a tap would, on the UI thread.
        /// </summary>
        private static Task Click(ToolbarItem item) => OnMain(() => { ((IMenuItemController)item).Activate(); return true; });


        /// <summary>
        /// Each function button control holds exactly one Switch; Single throws if there is none or
        /// more than one.
        /// </summary>
        private static Switch Switch(FunctionButtonControl control) => control.Children.OfType<Switch>().Single();

        /// <summary>
        /// Raises the page's appearing event directly, without any navigation, so the page starts
        /// its work.
        /// </summary>
        private static Task Appear(Page page) => OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
    }
}
