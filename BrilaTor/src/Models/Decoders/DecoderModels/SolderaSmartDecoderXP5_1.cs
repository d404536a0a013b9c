/*
 * Models a SOLDERA sound decoder with 32 functions, built without configuration variables; after
 * the base adds the plug outputs of the model's socket, the constructor appends five logical
 * outputs, then eight extended physical ones.
 */
using BrilaTor.Enums;
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders.DecoderModels.Abstracts;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    public class SolderaSmartDecoderXP5_1 : SolderaDecoder, ISoundDecoder
    {
        public override uint NumberOfSupportedFunctions { get; } = 32u;

        public SolderaSmartDecoderXP5_1(iCar car, DecoderModel model) : base(car, model, null)
        {
            Name = "SOLDERA SmartDecoder XP 5.1";
            AddConnectors(eConnectorLogical.ABV1, eConnectorLogical.ABV2, eConnectorLogical.ABV3, eConnectorLogical.Mute, eConnectorLogical.VolumeControl);
            // The extended outputs are added whatever the socket is, so they always come after the
            // plug and logical outputs in the connector list.
            AddConnectors(eConnectorPhysical.ExtendedIO1, eConnectorPhysical.ExtendedIO2, eConnectorPhysical.ExtendedIO3);
            AddConnectors(eConnectorPhysical.ExtendedAUX1, eConnectorPhysical.ExtendedAUX2, eConnectorPhysical.ExtendedAUX3, eConnectorPhysical.ExtendedAUX4, eConnectorPhysical.ExtendedAUX5);
        }
    }
}
