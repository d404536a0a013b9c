/*
 * Models a SOLDERA decoder with 29 functions; the base constructor first adds the plug outputs for
 * the model's socket, then this one appends five logical outputs and two servo outputs.
 */
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders.DecoderModels.Abstracts;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    public class SolderaSmartDecoder4_1 : SolderaDecoder
    {
        public override uint NumberOfSupportedFunctions { get; } = 29u;

        public SolderaSmartDecoder4_1(iCar car, DecoderModel model) : this(car, model, null)
        {
        }

        protected SolderaSmartDecoder4_1(iCar car, DecoderModel model, ConfigurationVariable[] configurationVariables) : base(car, model, configurationVariables)
        {
            Name = "SOLDERA SmartDecoder 4.1";
            // These seven are added after the plug outputs, all switched off; with a null model or
            // socket they are the decoder's only outputs.
            AddConnectors(eConnectorLogical.ABV1, eConnectorLogical.ABV2, eConnectorLogical.ABV3, eConnectorLogical.Staging, eConnectorLogical.CROSS, eConnectorServo.Servo1, eConnectorServo.Servo2);
        }
    }
}
