/*
 * Converts between a DateTime and the four bytes CV269 to CV272, stored as whole seconds after the
 * epoch field, least significant byte first.
 */
using System;

namespace BrilaTor.Helpers
{
    public static class RailCom
    {
        private static readonly DateTime productionDateEpoch = new DateTime(2000, 1, 1, 0, 0, 0);

        /// <summary>
        /// The production date as CV269 to CV272: seconds since 2000-01-01, CV272 the highest
        /// byte.
        /// </summary>
        public static byte[] ProductionDateConverter(DateTime date)
        {
            // Fractional seconds are dropped; a date before the epoch, or beyond uint.MaxValue
            // seconds, throws OverflowException.
            uint seconds = checked((uint)(date - productionDateEpoch).TotalSeconds);
            return new byte[] { (byte)seconds, (byte)(seconds >> 8), (byte)(seconds >> 16), (byte)(seconds >> 24) };
        }

        public static DateTime ProductionDateConverter(byte cv269, byte cv270, byte cv271, byte cv272)
        {
            // cv272 << 24 may make the int negative, and the uint cast keeps its bits; bytes 0x04,
            // 0x03, 0x02, 0x01 give 0x01020304 seconds.
            uint seconds = (uint)(cv269 | (cv270 << 8) | (cv271 << 16) | (cv272 << 24));
            return productionDateEpoch.AddSeconds(seconds);
        }
    }
}
