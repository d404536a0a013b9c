/*
 * Checks that configuration variables go through the decoder to the command station and back. Each
 * test makes new decoders over one VirtualCommandStation, so any value a second decoder sees must
 * have come from the station. The tests cover whole bytes, single bits of a shared byte, CVs above
 * 256 that are addressed by page and bank, and the two-byte long-address conversion.
 */
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.Decoders;
using BrilaTor.Models.Decoders.DecoderModels;
using Xunit;

namespace PriteDor.Tests.Decoders
{
    public class ConfigurationVariableTests
    {
        /// <summary>
        /// With automatic read and write on, setting Value sends the byte to the station at once,
        /// and reading a Value not yet known asks the station. The tests depend on both.
        /// </summary>
        private static iDecoder NewDecoder(iCommandStation station)
        {
            iDecoder decoder = new SolderaSmartDecoder4_1(new Locomotive(station, "3", null), null);
            decoder.AutomaticReadConfigurationVariable = true;
            decoder.AutomaticWriteConfigurationVariable = true;
            return decoder;
        }

        [Fact]
        public void ValueIsWrittenToAndReadFromTheStation()
        {
            VirtualCommandStation station = new VirtualCommandStation();
            // This decoder is thrown away after the write. The fresh decoder below can only get 20
            // from the station.
            NewDecoder(station).GetConfigurationVariable(0, 0, 3, eConfigurationVariableType.Byte).Value = 20;

            ConfigurationVariable cv = NewDecoder(station).GetConfigurationVariable(0, 0, 3, eConfigurationVariableType.Byte);
            Assert.Equal((byte)20, cv.Value);
            Assert.Equal((byte)20, cv.ValueOriginal);
            Assert.True(cv.IsWritten);
        }

        [Fact]
        public void BitTypeSetsOneBitOfTheSharedByte()
        {
            VirtualCommandStation station = new VirtualCommandStation();
            iDecoder decoder = NewDecoder(station);
            ConfigurationVariable cv29 = decoder.GetConfigurationVariable(0, 0, 29, eConfigurationVariableType.Byte);
            ConfigurationVariable bit5 = decoder.GetConfigurationVariable(0, 0, 29, eConfigurationVariableType.Bit5);
            // Start from 0x06 (bits 1 and 2 set). Setting bit 5 must add 0x20 and leave the other
            // bits alone.
            cv29.Value = 0x06;
            int changed = 0;
            cv29.PropertyChanged += (sender, e) => changed++;

            // Worked: 0x06 | 0x20 = 0x26. The bit CV and the byte CV share one stored byte, so the
            // byte CV raises PropertyChanged exactly once and the station holds 0x26.
            bit5.Value = 1;

            Assert.Equal((byte)1, bit5.Value);
            Assert.Equal((byte)0x26, cv29.Value);
            Assert.Equal((byte)0x26, ConfigurationVariable.GetFullByteCV(bit5));
            Assert.Equal(1, changed);
            Assert.Equal((byte)0x26, NewDecoder(station).GetConfigurationVariable(0, 0, 29, eConfigurationVariableType.Byte).Value);

            // Clearing the bit removes only 0x20: 0x26 becomes 0x06 again.
            bit5.Value = 0;
            Assert.Equal((byte)0x06, cv29.Value);
        }

        [Fact]
        public void CvAbove256LiesOnItsPageAndBank()
        {
            VirtualCommandStation station = new VirtualCommandStation();
            iDecoder decoder = NewDecoder(station);
            // The same CV265 is written under two page/bank pairs. Reading both back with
            // different values proves that each pair has its own storage.
            decoder.GetConfigurationVariable(0, 0xFF, 265, eConfigurationVariableType.Byte).Value = 0x12;
            decoder.GetConfigurationVariable(1, 2, 265, eConfigurationVariableType.Byte).Value = 0x34;

            // CV31 and CV32 hold the page and bank last selected.
            iDecoder reader = NewDecoder(station);
            // The write to page 1, bank 2 came last, so CV31 holds 1 and CV32 holds 2.
            Assert.Equal((byte)1, reader.GetConfigurationVariable(0, 0, 31, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte)2, reader.GetConfigurationVariable(0, 0, 32, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte)0x12, reader.GetConfigurationVariable(0, 0xFF, 265, eConfigurationVariableType.Byte).Value);
            Assert.Equal((byte)0x34, reader.GetConfigurationVariable(1, 2, 265, eConfigurationVariableType.Byte).Value);
            // Up to CV256 page and bank do not count.
            Assert.Same(reader.GetConfigurationVariableStorage(0, 0, 29), reader.GetConfigurationVariableStorage(1, 2, 29));
        }

        [Fact]
        public void LongAddressConvertsBothWays()
        {
            // Worked: 1234 is 0x04D2. The high byte gets 0xC0 added (0x04 | 0xC0 = 0xC4) and the
            // low byte 0xD2 stays as it is. Converting back drops those two top bits.
            var cvs = iDecoder.ConvertLongAddress((ushort)1234);
            Assert.Equal((byte)0xC4, cvs.Key);
            Assert.Equal((byte)0xD2, cvs.Value);
            Assert.Equal((ushort)1234, iDecoder.ConvertLongAddress(cvs.Key, cvs.Value));
            // 0xFF, 0xFF gives 16383 (0x3FFF): the two marker bits are never part of the address,
            // whatever they are set to.
            Assert.Equal((ushort)16383, iDecoder.ConvertLongAddress(0xFF, 0xFF));
        }
    }
}
