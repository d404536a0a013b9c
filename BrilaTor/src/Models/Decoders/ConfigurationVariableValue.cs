using System.Collections.Generic;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// The stored byte of one CV: the value set but not yet written (Temporary), the value the
    /// decoder holds (Decoder) and the default (Default).
    /// </summary>
    public class ConfigurationVariableValue
    {
        internal ConfigurationVariableValue(byte page, byte bank, ushort index)
        {
            Page = page;
            Bank = bank;
            Index = index;
        }

        internal byte Page { get; }

        internal byte Bank { get; }

        internal ushort Index { get; }

        public byte? Temporary { get; internal set; }

        public byte? Decoder { get; internal set; }

        public byte? Default { get; internal set; }

        /// <summary>
        /// The first value read from or known in the decoder.
        /// </summary>
        internal byte? Original { get; set; }

        internal List<ConfigurationVariable> ConfigurationVariables { get; } = new List<ConfigurationVariable>();
    }
}
