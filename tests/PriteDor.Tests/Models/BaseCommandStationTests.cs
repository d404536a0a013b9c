using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Devices.EsuPlatform2;
using Xunit;

namespace PriteDor.Tests.Models
{
    public class BaseCommandStationTests
    {
        [Fact]
        public async Task TrackPowerStopsAndStartsTheStation()
        {
            using (var device = new EsuPlatform2Device("ECoS2").Start())
            {
                var station = new PriteDor.Models.Implementions.EsuECoS2(new BrilaTor.Models.CommandStations.Esu.EsuECoS2(device.Address));
                Assert.True(await station.Connect());
                Assert.True(station.IsConnected);

                station.TrackPowerState = false;
                Assert.False(station.TrackPowerState);
                Assert.Contains("status[STOP]", GetStatus(device.Address));
                station.TrackPowerState = true;
                Assert.Contains("status[GO]", GetStatus(device.Address));

                await station.Disconnect();
                Assert.False(station.IsConnected);
            }
        }

        private static string GetStatus(string address)
        {
            var parts = address.Split(':');
            using (var client = new TcpClient(parts[0], int.Parse(parts[1])))
            using (var reader = new StreamReader(client.GetStream()))
            using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                writer.WriteLine("get(1, status)");
                string reply = string.Empty;
                string line;
                while ((line = reader.ReadLine()) != null && !line.StartsWith("<END"))
                    reply += line + "\n";
                return reply;
            }
        }
    }
}
