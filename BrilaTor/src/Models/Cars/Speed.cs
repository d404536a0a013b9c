using BrilaTor.Enums;

namespace BrilaTor.Models.Cars
{
    /// <summary>
    /// A speed step and a direction.
    /// </summary>
    public class Speed
    {
        public Speed(byte step) : this(step, eDirections.Forward)
        {
        }

        public Speed(byte step, eDirections direction)
        {
            Step = step;
            Direction = direction;
        }

        public byte Step { get; }

        public eDirections Direction { get; }

        /// <summary>
        /// True for each name of the backward direction.
        /// </summary>
        public bool IsBackward => Direction == eDirections.Backward || Direction == eDirections.BACKWARD || Direction == eDirections.backward || Direction == eDirections.Backwards
            || Direction == eDirections.Reverse || Direction == eDirections.Down || Direction == eDirections.AnyRuckwarts;
    }
}
