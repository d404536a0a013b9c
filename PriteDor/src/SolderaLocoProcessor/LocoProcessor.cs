using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;
using PriteDor.Models.Implementions;

namespace SolderaLocoProcessor
{
    /// <summary>
    /// The loco processor (co-processor) of a decoder: it drives the outputs LocoA1 to LocoA7,
    /// each through one mapping line of its own.
    /// </summary>
    public class LocoProcessor
    {
        private readonly Dictionary<int, SolderaLocoProcessorFunctionMapping> functionMappings = new Dictionary<int, SolderaLocoProcessorFunctionMapping>();

        public LocoProcessor(BaseDecoder decoder)
        {
            Decoder = decoder;
        }

        public BaseDecoder Decoder { get; private set; }

        /// <summary>
        /// A decoder has a loco processor when it has any of the outputs LocoA1 to LocoA7.
        /// </summary>
        public bool HasLocoProcessor => Decoder.Decoder.Connectors.Any(connector => GetLine(connector.Name) >= 0);

        /// <summary>
        /// Function keys whose state the loco processor inverts.
        /// </summary>
        public List<KeyValuePair<IFunctionKey, bool>> InvertedFunctionKeys { get; } = new List<KeyValuePair<IFunctionKey, bool>>();

        /// <summary>
        /// The mapping line of a loco processor output; null for any other connector.
        /// </summary>
        public IFunctionMapping GetFunctionMappingForConnector(eConnectorName connector)
        {
            int line = GetLine(connector);
            if (line < 0)
                return null;

            if (!functionMappings.TryGetValue(line, out SolderaLocoProcessorFunctionMapping functionMapping))
            {
                functionMapping = new SolderaLocoProcessorFunctionMapping(this, (eConnectorPhysical)connector, line);
                functionMappings.Add(line, functionMapping);
            }

            return functionMapping;
        }

        private static int GetLine(eConnectorName connector)
        {
            return connector is eConnectorPhysical && connector.Value >= eConnectorPhysical.LocoA1.Value && connector.Value <= eConnectorPhysical.LocoA7.Value
                ? connector.Value - eConnectorPhysical.LocoA1.Value
                : -1;
        }
    }
}
