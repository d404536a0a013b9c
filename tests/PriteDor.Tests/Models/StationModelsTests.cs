using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using Devices.EsuPlatform2;
using Devices.ProgrammerBoard;
using Xunit;

namespace PriteDor.Tests.Models
{
    public class StationModelsTests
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

        [Fact]
        public async Task ProgrammerBoardReadsTheDecoderDetail()
        {
            using (var device = new ProgrammerBoardDevice())
            {
                device.Start();
                device.SetConfigurationVariable(7, 5);
                device.SetConfigurationVariable(8, 162);
                device.SetConfigurationVariable(257, 0xA2, 0, 255);
                for (byte i = 0; i < 4; i++)
                    device.SetConfigurationVariable((ushort)(265 + i), (byte)(0x78 - 0x22 * i), 0, 255);
                var board = new PriteDor.Models.Implementions.SolderaProgrammerBoard(new BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard(device.Address));

                var detail = await board.ReadDecoderDetail("3");

                Assert.Equal(new[] { "162", "5", "A2", "12345678" }, new[] { detail.ManufacturerId, detail.Model, detail.ManufacturerName, detail.Serial });
                Assert.Equal(new System.DateTime(2000, 1, 1).ToLongDateString(), detail.AssembledDate);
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
