using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using Devices.SmartProgrammer;
using Xunit;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.Programmer
{
    /// <summary>The SmartProgrammer station against its stand-in, called as PriteDor's SolderaSmartProgrammer and FirmwareUpdateDirectViewModel call it.</summary>
    [Collection("ProgramData")]
    public class SolderaSmartProgrammerTests : IAsyncLifetime
    {
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private Station station;

        public async Task InitializeAsync()
        {
            station = new Station(device.Address);
            Assert.True(await station.Connect());
        }

        public async Task DisposeAsync()
        {
            await station.Disconnect();
            device.Stop();
        }

        [Fact]
        public async Task DiscoveryFindsTheProgrammersNamedInTheSettings()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            App.ProgramDataPath = folder;
            var unused = new SmartProgrammerDevice().Start();
            int unusedPort = unused.Port;
            unused.Stop();
            App.SetSetting("SolderaSmartProgrammerAddresses", "127.0.0.1:" + unusedPort + ";" + device.Address);
            var found = new TaskCompletionSource<Station>();
            EventHandler<BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammerFoundEventArgs> onFound = (sender, e) => found.TrySetResult(e.SolderaSmartProgrammer);
            Station.SolderaSmartProgrammerFound += onFound;
            try
            {
                Station.DiscoverSolderaSmartProgrammer();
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
                App.ProgramDataPath = Path.GetTempPath();
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public async Task ReadsAndWritesCvsOnTheProgrammingTrackAndByPom()
        {
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            Assert.Equal(eSolderaSmartProgrammerPowerMode.ProgMain, station.Mode);
            Assert.Equal(0x06, (await station.DccConfigurationVariablePomModeRead(0, 29)).Value);
            Assert.Equal(162, (await station.DccConfigurationVariablePomModeRead(3, 8)).Value);
            // A read nobody answers throws: another address, the programming track while the main track is on, a decoder without RailCom.
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariablePomModeRead(4, 8));
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariableProgModeRead(29));

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            await station.DccConfigurationVariableProgModeWrite(1021, 0x00);
            Assert.Equal(162, (await station.DccConfigurationVariableProgModeRead(900)).Value);
            await station.DccConfigurationVariableProgModeWrite(1, 42);
            Assert.Equal(42, (await station.DccConfigurationVariableProgModeRead(1)).Value);
            // CV257-512 are paged by CV31/CV32.
            await station.DccConfigurationVariableProgModeWrite(31, 0);
            await station.DccConfigurationVariableProgModeWrite(32, 255);
            Assert.Equal(0xA2, (await station.DccConfigurationVariableProgModeRead(257)).Value);
            await station.DccConfigurationVariableProgModeWrite(31, 0xFF);
            await station.DccConfigurationVariableProgModeWrite(32, 9);
            Assert.Equal(0x33, (await station.DccConfigurationVariableProgModeRead(276)).Value);
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariableProgModeRead(257));

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            Assert.Equal(42, (await station.DccConfigurationVariablePomModeRead(42, 1)).Value);
            device.Decoder.IsSupportingRailCom = false;
            await Assert.ThrowsAsync<InvalidOperationException>(() => station.DccConfigurationVariablePomModeRead(0, 29));
        }

        [Fact]
        public void ReadsAndWritesTheDecodersCvsAsItsCar()
        {
            // As PriteDor's ReadDecoderDetail: POM first, paged CVs through CV31/CV32.
            iCar car = new Locomotive(station, null, null);
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            car.Decoder.AutomaticReadConfigurationVariable = true;
            car.Decoder.Address = (ushort)car.Decoder.GetConfigurationVariable(0, 0, 1, eConfigurationVariableType.Address).Value.GetValueOrDefault();
            Assert.Equal(3, car.Decoder.Address);
            Assert.Equal((byte?)0xA2, car.Decoder.GetConfigurationVariable(0, 255, 257, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte?)0x12, car.Decoder.GetConfigurationVariable(0, 255, 268, eConfigurationVariableType.Byte).Value);

            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            Assert.Equal((byte?)0x33, car.Decoder.GetConfigurationVariable(0xFF, 9, 276, eConfigurationVariableType.Byte).Value);
            car.Decoder.AutomaticWriteConfigurationVariable = true;
            car.Decoder.GetConfigurationVariable(1, 1, 257, eConfigurationVariableType.Byte).Value = 7;
            Assert.True(device.Decoder.TryReadPaged(1, 1, 257, out byte written));
            Assert.Equal(7, written);
            Assert.Null(car.Decoder.GetConfigurationVariable(0, 0, 200, eConfigurationVariableType.Byte).Value);

            // Driving (PowerMode 2, as the throttle pages set it).
            ((iCommandStation)station).PowerMode = 2;
            Assert.Equal(eSolderaSmartProgrammerPowerMode.RailOperation, station.Mode);
            ((Locomotive)car).Speed = new Speed(10, eDirections.Backward);
            for (int i = 0; i < 50 && !device.Driven.ContainsKey(3); i++)
            {
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal((10, false), (device.Driven[3].Step, device.Driven[3].Forward));
        }

        [Fact]
        public async Task ReadsTheXpomBlock()
        {
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgMain;
            byte[] block = (await station.DccConfigurationVariableXPomModeRead(0, 0xFF, 9, 0x10)).Value;
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01, 0x33 }, block);
        }

        [Fact]
        public async Task ReportsSensorChanges()
        {
            var changed = new TaskCompletionSource<BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SensorStateChangedEventArgs>();
            station.SensorStateChanged += (sender, e) => changed.TrySetResult(e);
            device.SetSensor(2, true);
            Assert.Same(changed.Task, await Task.WhenAny(changed.Task, Task.Delay(3000)));
            var e = await changed.Task;
            Assert.Equal(2, e.Sensor);
            Assert.True(e.State);
        }

        [Fact]
        public async Task UpdatesDecoderFirmwareOverTheTrack()
        {
            byte[] image = Enumerable.Range(0, 1000).Select(i => (byte)(i * 7)).ToArray();
            var progress = new ProgressStateInfo();

            // Not in an update mode: the programmer refuses the image.
            Assert.False(await station.UpdateRailV2UpdateDecoderFirmware(image, 0, progress));

            // XP5.1 (FirmwareUpdateDirectViewModel): boost, monitoring, data.
            station.Mode = eSolderaSmartProgrammerPowerMode.Off;
            station.Mode = eSolderaSmartProgrammerPowerMode.RailProgBoost;
            await station.UpdateRailV2Mode(eSolderaSmartProgrammerRailUpdateV2Mode.Monitoring);
            Assert.True(await station.UpdateRailV2UpdateDecoderFirmware(image, 0, progress));
            Assert.Equal(1D, progress.Progress);
            Assert.Equal(image, device.Decoder.Firmware);
            station.Mode = eSolderaSmartProgrammerPowerMode.Off;

            // Emergency decoder (SolderaSmartDecoderEmergency): update V2 with decoder data, then start the application.
            station.Mode = eSolderaSmartProgrammerPowerMode.PowerOff;
            station.Mode = eSolderaSmartProgrammerPowerMode.UpdateOverTrackV2;
            await station.UpdateRailV2Mode(eSolderaSmartProgrammerRailUpdateV2Mode.DecoderData);
            Assert.True(await station.UpdateRailV2UpdateDecoderFirmware(image.Reverse().ToArray(), 0, null));
            Assert.True(device.Decoder.IsInBootloader);
            await station.UpdateRailStartApplication();
            Assert.False(device.Decoder.IsInBootloader);

            // IntelliDrive 2: update V1 in rail operation.
            station.Mode = eSolderaSmartProgrammerPowerMode.RailOperation;
            Assert.True(await station.UpdateRailUpdateDecoderFirmwareV1(image, progress));

            // SUSI module, powered by the tester.
            station.Mode = eSolderaSmartProgrammerPowerMode.SusiExtCommand;
            station.SusiDevice = eSolderaSmartProgrammerSusiPowerDevice.SolderaSmartTester;
            Assert.True(await station.SusiUpdateFirmware(image, progress));
            Assert.Equal(image, device.Decoder.SusiFirmware);

            await station.InternalSequence(eSolderaSmartProgrammerSequence.ReminderPowerC);
            Assert.Equal(new[] { (int)eSolderaSmartProgrammerSequence.ReminderPowerC }, device.PlayedSequences);
        }
    }
}
