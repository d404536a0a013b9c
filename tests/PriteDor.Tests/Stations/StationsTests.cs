/*
 * Exercises the program's SolderaSmartProgrammer wrapper against a SmartProgrammer device started
 * for each test instance. Connect opens a new station on the device's address at every call,
 * records it for DisposeAsync and wraps it, so a second Connect reads back what an earlier one
 * stored on the device. The tests cover reading a decoder's identity, managed cars and accessories
 * with stored and dismissed changes, the bytes of an automatic-mode scenario, and protocol
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.SolderaProductDatabase;
using BrilaTor.Translation;
using Devices.ProgrammerBoard;
using Devices.SmartProgrammer;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models.Implementions;
using Xunit;

namespace PriteDor.Tests.Stations
{
    using App = BrilaTor.Models.App;
    using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

    /// <summary>PriteDor's station classes over BrilaTor's stations and their stand-ins.</summary>
    [Collection("ProgramData")]
    public class StationsTests : IAsyncLifetime
    {
        /// <summary>
        /// Lives as long as the test instance; InitializeAsync has nothing else to set up.
        /// </summary>
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly List<Station> stations = new List<Station>();

        public Task InitializeAsync() => Task.CompletedTask;

        public async Task DisposeAsync()
        {
            // Every station opened by Connect disconnects before the device stops.
            foreach (Station station in stations)
            {
                await station.Disconnect();
            }

            device.Stop();
        }

        /// <summary>A PriteDor SmartProgrammer on a connection of its own, as after a new start of the program.</summary>
        private async Task<SolderaSmartProgrammer> Connect()
        {
            var station = new Station(device.Address);
            stations.Add(station);
            var programmer = new SolderaSmartProgrammer(station);
            Assert.True(await programmer.Connect());
            return programmer;
        }

        [Fact]
        public async Task ReadDecoderDetailGivesTheDecodersIdentityAndLeavesTheCarsAsTheyWere()
        {
            // Only this test needs the product database, so it sets up its own folder and server
            // and restores both in finally.
            string formerFolder = App.ProgramDataPath;
            App.ProgramDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var server = new ProductServer.Server();
            server.Start();
            try
            {
                App.SetSetting("ProductServerAddress", server.Address);
                await ProductDatabase.Update();
                var programmer = await Connect();
                // Counted before reading, so the test can show the read leaves no extra car
                // behind.
                int cars = programmer.CommandStation.Cars.Count;

                IDecoderDetail detail = await programmer.ReadDecoderDetail(null);

                // The product name the detail must show, found with the same query the station
                // uses.
                var model = await App.Database.Table<DecoderModel>().Where(m => m.Class == "XP5_1" && m.Socket == "65822" && !m.HasFeatureSolderaSound).FirstOrDefaultAsync();
                Assert.Equal("3", detail.DecoderAddress);
                Assert.Equal("162", detail.ManufacturerId);
                Assert.Equal("SOLDERA", detail.ManufacturerName);
                Assert.Equal(model.Name, detail.Product);
                Assert.StartsWith("5.1.12 - ", detail.Model);
                Assert.Equal("5", detail.Firmware);
                Assert.Equal("12345678", detail.Serial);
                // 0x1DCD6500 seconds after 2000-01-01, the same date as in the production-date
                // test.
                Assert.Equal(new DateTime(2000, 1, 1).AddSeconds(0x1DCD6500).ToLongDateString(), detail.AssembledDate);
                Assert.Equal("123456-1", detail.SolderaArticleNumber);
                // The device is switched off after the read.
                Assert.Equal(SmartProgrammerDevice.ModeOff, device.Mode);
                Assert.Equal(cars, programmer.CommandStation.Cars.Count);

                // Short address 0: no decoder on the track.
                device.Decoder.Set(1, 0);
                Assert.Null(await programmer.ReadDecoderDetail(null));
                Assert.Equal(cars, programmer.CommandStation.Cars.Count);
            }
            finally
            {
                server.Stop();
                // Deleted before the path is restored, while App.ProgramDataPath still points at
                // the temporary folder.
                Directory.Delete(App.ProgramDataPath, true);
                App.ProgramDataPath = formerFolder;
            }
        }

        [Fact]
        public async Task ManagedCarWithFunctionKeysIsStoredReadBackAndDeleted()
        {
            var programmer = await Connect();
            var car = (SolderaSmartProgrammer.SolderaSmartProgrammerManagedCar)programmer.AddManagedCar("BR 218", 218);
            car.Name = "BR 218 Ost";
            car.Functions[0].IsActive = true;
            car.Functions[0].Icon = eFunctionIcon.FunctionLight;
            car.Functions[3].IsActive = true;
            car.Functions[3].IsMoment = true;
            // ShowSaveIcon is true while changes are not stored and false after StoreChanges.
            Assert.True(car.ShowSaveIcon);
            car.StoreChanges();
            Assert.False(car.ShowSaveIcon);

            // Changes not stored fall back to the stored values.
            car.Name = "V 160";
            car.Address = 160;
            car.DismissChanges();
            Assert.Equal("BR 218 Ost", car.Name);
            Assert.Equal(218, car.Address);
            Assert.False(car.ShowSaveIcon);

            // A new connection reads the car back from the device.
            IManagedCar read = Assert.Single((await Connect()).GetManagedCars());
            Assert.Equal("BR 218 Ost", read.Name);
            Assert.Equal(218, read.Address);
            // The locomotive's decoder address follows the car's address.
            Assert.Equal(218, read.Locomotive.Decoder.Address);
            Assert.Equal(new[] { true, false, false, true }, read.Functions.Take(4).Select(f => f.IsActive));
            Assert.Equal(eFunctionIcon.FunctionLight, read.Functions[0].Icon);
            Assert.Equal(new[] { false, false, false, true }, read.Functions.Take(4).Select(f => f.IsMoment));

            // The deletion is stored on the device, so a later connection finds no car.
            read.Delete();
            Assert.Empty((await Connect()).GetManagedCars());
        }

        [Fact]
        public async Task AccessoryIsToggledAndItsChangesDismissed()
        {
            var programmer = await Connect();
            // Rail operation, so toggling reaches the device.
            programmer.PowerMode = SmartProgrammerDevice.ModeRailOperation;
            var shortCircuit = new TaskCompletionSource<bool>();
            // TrySetResult, so a second short causes no exception.
            programmer.ShortCircuitOccurred += (sender, e) => shortCircuit.TrySetResult(true);
            IManagedAccessory accessory = programmer.AddManagedAccessory(12);
            accessory.Name1 = "Weiche 12";
            accessory.StoreChanges();

            // ToggleState returns the new state, and the device's accessory 12 follows it: 1, then
            // 0.
            Assert.Equal(1, accessory.ToggleState());
            Assert.Equal(1, device.Accessories[12]);
            Assert.Equal(0, accessory.ToggleState());
            Assert.Equal(0, device.Accessories[12]);

            accessory.Name1 = "Signal";
            accessory.Address = 20;
            Assert.True(accessory.ShowSaveIcon);
            accessory.DismissChanges();
            Assert.Equal("Weiche 12", accessory.Name1);
            Assert.Equal(12, accessory.Address);
            Assert.False(accessory.ShowSaveIcon);

            // A short on the track reaches the page's handler (before a second connection could take it).
            device.ShortCircuit();
            // WhenAny with a 5 s timeout; Same holds only if the short's event came first.
            Assert.Same(shortCircuit.Task, await Task.WhenAny(shortCircuit.Task, Task.Delay(5000)));

            IManagedAccessory read = Assert.Single((await Connect()).GetManagedAccessories());
            Assert.Equal("Weiche 12", read.Name1);
            Assert.Equal(12, read.Address);
        }

        [Fact]
        public async Task AutomaticModeScenarioIsSentWithItsStoredMapping()
        {
            // Builds a new model at each call, so the second connection's scenario starts from a
            // model that holds no mapping.
            BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario Model() => new BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario
            {
                Name = new TranslationDictionary("Pendelzug"),
                Sensors = { [1] = new TranslationDictionary("Links"), [2] = new TranslationDictionary("Rechts") },
                Locomotives = { [1] = new TranslationDictionary("Zug") },
                Accessories = { [1] = new TranslationDictionary("Weiche") },
                States = { new AutomaticModeScenarioState { Data = new byte[] { 1, 2, 3 } } },
            };
            var programmer = await Connect();
            var scenario = programmer.GetAutomaticModeScenario(Model());
            IEquipmentSensor[] sensors = programmer.GetEquipmentSensors();
            Assert.Equal(device.Sensors.Length, sensors.Length);
            scenario.SetAutomaticModeMappingSensors(1, sensors[0]);
            scenario.SetAutomaticModeMappingSensors(2, sensors[4]);
            // Inverted after the mapping is set, yet it still shows in the data, so the mapping is
            // read from the sensor when the data is built.
            sensors[4].IsInverted = true;
            scenario.SetAutomaticModeMappingCar(1, 218, true);
            scenario.SetAutomaticModeMappingAccessory(1, 12, false);

            programmer.PowerMode = SmartProgrammerDevice.ModeRailOperation;
            await programmer.CommandStation.StartAutomaticMode(scenario.Data);

            // Sensors (slot, sensor, inverted), locomotives and accessories (slot, address, inverted), states.
            var expected = new byte[] { 2, 1, 1, 0, 2, 5, 1, 1, 1, 0, 218, 1, 1, 1, 0, 12, 1, 1, 3, 1, 2, 3 };
            Assert.Equal(expected, device.RunningScenario);

            var again = await Connect();
            // The mapping is stored on the device, so a new connection rebuilds the same bytes.
            Assert.Equal(expected, again.GetAutomaticModeScenario(Model()).Data);
        }

        [Fact]
        public async Task ProtocolConfigurationIsReadAndWritten()
        {
            var programmer = await Connect();
            Assert.False(programmer.IsProtocolRailcomPlusEnabled);
            programmer.IsProtocolRailcomPlusEnabled = true;
            // The setting is stored on the device and read back by a new connection.
            Assert.True((await Connect()).IsProtocolRailcomPlusEnabled);

            programmer.TrackDigitalVoltageMaximum = 16.5;
            Assert.Equal(16.5, programmer.TrackDigitalVoltageMaximum);
            // 30 is refused with an exception, and the earlier value stays.
            Assert.Throws<InvalidOperationException>(() => programmer.TrackDigitalVoltageMaximum = 30);
            Assert.Equal(16.5, programmer.TrackDigitalVoltageMaximum);

            // Calibration needs the main track; it takes the decoder's RailCom level.
            Assert.False(programmer.StartRailComCalibration());
            Assert.Null(programmer.RailComCalibrationState);
            programmer.PowerMode = SmartProgrammerDevice.ModeProgMain;
            Assert.True(programmer.StartRailComCalibration());
            Assert.True(programmer.StopRailComCalibration());
            // After stopping, the state is false and the value is the decoder's RailCom level.
            Assert.False(programmer.RailComCalibrationState);
            Assert.Equal(device.Decoder.RailComLevel, programmer.RailComCalibrationValue);
        }
    }
}
