/*
 * Exercises the SolderaSmartProgrammer station against a SmartProgrammerDevice reached through its
 * network address. The tests cover discovery, CV reads and writes on the programming and main
 * tracks, XPOM, sensor and short-circuit events, stored objects, accessories, scenarios, settings,
 * state and decoder and SUSI firmware updates. InitializeAsync points program data at a fresh
 * folder, creates the station for the device's address and requires Connect to succeed;
 * DisposeAsync disconnects before stopping the device. Most checks set station.Mode first, because
 * the device answers or refuses by power mode. The station's results are then compared with what
 * the device itself recorded.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Files;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders.DecoderModels;
using Devices.SmartProgrammer;
using Xunit;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Programmer
{
    using App = BrilaTor.Models.App;

    /// <summary>The SmartProgrammer station against its stand-in, called as PriteDor's SolderaSmartProgrammer and FirmwareUpdateDirectViewModel call it.</summary>
    [Collection("ProgramData")]
    public class SolderaSmartProgrammerTests : IAsyncLifetime
    {
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Assigned in InitializeAsync, which xUnit runs before each test, so every test gets a
        /// newly connected station.
        /// </summary>
        private Station station;

        public async Task InitializeAsync()
        {
            App.ProgramDataPath = folder;
            station = new Station(device.Address);
            Assert.True(await station.Connect());
        }

        public async Task DisposeAsync()
        {
            await station.Disconnect();
            device.Stop();
            // Resets the path to the system temp folder rather than to a value saved before the
            // test.
            App.ProgramDataPath = Path.GetTempPath();
            // Checked first because a test may finish without ever creating the folder.
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task DiscoveryFindsTheProgrammersNamedInTheSettings()
        {
            // A device is started only to get a port, then stopped, so nothing listens on that
            // port.
            var unused = new SmartProgrammerDevice().Start();
            int unusedPort = unused.Port;
            unused.Stop();
            // Addresses are separated by ';', with the dead one first, so discovery has to pass
            // over it to find the live device.
            App.SetSetting("SolderaSmartProgrammerAddresses", "127.0.0.1:" + unusedPort + ";" + device.Address);
            var found = new TaskCompletionSource<Station>();
            // TrySetResult leaves the first programmer found in place if the event is raised
            // again.
            EventHandler<SolderaSmartProgrammerFoundEventArgs> onFound = (sender, e) => found.TrySetResult(e.SolderaSmartProgrammer);
            // The event is static, so the handler is removed in finally to keep it from reaching
            // other tests.
            Station.SolderaSmartProgrammerFound += onFound;
            try
            {
                Station.DiscoverSolderaSmartProgrammer();
                // If the 5000 ms delay finishes first, WhenAny returns the delay task and the
                // assertion fails.
                Assert.Same(found.Task, await Task.WhenAny(found.Task, Task.Delay(5000)));
                Station.DiscoverSolderaSmartProgrammerStop();
                Station programmer = await found.Task;
                Assert.Equal(device.Address, programmer.HostAndPort);
                Assert.True(await programmer.Connect());
                Assert.Equal(device.FirmwareVersion, programmer.Firmware.Programmer);
                Assert.Contains(eSolderaSmartProgrammerExtensions.SolderaSmartTester, programmer.AvailableExtensions);
                await programmer.Disconnect();
            }
            finally
            {
                Station.SolderaSmartProgrammerFound -= onFound;
            }
        }

        [Fact]
        public async Task ReadsAndWritesCvsOnTheProgrammingTrackAndByPom()
        {
            // ProgMain is the mode in which POM reads are answered here.
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            Assert.Equal(eSolderaSmartProgrammerPowerMode.ProgMain, station.Mode);
            Assert.Equal(0x06, (await station.DccConfigurationVariablePomModeRead(0, 29)).Value);
            Assert.Equal(162, (await station.DccConfigurationVariablePomModeRead(3, 8)).Value);
            // A read nobody answers throws: another address, the programming track while the main track is on, a decoder without RailCom.
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariablePomModeRead(4, 8));
            // With the main track on, the programming-track read has no answer and throws.
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariableProgModeRead(29));

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            // A write to CV1021 comes before the read of CV900, which returns the same 162 as the
            // POM read of CV8 above.
            await station.DccConfigurationVariableProgModeWrite(1021, 0x00);
            Assert.Equal(162, (await station.DccConfigurationVariableProgModeRead(900)).Value);
            await station.DccConfigurationVariableProgModeWrite(1, 42);
            // CV1 written to 42 on the programming track reads back as 42.
            Assert.Equal(42, (await station.DccConfigurationVariableProgModeRead(1)).Value);

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            // After that write, the decoder answers POM at address 42.
            Assert.Equal(42, (await station.DccConfigurationVariablePomModeRead(42, 1)).Value);
            // Switching off the decoder's RailCom makes the same POM read that succeeded before
            // throw.
            device.Decoder.IsSupportingRailCom = false;
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariablePomModeRead(0, 29));
        }

        /// <summary>
        /// Runs synchronously, through the car's decoder, which reaches the device through the
        /// station passed to Locomotive.
        /// </summary>
        [Fact]
        public void ReadsAndWritesTheDecodersCvsAsItsCar()
        {
            // As PriteDor's ReadDecoderDetail: POM first, paged CVs through CV31/CV32.
            iCar car = new Locomotive(station, null, null);
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            car.Decoder.AutomaticReadConfigurationVariable = true;
            // With automatic reading on, asking for CV1 reads it from the device;
            // GetValueOrDefault yields 0 if nothing was read.
            car.Decoder.Address = (ushort)car.Decoder.GetConfigurationVariable(0, 0, 1, eConfigurationVariableType.Address).Value.GetValueOrDefault();
            Assert.Equal(3, car.Decoder.Address);
            Assert.Equal((byte?)0xA2, car.Decoder.GetConfigurationVariable(0, 255, 257, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte?)0x12, car.Decoder.GetConfigurationVariable(0, 255, 268, eConfigurationVariableType.Byte).Value);

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            // Read on the programming track, this CV gives 0x33, the same byte that ends the XPOM
            // block in ReadsTheXpomBlock.
            Assert.Equal((byte?)0x33, car.Decoder.GetConfigurationVariable(0xFF, 9, 276, eConfigurationVariableType.Byte).Value);
            car.Decoder.AutomaticWriteConfigurationVariable = true;
            // With automatic writing on, assigning Value sends the write at once, so the device
            // holds 7 right after this line.
            car.Decoder.GetConfigurationVariable(1, 1, 257, eConfigurationVariableType.Byte).Value = 7;
            Assert.True(device.Decoder.TryReadPaged(1, 1, 257, out byte written));
            Assert.Equal(7, written);
            // Without automatic reading for it, a CV that was never read has a null Value.
            Assert.Null(car.Decoder.GetConfigurationVariable(0, 0, 200, eConfigurationVariableType.Byte).Value);

            // Driving (PowerMode 2, as the throttle pages set it).
            ((iCommandStation)station).PowerMode = 2;
            // PowerMode 2 on the iCommandStation interface maps to RailOperation.
            Assert.Equal(eSolderaSmartProgrammerPowerMode.RailOperation, station.Mode);
            ((Locomotive)car).Speed = new Speed(10, eDirections.Backward);
            // The next request waits for the one the speed sent.
            Assert.Equal(eSolderaSmartProgrammerPowerMode.RailOperation, station.Mode);
            // Backward is recorded as Forward false, with speed step 10 for address 3.
            Assert.Equal((10, false), (device.Driven[3].Step, device.Driven[3].Forward));
        }

        [Fact]
        public async Task ReadsTheXpomBlock()
        {
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            // The XPOM read returns a four-byte block rather than one value.
            byte[] block = (await station.DccConfigurationVariableXPomModeRead(0, 0xFF, 9, 0x10)).Value;
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x33 }, block);
        }

        [Fact]
        public async Task ReportsSensorChangesAndShortCircuits()
        {
            var changed = new TaskCompletionSource<SensorStateChangedEventArgs>();
            // TrySetResult keeps the first change if the sensor event is raised again.
            station.SensorStateChanged += (sender, e) => changed.TrySetResult(e);
            int shorts = 0;
            station.ShortCircuitOccurred += (sender, e) => shorts++;
            device.SetSensor(2, true);
            Assert.Same(changed.Task, await Task.WhenAny(changed.Task, Task.Delay(3000)));
            var e = await changed.Task;
            Assert.Equal(2, e.Sensor);
            Assert.True(e.State);

            station.Mode = eSolderaSmartProgrammerPowerMode.RailOperation;
            device.ShortCircuit();
            // Waits at most 100 × 20 ms = 2 s for the first report. The further 600 ms gives a
            // repeated report time to arrive, so exactly one counts.
            for (int i = 0; i < 100 && shorts == 0; i++)
            {
                await Task.Delay(20);
            }
            await Task.Delay(600);
            Assert.Equal(1, shorts);
            // The short circuit turns the station off.
            Assert.Equal(eSolderaSmartProgrammerPowerMode.Off, station.Mode);
        }

        [Fact]
        public async Task KeepsStoredObjectsAndSwitchesAccessoriesAndScenarios()
        {
            await station.Store("car", "3", "{\"name\": \"BR 01\"}");
            await station.Store("accessory", "12", "Turnout 1=left");
            await station.Store("car", "4", string.Empty);
            // The object stored empty under "4" is removed again, so "car" holds only "3".
            await station.RemoveStored("car", "4");
            Assert.Equal("{\"name\": \"BR 01\"}", (await station.GetStored("car")).Single(c => c.Key == "3").Value);
            Assert.Equal("Turnout 1=left", (await station.GetStored("accessory"))["12"]);
            // A type never stored returns an empty collection, not an error.
            Assert.Empty(await station.GetStored("scenario"));

            var accessory = new SolderaSmartProgrammerAccessory(station, 12);
            // Outside RailOperation, toggling an accessory throws.
            Assert.Throws<InvalidOperationException>(() => accessory.ToggleState());
            station.Mode = eSolderaSmartProgrammerPowerMode.RailOperation;
            // The first toggle returns 1, and the device records state 1 for accessory 12.
            Assert.Equal(1, accessory.ToggleState());
            Assert.Equal(1, device.Accessories[12]);

            await station.StartAutomaticMode(new byte[] { 1, 2, 0xFF });
            Assert.Equal(new byte[] { 1, 2, 0xFF }, device.RunningScenario);
            // Stopping the scenario leaves the device with no running scenario.
            await station.StopAutomaticMode();
            Assert.Null(device.RunningScenario);
        }

        [Fact]
        public async Task KeepsTheProgrammersSettingsAndReportsItsState()
        {
            // 16.5 is accepted and 30 refused, so the maximum stays 16.5 for the state check
            // below.
            await station.SetConfiguration("TrackDigitalVoltageMaximum", "16.5");
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.SetConfiguration("TrackDigitalVoltageMaximum", "30"));
            await station.SetConfiguration("WiFiSsid", "Railway room");
            await station.SetConfiguration("IsTesterEnabled", "1");
            device.IsTesterAttached = false;
            // With the tester detached, enabling it is refused, although the same call succeeded
            // while it was attached.
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.SetConfiguration("IsTesterEnabled", "1"));
            Assert.Equal("Railway room", await station.GetConfiguration("WiFiSsid"));
            // A setting that was never set reads as an empty string.
            Assert.Equal(string.Empty, await station.GetConfiguration("WiFiPassword"));

            // The first state read reports 0 V; in ProgMain the state reports the 16.5 maximum set
            // above.
            Assert.Equal(0, (await station.GetCurrentState()).TrackVoltage);
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            Assert.Equal(16.5, (await station.GetCurrentState()).TrackVoltage);

            await station.StartRailComCalibration();
            // A calibration that ends successfully stores its result as the
            // "RailComCalibrationValue" setting, read back as "40".
            Assert.True(await station.StopRailComCalibration());
            Assert.Equal("40", await station.GetConfiguration("RailComCalibrationValue"));
            // Without RailCom the decoder gives no answer to calibrate on or to read by POM.
            await station.SetConfiguration("IsProtocolRailcomEnabled", "0");
            await station.StartRailComCalibration();
            Assert.False(await station.StopRailComCalibration());
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariablePomModeRead(0, 29));

            await station.Beep();
            // Beeps counts each beep the device received.
            Assert.Equal(1, device.Beeps);
        }

        [Fact]
        public async Task UpdatesDecoderFirmwareOverTheTrack()
        {
            // The image bytes are i × 7 cut to one byte, so they wrap: i = 37 gives 259, stored as
            // 3.
            byte[] image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            // One progress object serves all the updates below.
            var progress = new ProgressStateInfo();

            // Not in an update mode: the programmer refuses the image.
            Assert.False(await station.UpdateRailV2UpdateDecoderFirmware(image, 0, progress));

            // XP5.1 (FirmwareUpdateDirectViewModel): boost, monitoring, data.
            station.Mode = eSolderaSmartProgrammerPowerMode.Off;
            // Off comes before RailProgBoost, then the monitoring mode, before the data is sent.
            station.Mode = eSolderaSmartProgrammerPowerMode.RailProgBoost;
            await station.UpdateRailV2Mode(eSolderaSmartProgrammerRailUpdateV2Mode.Monitoring);
            Assert.True(await station.UpdateRailV2UpdateDecoderFirmware(image, 0, progress));
            // A completed transfer leaves Progress at 1.0.
            Assert.Equal(1D, progress.Progress);
            Assert.Equal(image, device.Decoder.Firmware);
            station.Mode = eSolderaSmartProgrammerPowerMode.Off;

            // Emergency decoder: its own UpdateFirmware (update V2 with decoder data, then start the application).
            var server = new ProductServer.Server();
            server.Start();
            try
            {
                App.SetSetting("ProductServerAddress", server.Address);
                await ProductDatabase.Update();
                var decoder = new SolderaSmartDecoderEmergency(new Locomotive(station, "3"), await DecoderModel.GetDecoderModel("A2000000", "2A110C29")) { FirmwareVersion = "5.1.0" };
                Assert.True(await decoder.UpdateFirmware(progress));
                // The device must hold exactly the FileData of the firmware file that the database
                // lists under "XP5_1".
                Assert.Equal(SolderaDecoderFirmwareFile.Load(await (await SoftwareVersion.GetSoftwareVersion("XP5_1")).GetData()).FileData, device.Decoder.Firmware);
                Assert.False(device.Decoder.IsInBootloader);

                // A short circuit in the update mode ends the update as failed, with the power off.
                device.Reported += line => { if (line == "Power mode 7") device.ShortCircuit(); };
                decoder.FirmwareVersion = "5.1.0";
                Assert.False(await decoder.UpdateFirmware(progress));
                Assert.Equal(eSolderaSmartProgrammerPowerMode.PowerOff, station.Mode);
                // The failed update still leaves AutoRefreshFunctionMappings set on the decoder.
                Assert.True(decoder.AutoRefreshFunctionMappings);
            }
            finally
            {
                // Stopped in finally, so the server does not outlive a failed assertion.
                server.Stop();
            }

            // IntelliDrive 2: update V1 in rail operation.
            station.Mode = eSolderaSmartProgrammerPowerMode.RailOperation;
            // The V1 update in RailOperation takes the image without an offset argument.
            Assert.True(await station.UpdateRailUpdateDecoderFirmwareV1(image, progress));

            // SUSI module, powered by the tester.
            station.Mode = eSolderaSmartProgrammerPowerMode.SusiExtCommand;
            // SusiDevice selects the tester as the module's power source before the SUSI update.
            station.SusiDevice = eSolderaSmartProgrammerSusiPowerDevice.SolderaSmartTester;
            Assert.True(await station.SusiUpdateFirmware(image, progress));
            Assert.Equal(image, device.Decoder.SusiFirmware);

            await station.InternalSequence(eSolderaSmartProgrammerSequence.ReminderPowerC);
            // PlayedSequences records each sequence as its integer value.
            Assert.Equal(new[] { (int)eSolderaSmartProgrammerSequence.ReminderPowerC }, device.PlayedSequences);
        }
    }
}
