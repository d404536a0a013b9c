/*
 * Builds a function decoder whose product record, name and output list all follow one flag. The
 * 46212 variant gets AUX0_FRONT, AUX0_REAR, AUX1 and AUX2, and the other variant also adds AUX3
 * and AUX4.
 */
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders.DecoderModels.Abstracts;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    /// <summary>
    /// Function decoder with six outputs; as the function decoder 46212 it has four.
    /// </summary>
    public class SolderaFunctionDecoder56124 : SolderaDecoder
    {
        /// <summary>
        /// Both variants report 29 functions.
        /// </summary>
        public override uint NumberOfSupportedFunctions { get; } = 29u;

        /// <summary>
        /// Builds the 56124 variant and passes null for the configuration variables.
        /// </summary>
        public SolderaFunctionDecoder56124(iCar car) : this(car, null, false)
        {
        }

        /// <summary>
        /// Manufacturer, Model and Class are fixed strings handed to the base, and the flag chooses
        /// only the Model string.
        /// </summary>
        public SolderaFunctionDecoder56124(iCar car, ConfigurationVariable[] configurationVariables, bool isFunctionDecoder46212) : base(car, new DataStore.DecoderModel { Manufacturer = "A2000000", Model = isFunctionDecoder46212 ? "46212000" : "56124000", Class = "FunctionDecoder" }, configurationVariables)
        {
            Name = isFunctionDecoder46212 ? "SOLDERA FunctionDecoder 46212" : "SOLDERA FunctionDecoder 56124";
            AddConnectors(eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX0_REAR, eConnectorPhysical.AUX1, eConnectorPhysical.AUX2);
            if (!isFunctionDecoder46212)
            {
                AddConnectors(eConnectorPhysical.AUX3, eConnectorPhysical.AUX4);
            }
        }
    }
}
