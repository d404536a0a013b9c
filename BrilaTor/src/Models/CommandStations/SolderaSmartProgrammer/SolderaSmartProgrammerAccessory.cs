/*
 * Switches one accessory address through a SmartProgrammer. Setting State sends the command,
 * blocks until it completes and then caches the value that the getter returns.
 */
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    /// <summary>A two-state accessory (turnout, signal) that the SmartProgrammer switches.</summary>
    public class SolderaSmartProgrammerAccessory : iAccessory
    {
        /// <summary>
        /// One array shared by every instance.
        /// </summary>
        private static readonly byte[] states = new byte[] { 0, 1 };
        private readonly SolderaSmartProgrammer solderaSmartProgrammer;
        /// <summary>
        /// Starts at 0 and holds only the last value sent, never a value read back.
        /// </summary>
        private byte state;

        public SolderaSmartProgrammerAccessory(SolderaSmartProgrammer solderaSmartProgrammer, ushort address)
        {
            this.solderaSmartProgrammer = solderaSmartProgrammer;
            this.Address = address;
            this.Id = address.ToString();
            // The Decoder comes from a Locomotive built only to supply it.
            this.Decoder = new Locomotive(null, address.ToString()).Decoder;
        }

        public override byte[] PossibleStates => states;

        /// <summary>Setting it switches the accessory at Address (waits for the programmer).</summary>
        public override byte State
        {
            get
            {
                return this.state;
            }
            set
            {
                // Task.Run keeps the blocking wait off the caller's context. If SetAccessory
                // throws, the exception reaches the caller and state keeps its old value.
                System.Threading.Tasks.Task.Run(() => this.solderaSmartProgrammer.SetAccessory(this.Address, value)).GetAwaiter().GetResult();
                this.state = value;
            }
        }
    }
}
