using System.Collections.Generic;
using System.Threading.Tasks;
using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.CommandStations
{
    /// <summary>
    /// A station with no track, on which decoders are built offline. It keeps the CVs written to it
    /// in memory as one decoder would: CVs above 256 lie on the page and bank last written to CV31
    /// and CV32. A CV never written has no value.
    /// </summary>
    public class VirtualCommandStation : iCommandStation
    {
        private readonly Dictionary<uint, byte> memory = new Dictionary<uint, byte>();

        public VirtualCommandStation()
        {
            Name = "Virtual";
        }

        public override Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index)
        {
            lock (memory)
            {
                return Task.FromResult(memory.TryGetValue(GetAddress(index), out byte value) ? value : (byte?)null);
            }
        }

        public override Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value)
        {
            lock (memory)
            {
                memory[GetAddress(index)] = value;
            }

            return Task.FromResult(true);
        }

        public override Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index)
        {
            return ReadConfigurationVariableProgrammingTrack(index);
        }

        public override Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value)
        {
            return WriteConfigurationVariableProgrammingTrack(index, value);
        }

        private uint GetAddress(ushort index)
        {
            if (index <= 256)
            {
                return index;
            }

            memory.TryGetValue(31, out byte page);
            memory.TryGetValue(32, out byte bank);
            return ((uint)page << 24) | ((uint)bank << 16) | index;
        }
    }
}
