/*
 * Checks the DefaultDecoder wrapper against a library SolderaSmartDecoder4_1 built over a virtual
 * command station. The wrapper passes function names and CV writes through to the library decoder.
 * Its loco processor lines are kept in CVs, so a second wrapper over the same library decoder
 * reads back what the first one wrote.
 */
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.Decoders;
using PriteDor.Models.Implementions;
using SolderaLocoProcessor;
using Xunit;
using LibraryDecoder4_1 = BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1;

namespace PriteDor.Tests.Models
{
    public class BaseDecoderTests
    {
        private static LibraryDecoder4_1 NewDecoder(VirtualCommandStation station = null)
        {
            // A station is passed in only when a test must read back what was written through it;
            // otherwise a fresh one is made.
            return new LibraryDecoder4_1(new Locomotive(station ?? new VirtualCommandStation(), "3", null), null);
        }

        [Fact]
        public void FunctionKeysCoverTheSupportedNumbersAndKeepTheirNames()
        {
            var decoder = new DefaultDecoder(NewDecoder());

            var keys = decoder.GetFunctionKeys();
            // The keys are numbered 0 through 28, 29 in all.
            Assert.Equal(Enumerable.Range(0, 29).Select(n => (byte)n), keys.Select(k => k.Number));
            // Adding a number that is already present returns the existing key; 29 lies past the
            // range and gives null.
            Assert.Same(keys[28], decoder.AddFunctionKey(28));
            Assert.Null(decoder.AddFunctionKey(29));

            Assert.Equal("F3", keys[3].Name);
            keys[3].Name = "Horn";
            // Renaming the key changes the translated name of the library function with the same
            // number.
            Assert.Equal("Horn", decoder.Decoder.Functions.Single(f => f.Number == 3).Name.Translation);
        }

        [Fact]
        public async Task ChangedCvsWaitUntilStored()
        {
            var station = new VirtualCommandStation();
            var library = NewDecoder(station);
            // With automatic writing off, setting a CV only marks it as changed until the store
            // command runs.
            library.AutomaticWriteConfigurationVariable = false;
            var decoder = new DefaultDecoder(library);
            int raised = 0;
            decoder.StoreChangesStateChanged += (s, e) => raised++;

            var cv3 = library.GetConfigurationVariable(0, 0, 3, eConfigurationVariableType.Byte);
            cv3.Value = 12;
            // While changes are pending, a store state exists but is false.
            Assert.True(decoder.HasStoreChangesState);
            Assert.False(decoder.StoreChangesState);
            Assert.False(cv3.IsWritten);
            // Nothing has reached the station yet, so its programming track has no value for CV 3.
            Assert.Null(await station.ReadConfigurationVariableProgrammingTrack(3));

            await decoder.OnStoreChangesCommand();
            Assert.True(cv3.IsWritten);
            Assert.Equal((byte)12, await station.ReadConfigurationVariableProgrammingTrack(3));
            Assert.True(decoder.StoreChangesState);
            // The event was raised twice in all, across the change and the store.
            Assert.Equal(2, raised);
        }

        [Fact]
        public void LocoProcessorLinesKeepTheirKeysAndDirectionInCvs()
        {
            var library = NewDecoder();
            // Only LocoA2 is added as an output, so AUX1 gets no mapping.
            library.Connectors.Add(new Connector(eConnectorPhysical.LocoA2, eConnectorType.Output, eConnectorState.Off));
            var decoder = new DefaultDecoder(library);
            Assert.True(decoder.LocoProcessor.HasLocoProcessor);
            Assert.Null(decoder.LocoProcessor.GetFunctionMappingForConnector(eConnectorPhysical.AUX1));

            var line = (SolderaLocoProcessorFunctionMapping)decoder.LocoProcessor.GetFunctionMappingForConnector(eConnectorPhysical.LocoA2);
            line.Ons.Add(decoder.GetFunctionKey(3));
            line.Offs.Add(decoder.GetFunctionKey(12));
            // Writes the on and off keys to the CVs; the direction is set afterwards.
            line.SetFunctionKeyConfigurationVariable();
            line.Direction = eDirections.Backward;

            // A second model over the same library decoder reads the line back from the CVs.
            var reread = (SolderaLocoProcessorFunctionMapping)new DefaultDecoder(library).LocoProcessor.GetFunctionMappingForConnector(eConnectorPhysical.LocoA2);
            Assert.Equal(new byte[] { 3 }, reread.Ons.GetList());
            Assert.Equal(new byte[] { 12 }, reread.Offs.GetList());
            Assert.Equal(eDirections.Backwards, reread.Direction);
            Assert.True(reread.IsUsed);

            // Remove clears the line, so a new wrapper sees it as unused and with no direction.
            reread.Remove();
            var cleared = (SolderaLocoProcessorFunctionMapping)new DefaultDecoder(library).LocoProcessor.GetFunctionMappingForConnector(eConnectorPhysical.LocoA2);
            Assert.False(cleared.IsUsed);
            Assert.Null(cleared.Direction);
        }
    }
}
