using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Models.Cars;

namespace BrilaTor.Models.Abstracts
{
    /// <summary>
    /// A command station: drives cars and reads and writes their decoders' configuration variables.
    /// A station gives four CV primitives (programming track and programming on the main, read and
    /// write); ReadConfigurationVariable and WriteConfigurationVariable choose between them and
    /// select page and bank through CV31/CV32 for CVs above 256.
    /// </summary>
    public abstract class iCommandStation
    {
        public virtual string Name { get; protected set; }

        public virtual ushort PowerMode { get; set; }

        public ObservableCollection<iCar> Cars { get; } = new ObservableCollection<iCar>();

        /// <summary>
        /// True when CVs are read and written on the main track at the decoder's address (POM),
        /// false when on the programming track.
        /// </summary>
        public virtual bool IsProgrammingOnMain => false;

        public virtual Task<bool> Connect()
        {
            return Task.FromResult(true);
        }

        public virtual Task Disconnect()
        {
            return Task.CompletedTask;
        }

        public virtual iCar GetLocomotive(int address)
        {
            return Cars.FirstOrDefault(car => car.Decoder != null && car.Decoder.Address == address);
        }

        /// <summary>
        /// Reads one CV on the programming track; null when the decoder does not answer.
        /// </summary>
        public abstract Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index);

        /// <summary>
        /// Writes one CV on the programming track; false when it was not acknowledged.
        /// </summary>
        public abstract Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value);

        /// <summary>
        /// Reads one CV of the decoder at this address on the main track (POM); null when it does
        /// not answer.
        /// </summary>
        public abstract Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index);

        /// <summary>
        /// Writes one CV of the decoder at this address on the main track (POM).
        /// </summary>
        public abstract Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value);

        /// <summary>
        /// Reads a CV of this decoder. Above index 256 the page goes to CV31 and the bank to CV32
        /// first.
        /// </summary>
        public async Task<byte?> ReadConfigurationVariable(iDecoder decoder, byte page, byte bank, ushort index)
        {
            if (index > 256 && !await SelectPageAndBank(decoder, page, bank))
            {
                return null;
            }

            return IsProgrammingOnMain ? await ReadConfigurationVariablePom(decoder.Address, index) : await ReadConfigurationVariableProgrammingTrack(index);
        }

        /// <summary>
        /// Writes a CV of this decoder. Above index 256 the page goes to CV31 and the bank to CV32
        /// first.
        /// </summary>
        public async Task<bool> WriteConfigurationVariable(iDecoder decoder, byte page, byte bank, ushort index, byte value)
        {
            if (index > 256 && !await SelectPageAndBank(decoder, page, bank))
            {
                return false;
            }

            return await WriteSingle(decoder, index, value);
        }

        private async Task<bool> SelectPageAndBank(iDecoder decoder, byte page, byte bank)
        {
            return await WriteSingle(decoder, 31, page) && await WriteSingle(decoder, 32, bank);
        }

        private Task<bool> WriteSingle(iDecoder decoder, ushort index, byte value)
        {
            return IsProgrammingOnMain ? WriteConfigurationVariablePom(decoder.Address, index, value) : WriteConfigurationVariableProgrammingTrack(index, value);
        }

        /// <summary>
        /// Sends a car's speed and direction. A station that drives nothing keeps it only in the car.
        /// </summary>
        public virtual Task SetSpeed(iCar car, Speed speed)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Switches a function of a car. A station that drives nothing keeps it only in the function.
        /// </summary>
        public virtual Task SetFunction(iCar car, byte number, bool state)
        {
            return Task.CompletedTask;
        }
    }
}
