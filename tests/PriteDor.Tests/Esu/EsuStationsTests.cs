/*
 * Runs the SmartBox, ProgrammerBoard and NetworkDeviceConnector stations against in-process
 * devices. Discovery reads the device addresses from the settings, and the tests check which of
 * them are reported. Each test gets a new instance and so a new program-data folder, which the
 * constructor sets and Dispose deletes. A second test opens the init station page and starts its
 * test routine, checking that the main thread keeps answering while the routine runs.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using BrilaTor.EventArgs;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations.Esu;
using BrilaTor.Models.CommandStations.NetworkDeviceConnector;
using BrilaTor.Models.CommandStations.SolderaProgrammerBoard;
using Devices.EsuPlatform2;
using Devices.NetworkDeviceConnector;
using Devices.ProgrammerBoard;
using PriteDor.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;
using static PriteDor.Tests.Ui;

namespace PriteDor.Tests.Esu
{
    using App = BrilaTor.Models.App;

    /// <summary>
    /// The SmartBox, ProgrammerBoard and NetworkDeviceConnector stations against their stand-ins,
    /// in a program-data folder of their own.
    /// </summary>
    [Collection("ProgramData")]
    public class EsuStationsTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Set per test, because xUnit constructs the class again for each test.
        /// </summary>
        public EsuStationsTests()
        {
            App.ProgramDataPath = folder;
        }

        public void Dispose()
        {
            // Resets to the temp path rather than to the earlier value, then removes the folder
            // and everything in it.
            App.ProgramDataPath = Path.GetTempPath();
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// Port 0 lets the system pick a free port. Stopping the listener at once leaves nothing
        /// listening there.
        /// </summary>
        private static string ClosedAddress()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            listener.Stop();
            return "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        [Fact]
        public void DiscoveryFindsEachDeviceInTheSettingsThatAnswers()
        {
            string silent = ClosedAddress();
            var stations = new BlockingCollection<iCommandStation>();
            var connectors = new BlockingCollection<NetworkDeviceConnectorClient>();
            EventHandler<NetworkDeviceConnectorFoundEventArgs> connectorFound = (s, e) => connectors.Add(e.NetworkDeviceConnectorClient);
            using (var box = new EsuPlatform2Device("SmartBox").Start())
            using (var ecos = new EsuPlatform2Device("ECoS2").Start())
            using (var board = new ProgrammerBoardDevice().Start())
            using (var connector = new NetworkDeviceConnectorDevice("Layout 2", new byte[] { 137, 80, 78, 71 }).Start())
            {
                // An ECoS 2, a closed port and a SmartBox in the board list are not reported.
                App.SetSetting("SolderaSmartBoxAddresses", ecos.Address + ";" + silent + ";" + box.Address);
                // The SmartBox address is also in the board list, but only the real board should
                // be reported as a ProgrammerBoard.
                App.SetSetting("SolderaProgrammerBoardAddresses", box.Address + ";" + board.Address);
                App.SetSetting("NetworkDeviceConnectorAddresses", connector.Address);
                var viewModel = new InitViewModel();
                // Each station the view model adds goes into a blocking collection, so the test
                // can wait for it with a timeout.
                viewModel.CommandStations.CollectionChanged += (s, e) => e.NewItems.Cast<iCommandStation>().ToList().ForEach(stations.Add);
                NetworkDeviceConnectorClient.NetworkDeviceConnectorFound += connectorFound;
                try
                {
                    viewModel.DiscoverCommandStations();
                    NetworkDeviceConnectorClient.DiscoverNetworkDeviceConnectors();

                    // A single & rather than && makes both takes run, even if the first one times
                    // out.
                    Assert.True(stations.TryTake(out iCommandStation first, 5000) & stations.TryTake(out iCommandStation second, 5000));
                    Assert.Equal("SmartBox " + box.Address, new[] { first, second }.OfType<SolderaSmartBox>().Single().Name);
                    Assert.Single(new[] { first, second }.OfType<SolderaProgrammerBoard>());
                    Assert.True(connectors.TryTake(out NetworkDeviceConnectorClient client, 5000));
                    Assert.Equal("Layout 2", client.Name);
                    // Asking for 10 bytes returns only the 4 the picture holds.
                    Assert.Equal(new byte[] { 137, 80, 78, 71 }, new BinaryReader(client.Picture).ReadBytes(10));
                    Assert.Equal(4, client.Picture.Length);
                    // No third station arrives in 2.5 seconds: the ECoS 2, the closed port and the
                    // SmartBox in the board list are all skipped.
                    Assert.False(stations.TryTake(out _, 2500));
                }
                finally
                {
                    // The event is static, so it is removed in finally to keep later tests from
                    // seeing this handler.
                    NetworkDeviceConnectorClient.NetworkDeviceConnectorFound -= connectorFound;
                }
            }
        }

        [Fact]
        public async Task TheStationPagesTestRoutineLeavesTheScreenAnswering()
        {
            Forms.Init();
            string alert = null;
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (sender, args) => alert = args.Title);
            using (var box = new EsuPlatform2Device("SmartBox").Start())
            {
                App.SetSetting("SolderaSmartBoxAddresses", box.Address);
                var page = await OnMain(() => new PriteDor.Views.InitStationPage { IsPlatformEnabled = true });
                await OnMain(() => { ((IPageController)page).SendAppearing(); return true; });
                // Waits up to 15 for the station's button to appear next to the first one.
                await Until(() => Views<Button>(page).Count > 1, 15);
                // The click is not awaited, because the routine runs long and the test has to
                // check the screen while it runs.
                _ = OnMain(() => { ((IButtonController)Views<Button>(page)[1]).SendClicked(); return true; });
                // While the routine drives the loco, the screen still answers.
                await Task.Delay(3000);
                // A trivial main-thread call must finish within a second. A blocked main thread
                // would fail here.
                var answered = OnMain(() => true);
                Assert.Same(answered, await Task.WhenAny(answered, Task.Delay(1000)));
                // The routine signals its end with an alert titled "Ende".
                await Until(() => alert == "Ende", 40);
            }
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
        }
    }
}
