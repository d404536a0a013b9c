/*
 * Closed set of physical output names, each an eConnectorName with a number, plus a static
 * registry from number to named instance. Every named instance registers itself while the static
 * fields initialise. The explicit int? cast looks numbers up in that registry, so a number read
 * from a decoder maps back to the same instance, and a number with no name gives a fresh unnamed
 * instance instead of failing.
 */
using System.Collections.Generic;

namespace BrilaTor.Enums
{
    /// <summary>
    /// Physical decoder outputs. AUX1 to AUX9 are 10 plus their number, so that a CV holding an
    /// output number in its high nibble converts with (eConnectorPhysical)(10 + n).
    /// </summary>
    public sealed class eConnectorPhysical : eConnectorName
    {
        /// <summary>
        /// Must stay above the instance fields. Static initialisers run in text order, and each
        /// named constructor call below writes into this dictionary, which would otherwise still be
        /// null and make type initialisation fail.
        /// </summary>
        private static readonly Dictionary<int, eConnectorPhysical> values = new Dictionary<int, eConnectorPhysical>();

        /// <summary>
        /// Numbers are grouped in tens (1 and 2, then 11 to 19, and the 20s, 30s, 40s and 50s), and
        /// each must be unique, because a repeated number would overwrite the earlier entry in
        /// values.
        /// </summary>
        public static readonly eConnectorPhysical None = new eConnectorPhysical(0, nameof(None));
        public static readonly eConnectorPhysical AUX0_FRONT = new eConnectorPhysical(1, nameof(AUX0_FRONT));
        public static readonly eConnectorPhysical AUX0_REAR = new eConnectorPhysical(2, nameof(AUX0_REAR));
        public static readonly eConnectorPhysical AUX1 = new eConnectorPhysical(11, nameof(AUX1));
        public static readonly eConnectorPhysical AUX2 = new eConnectorPhysical(12, nameof(AUX2));
        public static readonly eConnectorPhysical AUX3 = new eConnectorPhysical(13, nameof(AUX3));
        public static readonly eConnectorPhysical AUX4 = new eConnectorPhysical(14, nameof(AUX4));
        public static readonly eConnectorPhysical AUX5 = new eConnectorPhysical(15, nameof(AUX5));
        public static readonly eConnectorPhysical AUX6 = new eConnectorPhysical(16, nameof(AUX6));
        public static readonly eConnectorPhysical AUX7 = new eConnectorPhysical(17, nameof(AUX7));
        public static readonly eConnectorPhysical AUX8 = new eConnectorPhysical(18, nameof(AUX8));
        public static readonly eConnectorPhysical AUX9 = new eConnectorPhysical(19, nameof(AUX9));
        public static readonly eConnectorPhysical SUSICLK = new eConnectorPhysical(20, nameof(SUSICLK));
        public static readonly eConnectorPhysical SUSIDATA = new eConnectorPhysical(21, nameof(SUSIDATA));
        public static readonly eConnectorPhysical SUSIF22 = new eConnectorPhysical(22, nameof(SUSIF22));
        public static readonly eConnectorPhysical SUSIF23 = new eConnectorPhysical(23, nameof(SUSIF23));
        public static readonly eConnectorPhysical SUSIF24 = new eConnectorPhysical(24, nameof(SUSIF24));
        public static readonly eConnectorPhysical SUSIF25 = new eConnectorPhysical(25, nameof(SUSIF25));
        public static readonly eConnectorPhysical SUSIF26 = new eConnectorPhysical(26, nameof(SUSIF26));
        public static readonly eConnectorPhysical SUSIF27 = new eConnectorPhysical(27, nameof(SUSIF27));
        public static readonly eConnectorPhysical SUSIF28 = new eConnectorPhysical(28, nameof(SUSIF28));
        public static readonly eConnectorPhysical ExtendedIO1 = new eConnectorPhysical(31, nameof(ExtendedIO1));
        public static readonly eConnectorPhysical ExtendedIO2 = new eConnectorPhysical(32, nameof(ExtendedIO2));
        public static readonly eConnectorPhysical ExtendedIO3 = new eConnectorPhysical(33, nameof(ExtendedIO3));
        public static readonly eConnectorPhysical ExtendedAUX1 = new eConnectorPhysical(41, nameof(ExtendedAUX1));
        public static readonly eConnectorPhysical ExtendedAUX2 = new eConnectorPhysical(42, nameof(ExtendedAUX2));
        public static readonly eConnectorPhysical ExtendedAUX3 = new eConnectorPhysical(43, nameof(ExtendedAUX3));
        public static readonly eConnectorPhysical ExtendedAUX4 = new eConnectorPhysical(44, nameof(ExtendedAUX4));
        public static readonly eConnectorPhysical ExtendedAUX5 = new eConnectorPhysical(45, nameof(ExtendedAUX5));
        public static readonly eConnectorPhysical LocoA1 = new eConnectorPhysical(51, nameof(LocoA1));
        public static readonly eConnectorPhysical LocoA2 = new eConnectorPhysical(52, nameof(LocoA2));
        public static readonly eConnectorPhysical LocoA3 = new eConnectorPhysical(53, nameof(LocoA3));
        public static readonly eConnectorPhysical LocoA4 = new eConnectorPhysical(54, nameof(LocoA4));
        public static readonly eConnectorPhysical LocoA5 = new eConnectorPhysical(55, nameof(LocoA5));
        public static readonly eConnectorPhysical LocoA6 = new eConnectorPhysical(56, nameof(LocoA6));
        public static readonly eConnectorPhysical LocoA7 = new eConnectorPhysical(57, nameof(LocoA7));

        private eConnectorPhysical(int value, string name) : base(value, name)
        {
            // Only named instances register, so values holds exactly the fields of this class, and
            // unnamed instances made by the cast stay out of it.
            if (name != null)
            {
                values[value] = this;
            }
        }

        /// <summary>
        /// The named value with this number, or an unnamed one when no name has it (as an enum
        /// cast would give).
        /// </summary>
        public static explicit operator eConnectorPhysical(int? value)
        {
            // A null number gives a null connector rather than an exception.
            if (value == null)
            {
                return null;
            }

            // For example, 13 returns the AUX3 field itself, while 30, which no field has, returns
            // a new instance with value 30 and no name, made anew on every cast.
            return values.TryGetValue(value.Value, out eConnectorPhysical named) ? named : new eConnectorPhysical(value.Value, null);
        }
    }
}
