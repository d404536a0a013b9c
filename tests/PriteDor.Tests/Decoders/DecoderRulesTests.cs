/*
 * Checks decoder rules that do not depend on a working station. A station that never answers shows
 * that failed reads and writes leave values pending rather than lost. Decoder models are checked
 * for taking the locomotive's address and the outputs of their plug. The serial number is checked
 * to be split across CV265–CV268. The emergency decoder is checked for its extra logical outputs
 * and for declining a firmware update away from the programmer.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders;
using BrilaTor.Models.Decoders.DecoderModels;
using Xunit;

namespace PriteDor.Tests.Decoders
{
    public class DecoderRulesTests
    {
        /// <summary>
        /// A station whose decoder never answers.
        /// </summary>
        private class SilentStation : iCommandStation
        {
            /// <summary>
            /// Counts every call to any of the four overrides, so a test can prove the station was
            /// never asked.
            /// </summary>
            public int Requests;

            /// <summary>
            /// A null read and a false write are how the station reports that the decoder did not
            /// answer.
            /// </summary>
            public override Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index) { Requests++; return Task.FromResult<byte?>(null); }

            public override Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value) { Requests++; return Task.FromResult(false); }

            public override Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index) { Requests++; return Task.FromResult<byte?>(null); }

            public override Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value) { Requests++; return Task.FromResult(false); }
        }

        [Fact]
        public async Task UnansweredReadsAndWritesKeepTheValueTemporary()
        {
            SilentStation station = new SilentStation();
            iDecoder decoder = new UnknowDecoder(new Locomotive(station, "3"));
            // CV300 on page 1, bank 0, with 5 as the last argument. While Value stays null,
            // GetFullByteCV reports this 5, as asserted below.
            ConfigurationVariable cv = decoder.GetConfigurationVariable(1, 0, 300, eConfigurationVariableType.Byte, null, null, 5);

            // Without automatic reading the station is not asked.
            Assert.Null(cv.Value);
            Assert.Equal(0, station.Requests);

            // Only now may reading Value ask the station. The station answers null, so Value stays
            // null.
            decoder.AutomaticReadConfigurationVariable = true;
            decoder.AutomaticWriteConfigurationVariable = true;
            Assert.Null(cv.Value);
            Assert.Equal((byte)5, ConfigurationVariable.GetFullByteCV(cv));

            // The write fails, but the new value is kept in memory and marked as not written.
            cv.Value = 8;
            Assert.False(cv.IsWritten);
            Assert.Equal((byte)8, cv.Value);

            // Writing the changed CVs again meets the same silent station, so the CV stays
            // unwritten.
            await decoder.WriteChangedConfigurationVariables();
            Assert.False(cv.IsWritten);
        }

        [Fact]
        public void DecoderModelTakesTheCarsAddressAndItsPlugsOutputs()
        {
            Locomotive locomotive = new Locomotive(new VirtualCommandStation(), "3", null);
            // Building the decoder attaches it to the locomotive as its Decoder. The "65822"
            // socket gives AUX7 and SUSIDATA but no AUX8.
            iDecoder decoder = new SolderaSmartDecoderXP5_1(locomotive, new DecoderModel { Socket = "65822" });

            Assert.Same(decoder, locomotive.Decoder);
            Assert.Equal((ushort)3, decoder.Address);
            Assert.Equal(32, decoder.Functions.Count);
            Assert.NotNull(decoder.GetConnectorByName(eConnectorPhysical.AUX7));
            Assert.NotNull(decoder.GetConnectorByName(eConnectorPhysical.SUSIDATA));
            Assert.Null(decoder.GetConnectorByName(eConnectorPhysical.AUX8));
            // A 4.1 decoder on socket "651" has no AUX1 at all.
            Assert.Null(new SolderaSmartDecoder4_1(locomotive, new DecoderModel { Socket = "651" }).GetConnectorByName(eConnectorPhysical.AUX1));
        }

        [Fact]
        public void SerialGoesLowByteFirstToCv265To268()
        {
            iDecoder decoder = new UnknowDecoder(new Locomotive(new VirtualCommandStation(), "3"));
            // Worked: 0x12345678 is split low byte first. 0x78 goes to CV265, 0x56 to CV266, 0x34
            // to CV267 and 0x12 to CV268, all on page 0, bank 0xFF.
            decoder.SetSerial(0x12345678);

            Assert.Equal(new byte?[] { 0x78, 0x56, 0x34, 0x12 }, Enumerable.Range(265, 4).Select(i => decoder.GetConfigurationVariable(0, 0xFF, (ushort)i, eConfigurationVariableType.Byte).Value).ToArray());
        }

        [Fact]
        public async Task EmergencyDecoderAddsLogicalOutputsForItsPlugAndRefusesUpdatesOffTheProgrammer()
        {
            // On the "65822" socket the emergency decoder adds logical _P2 outputs up to AUX7_P2
            // and has 68 functions.
            SolderaSmartDecoderEmergency decoder = new SolderaSmartDecoderEmergency(new Locomotive(new VirtualCommandStation(), "3"), new DecoderModel { Socket = "65822", FirmwareId = "none" });

            Assert.NotNull(decoder.GetConnectorByName(eConnectorLogical.AUX7_P2));
            Assert.Null(decoder.GetConnectorByName(eConnectorLogical.AUX8_P2));
            Assert.Equal(68, decoder.Functions.Count);
            // Completes with false; nothing is thrown on the update thread.
            Assert.False(await decoder.UpdateFirmware());
            // Waits briefly after the refused update, so that work still running from it finishes
            // while the test is still going.
            await Task.Delay(100);
        }
    }
}
