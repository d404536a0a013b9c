using System;
using BrilaTor.Enums;

namespace BrilaTor.Models.Abstracts
{
    /// <summary>
    /// An accessory (turnout, signal) switched through its decoder's address.
    /// </summary>
    public abstract class iAccessory
    {
        public ushort Address { get; set; }

        public string Id { get; set; }

        public string Name1 { get; set; }

        public string Name2 { get; set; }

        public string Name3 { get; set; }

        public virtual byte State { get; set; }

        public abstract byte[] PossibleStates { get; }

        public eEsuAccessoryIcon Symbol { get; set; }

        public iDecoder Decoder { get; protected set; }

        public event EventHandler SwitchingBeginn;

        public event EventHandler SwitchingFinished;

        /// <summary>
        /// Switches to the state after the present one in PossibleStates, after the last back to the
        /// first, and returns it.
        /// </summary>
        public virtual byte ToggleState()
        {
            SwitchingBeginn?.Invoke(this, System.EventArgs.Empty);

            int index = Array.IndexOf(PossibleStates, State);
            State = PossibleStates[(index + 1) % PossibleStates.Length];

            SwitchingFinished?.Invoke(this, System.EventArgs.Empty);

            return State;
        }
    }
}
