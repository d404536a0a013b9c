/*
 * Tests PriteDor's decoder classes against a SmartProgrammerDevice. xUnit builds a new instance
 * for each test, so each test gets its own started device. InitializeAsync connects a Station to
 * that device and switches it to the programming track, and DisposeAsync disconnects before
 * stopping the device. Read turns on automatic CV reading and can turn on direct writing. Paged
 * reads the device's paged CV memory directly, so tests can check what actually reached the
 * decoder without going through the classes under test. Most tests change one decoder object,
 * store it, and then build a fresh object over the same station to check what reads back.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Models.DataStore;
using Devices.SmartProgrammer;
using PriteDor.Models.Implementions;
using Xunit;
using Library = BrilaTor.Models.Decoders.DecoderModels;
using Station = BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer;

namespace PriteDor.Tests.DecoderClasses
{
    /// <summary>PriteDor's decoder classes, built as ProjectFile.InitDecoder builds them, on a decoder on the SmartProgrammer stand-in's programming track.</summary>
    public class DecoderClassesTests : IAsyncLifetime
    {
        private readonly SmartProgrammerDevice device = new SmartProgrammerDevice().Start();
        private readonly DecoderModel model = new DecoderModel { Manufacturer = "A2000000", Model = "240C3229", Class = "IntelliDrive2", Socket = "652" };
        private Station station;

        public async Task InitializeAsync()
        {
            station = new Station(device.Address);
            // The connection must succeed before the mode is set, because the mode is sent to the
            // device.
            Assert.True(await station.Connect());
            station.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
        }

        public async Task DisposeAsync()
        {
            // The station disconnects first, while the device is still running to answer it.
            await station.Disconnect();
            device.Stop();
        }

        /// <summary>
        /// Read returns the same decoder, so it can wrap a constructor call inline.
        /// </summary>
        private T Read<T>(T decoder, bool writeDirect = false) where T : BaseDecoder
        {
            decoder.Decoder.AutomaticReadConfigurationVariable = true;
            // With false, changes stay in the decoder object and are checked through
            // GetConfigurationVariable or saved by OnStoreChangesCommand. With true, Paged sees
            // each property change on the device at once.
            decoder.Decoder.AutomaticWriteConfigurationVariable = writeDirect;
            return decoder;
        }

        private byte? Paged(byte page, byte bank, int cv)
        {
            // Returns null when the device holds no value at that page, bank and CV, so equality
            // assertions fail instead of throwing.
            return device.Decoder.TryReadPaged(page, bank, cv, out byte value) ? value : (byte?)null;
        }

        [Fact]
        public async Task SimpleMappingConvertedToComplexReadsBackItsKeysOutputsAndDirections()
        {
            // F1 switches AUX0_FRONT and AUX1 (CV35 bits 0 and 2); CV114 bit 1 switches AUX1 off backwards.
            device.Decoder.Set(35, 0b101);
            device.Decoder.Set(113, 0);
            device.Decoder.Set(114, 0b10);
            var decoder = Read(new SolderaSmartDecoder4_1(new Library.SolderaSmartDecoder4_1(new Locomotive(station, "3", null), model)));
            // The identity comes from the decoder's CVs (serial CV268 to CV265, version CV7) and its database row.
            Assert.Equal(new[] { "162", "12345678", "5" }, new[] { decoder.ManufacturerId, decoder.Serial, decoder.Firmware });
            // Index 1 is the simple mapping for key F1, which the CV35 value above sets up.
            var simple = decoder.GetFunctionMappings().Single(mapping => mapping.Index == 1);
            Assert.Equal(new eConnectorName[] { eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX1 }, simple.OutsPhysical.GetList());
            // An output taken out of the simple mapping is cleared in its CV.
            simple.OutsPhysical.Remove(eConnectorPhysical.AUX1);
            // Clearing AUX1's bit 2 from 0b101 leaves 0b1 in CV35.
            Assert.Equal((byte)0b1, decoder.Decoder.GetConfigurationVariable(0, 0, 35, eConfigurationVariableType.Byte).Value);
            // AUX1 is added back so the conversion below still sees both outputs.
            simple.OutsPhysical.Add(eConnectorPhysical.AUX1);
            // Each logical output is written back, whatever its place in the list (ABV2 takes the key's number in CV148).
            simple.OutsLogical.Add(eConnectorLogical.Staging);
            simple.OutsLogical.Add(eConnectorLogical.ABV2);
            // Because ABV2 was added to F1's mapping, CV148 holds the key number 1.
            Assert.Equal((byte)1, decoder.Decoder.GetConfigurationVariable(0, 0, 148, eConfigurationVariableType.Byte).Value);
            simple.OutsLogical.Remove(eConnectorLogical.ABV2);
            // Both logical outputs are removed again, so the conversion below carries only the
            // physical outputs.
            simple.OutsLogical.Remove(eConnectorLogical.Staging);

            // The conversion gives F1 one mapping per direction, because CV114 turns AUX1 off when
            // running backwards.
            Assert.True(await decoder.ConvertSimpleMappingToComplexMapping());
            // Keys without outputs get no mapping.
            Assert.Equal(2, decoder.GetFunctionMappings().Count());
            // Storing writes the new mappings to the device, so the fresh decoder below reads them
            // back.
            await decoder.OnStoreChangesCommand();

            var again = Read(new SolderaSmartDecoder4_1(new Library.SolderaSmartDecoder4_1(new Locomotive(station, "3", null), model)));
            Assert.True(again.IsComplexMappingEnabled);
            // Ordering by Direction puts the forwards mapping at index 0, as the assertions below
            // expect.
            var mappings = again.GetFunctionMappings().OrderBy(mapping => mapping.Direction).ToArray();
            Assert.Equal(2, mappings.Length);
            Assert.All(mappings, mapping => Assert.Equal(new byte[] { 1 }, mapping.Ons.GetList()));
            Assert.Equal(eDirections.Forwards, mappings[0].Direction);
            // The names are sorted, so the assertion does not depend on the order in which the
            // outputs were read.
            Assert.Equal(new[] { "AUX0_FRONT", "AUX1" }, mappings[0].OutsPhysical.GetList().Select(output => output.ToString()).OrderBy(output => output));
            Assert.Equal(eDirections.Backwards, mappings[1].Direction);
            // Backwards, only AUX0_FRONT is left, since CV114 switched AUX1 off in that direction.
            Assert.Equal(new eConnectorName[] { eConnectorPhysical.AUX0_FRONT }, mappings[1].OutsPhysical.GetList());

            // Removing a mapping frees its line in the decoder.
            again.RemoveFunctionMapping(mappings[1]);
            await again.OnStoreChangesCommand();
            // Only the forwards mapping remains when the stored CVs are read into a new decoder.
            Assert.Single(Read(new SolderaSmartDecoder4_1(new Library.SolderaSmartDecoder4_1(new Locomotive(station, "3", null), model))).GetFunctionMappings());
        }

        [Fact]
        public void OutputsLeavingAMappingFreeTheirLocoProcessorLines()
        {
            var library = new Library.SolderaSmartDecoder4_1(new Locomotive(station, "3", null), model);
            // The two LocoProcessor outputs are added to the library's connectors, so the mapping
            // can take them.
            library.Connectors.Add(new BrilaTor.Models.Decoders.Connector(eConnectorPhysical.LocoA1, eConnectorType.Output, eConnectorState.Off));
            library.Connectors.Add(new BrilaTor.Models.Decoders.Connector(eConnectorPhysical.LocoA2, eConnectorType.Output, eConnectorState.Off));
            var decoder = Read(new SolderaSmartDecoder4_1(library));
            decoder.IsComplexMappingEnabled = true;
            var mapping = decoder.AddFunctionMapping();
            mapping.Ons.Add(decoder.GetFunctionKey(3));
            mapping.OutsPhysical.Add(eConnectorPhysical.LocoA1);
            mapping.OutsPhysical.Add(eConnectorPhysical.LocoA2);
            // Each LocoProcessor output has its own line, which is marked used while a mapping
            // drives it.
            var lines = new[] { eConnectorPhysical.LocoA1, eConnectorPhysical.LocoA2 }.Select(output => (SolderaLocoProcessor.SolderaLocoProcessorFunctionMapping)decoder.LocoProcessor.GetFunctionMappingForConnector(output)).ToArray();
            Assert.All(lines, line => Assert.True(line.IsUsed));

            mapping.OutsPhysical.Remove(eConnectorPhysical.LocoA1);
            // Removing LocoA1 frees only LocoA1's line, and LocoA2's line stays used.
            Assert.Equal(new[] { false, true }, lines.Select(line => line.IsUsed));
            // After a clear, the next change frees every line whose output has gone.
            mapping.OutsPhysical.Add(eConnectorPhysical.LocoA1);
            mapping.OutsPhysical.Clear();
            mapping.OutsPhysical.Add(eConnectorPhysical.AUX1);
            Assert.All(lines, line => Assert.False(line.IsUsed));
        }

        [Fact]
        public async Task SoundDecoderKeepsAKeysSoundSlotsAndMuteWithItsMapping()
        {
            var decoder = Read(new SolderaSmartDecoder4_1Sound(new Library.SolderaSmartDecoder4_1Sound(new Locomotive(station, "3", null), model)));
            decoder.IsComplexMappingEnabled = true;
            var mapping = decoder.AddFunctionMapping();
            mapping.Ons.Add(decoder.GetFunctionKey(5));
            mapping.OutsLogical.Add(eConnectorLogical.Mute);
            mapping.OutsSound.Add(decoder.GetSoundslots()[1]);
            // Adding Mute to F5's mapping makes key 5 the sound fader key.
            Assert.Equal(5, decoder.FunctionKeyForSoundFader.Number);
            await decoder.OnStoreChangesCommand();

            var again = Read(new SolderaSmartDecoder4_1Sound(new Library.SolderaSmartDecoder4_1Sound(new Locomotive(station, "3", null), model)));
            var read = Assert.Single(again.GetFunctionMappings());
            Assert.Equal(new byte[] { 5 }, read.Ons.GetList());
            Assert.Equal(new eConnectorName[] { eConnectorLogical.Mute }, read.OutsLogical.GetList());
            // The slot taken from list index 1 reads back as sound slot number 2.
            Assert.Equal(new byte[] { 2 }, read.OutsSound.GetList());
        }

        [Fact]
        public void EmergencyConnectorEffectAndFunctionKeyIconsAreWrittenToTheirCvs()
        {
            // Direct writing is on, so every property set below reaches the device before Paged
            // reads it.
            var decoder = Read(new SolderaSmartDecoderEmergency(new Library.SolderaSmartDecoderEmergency(new Locomotive(station, "3", null), model)), true);

            // AUX2's block starts at CV 287 on page 4: effect A, then PWM A.
            var connector = new SolderaSmartDecoderEmergency.SolderaSmartDecoderEmergencyConnector(decoder, eConnectorPhysical.AUX2);
            connector.IsConnectorTypeSteam = true;
            connector.Dim1 = 128;
            // Choosing the steam type writes 40 to effect A, and Dim1 writes 128 to PWM A in the
            // next CV.
            Assert.Equal((byte)40, Paged(4, 0, 287));
            Assert.Equal((byte)128, Paged(4, 0, 288));
            Assert.True(connector.IsConnectorTypeSteam);
            connector.IsConnectorTypeOff = true;
            // Choosing Off overwrites effect A with 255, and that clears the steam type.
            Assert.Equal((byte)255, Paged(4, 0, 287));
            Assert.False(connector.IsConnectorTypeSteam);

            // F3's RailCom flags are CV 263 and its icon CV 264 on page 1, bank 1.
            var functionKey = (SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionKey)decoder.GetFunctionKey(3);
            functionKey.FunctionRailComIcon = eFunctionIcon.FunctionSound;
            // Setting the key as momentary sets 0x80 in its RailCom flags CV 263.
            functionKey.IsFunctionMoment = true;
            Assert.Equal((byte)eFunctionIcon.FunctionSound, Paged(1, 1, 264));
            Assert.Equal((byte)0x80, Paged(1, 1, 263));
            // The key's Function object follows the icon that was set through the key.
            Assert.Equal(eFunctionIcon.FunctionSound, functionKey.Function.RailcomIcon);
        }

        [Fact]
        public void Xp51ComplexBlocksAreLaidOutInTheirSlots()
        {
            var decoder = Read(new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(new Locomotive(station, "3", null), model)), true);

            // Up to three keys with outputs take one slot: type and direction, keys, output bits.
            var shortBlock = (SolderaSmartDecoderXP5_1.SmartDecoderXP5_1FunctionMappingComplexBlock)decoder.AddFunctionMapping();
            shortBlock.Direction = eDirections.Forwards;
            shortBlock.Ons.Add(decoder.GetFunctionKey(3));
            // The block has no slot until it gets an output, because keys alone make no mapping.
            Assert.Null(shortBlock.FunctionMappingSlot1);
            shortBlock.OutsPhysical.Add(eConnectorPhysical.AUX1);
            Assert.Equal(SolderaSmartDecoderXP5_1.eFunctionMappingComplexBlockType.AuxShort, shortBlock.BlockType);
            // Each slot is eight CVs from CV 257 on page 7, and this block fills the first eight.
            Assert.Equal(new byte?[] { 0x11, 3, 0xFF, 0xFF, 0b100, 0, 0, 0 }, Enumerable.Range(257, 8).Select(cv => Paged(7, 0, cv)));

            // Four keys need a long block: the block keeps its slot and takes the next one.
            var longBlock = (SolderaSmartDecoderXP5_1.SmartDecoderXP5_1FunctionMappingComplexBlock)decoder.AddFunctionMapping();
            longBlock.OutsLogical.Add(eConnectorLogical.ABV1);
            foreach (byte number in new byte[] { 4, 5, 6 })
                longBlock.Ons.Add(decoder.GetFunctionKey(number));
            // Three keys still fit a short block, and the Off key added next makes four.
            Assert.Equal(SolderaSmartDecoderXP5_1.eFunctionMappingComplexBlockType.AuxShort, longBlock.BlockType);
            longBlock.Offs.Add(decoder.GetFunctionKey(7));
            Assert.Equal(SolderaSmartDecoderXP5_1.eFunctionMappingComplexBlockType.AuxLong, longBlock.BlockType);
            Assert.Equal(new byte[] { 1, 2 }, new[] { longBlock.FunctionMappingSlot1.Index, longBlock.FunctionMappingSlot2.Index });
            // Slot 1 starts at 257 + 8 × 1 = 265, where the long block's type, keys and Off key
            // are written.
            Assert.Equal(new byte?[] { 0x20, 4, 5, 6, 0x87 }, Enumerable.Range(257 + 8, 5).Select(cv => Paged(7, 0, cv)));
            Assert.True(decoder.GetFunctionMappingSlot(2).IsUsed);
            // Slots 0 to 2 are taken, so the next free slot is 3.
            Assert.Equal(3, decoder.GetUnusedFunctionMappingSlot(true).Index);

            // A sound slot alone makes a sound block.
            var soundBlock = (SolderaSmartDecoderXP5_1.SmartDecoderXP5_1FunctionMappingComplexBlock)decoder.AddFunctionMapping();
            soundBlock.Ons.Add(decoder.GetFunctionKey(8));
            soundBlock.OutsSound.Add(new DecoderSoundslot(2));
            Assert.Equal(SolderaSmartDecoderXP5_1.eFunctionMappingComplexBlockType.SoundShort, soundBlock.BlockType);
            // The sound block takes slot 3, the first free slot after the long block.
            Assert.Equal(3, soundBlock.FunctionMappingSlot1.Index);

            // Removing the long block frees both its slots.
            decoder.RemoveFunctionMapping(longBlock);
            // Freeing the long block's slots 1 and 2 makes 1 the lowest free slot again.
            Assert.Equal(1, decoder.GetUnusedFunctionMappingSlot(true).Index);

            // A decoder read again finds the blocks in its slots.
            var again = Read(new SolderaSmartDecoderXP5_1(new Library.SolderaSmartDecoderXP5_1(new Locomotive(station, "3", null), model)));
            // Only the short block and the sound block remain, each shown as its keys, its outputs
            // and sound slots, and its direction.
            Assert.Equal(new[] { "3 AUX1 Forwards", "8 2 " }, again.GetFunctionMappings().Select(block =>
                $"{string.Join(",", block.Ons.GetList())} {string.Join(",", block.OutsPhysical.GetList().Select(output => output.ToString()).Concat(block.OutsSound.GetList().Select(id => id.ToString())))} {block.Direction}"));
        }
    }
}
