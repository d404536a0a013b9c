/*
 * Connects the app's station models to devices reached through their addresses. The ECoS2 model
 * connects to and disconnects from an ESU platform device. The programmer board model reads a
 * decoder's detail from CVs that are set on the board before the read.
 */
using System.Threading.Tasks;
using Devices.EsuPlatform2;
using Devices.ProgrammerBoard;
using Xunit;

namespace PriteDor.Tests.Models
{
    public class StationModelsTests
    {
        /// <summary>
        /// Its track power is switched through the SmartBox's configuration page, which shares its protocol.
        /// </summary>
        [Fact]
        public async Task ECoS2ConnectsAndDisconnects()
        {
            // Start returns the disposable device, so the using block stops it after the test.
            using (var device = new EsuPlatform2Device("ECoS2").Start())
            {
                var station = new PriteDor.Models.Implementions.EsuECoS2(new BrilaTor.Models.CommandStations.Esu.EsuECoS2(device.Address));
                Assert.True(await station.Connect());
                Assert.True(station.IsConnected);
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
                // The detail check below expects CV 7 and CV 8 back as decimal strings and CV 257
                // as hex text.
                device.SetConfigurationVariable(7, 5);
                device.SetConfigurationVariable(8, 162);
                device.SetConfigurationVariable(257, 0xA2, 0, 255);
                byte[] product = { 0x2A, 0x11, 0x0C, 0x29 }, article = { 12, 3, 45, 0, 0, 2 };
                // The loop makes six passes. Taking the index modulo 4 writes CVs 261 to 264 and
                // 265 to 268 again with the same values, while the article goes to CVs 315 to 320.
                for (byte i = 0; i < article.Length; i++)
                {
                    // 0x78 minus 0x22 times 0 to 3 gives 0x78, 0x56, 0x34 and 0x12 in CVs 265 to
                    // 268, which the check below expects as the serial 12345678.
                    device.SetConfigurationVariable((ushort)(265 + i % 4), (byte)(0x78 - 0x22 * (i % 4)), 0, 255);
                    device.SetConfigurationVariable((ushort)(261 + i % 4), product[i % 4], 0, 255);
                    device.SetConfigurationVariable((ushort)(315 + i), article[i], 0, 255);
                }
                var board = new PriteDor.Models.Implementions.SolderaProgrammerBoard(new BrilaTor.Models.CommandStations.SolderaProgrammerBoard.SolderaProgrammerBoard(device.Address));

                var detail = await board.ReadDecoderDetail("3");

                Assert.Equal(new[] { "162", "5", "A2", "12345678" }, new[] { detail.ManufacturerId, detail.Model, detail.ManufacturerName, detail.Serial });
                // ToLongDateString uses the current culture, so the expected text matches whatever
                // culture runs the test.
                Assert.Equal(new System.DateTime(2000, 1, 1).ToLongDateString(), detail.AssembledDate);
                // The product and article number bytes are joined, each of the article's padded to two digits.
                Assert.Equal(("2A110C29", "12034500 (2)"), (detail.Product, detail.SolderaArticleNumber));

                // A board that is gone gives no detail.
                device.Dispose();
                // WaitAsync fails the test with a timeout after ten seconds instead of letting a
                // lost board hang it; the using block still disposes the device at the end.
                Assert.Null(await board.ReadDecoderDetail("3").WaitAsync(System.TimeSpan.FromSeconds(10)));
            }
        }
    }
}
