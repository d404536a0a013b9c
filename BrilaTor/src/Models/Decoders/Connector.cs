using BrilaTor.Enums;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// An output of a decoder.
    /// </summary>
    public class Connector
    {
        public Connector(eConnectorName name, eConnectorType type, eConnectorState state)
        {
            Name = name;
            Type = type;
            State = state;
        }

        public eConnectorName Name { get; }

        /// <summary>
        /// The name of a physical output; null for a logical or servo one.
        /// </summary>
        public eConnectorPhysical NamePhysical => Name as eConnectorPhysical;

        public eConnectorType Type { get; }

        public eConnectorState State { get; set; }
    }
}
