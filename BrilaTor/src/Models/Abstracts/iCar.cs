using System.Collections.Generic;
using BrilaTor.Models.Decoders;

namespace BrilaTor.Models.Abstracts
{
    /// <summary>
    /// A car on a command station, with the decoder inside it. A new car joins its station's Cars.
    /// </summary>
    public abstract class iCar
    {
        protected iCar(iCommandStation commandStation)
        {
            CommandStation = commandStation;
            commandStation?.Cars.Add(this);
        }

        public iCommandStation CommandStation { get; }

        /// <summary>
        /// Set by the decoder's constructor.
        /// </summary>
        public iDecoder Decoder { get; internal set; }

        public IList<Connector> Connectors => Decoder?.Connectors;
    }
}
