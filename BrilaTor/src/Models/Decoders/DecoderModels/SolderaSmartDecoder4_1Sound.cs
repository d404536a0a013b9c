/*
 * Adds sound to the 4.1 base decoder. It passes no configuration variables to the base, sets the
 * display name and adds mute and volume-control logical connectors.
 */
using BrilaTor.Enums;
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    public class SolderaSmartDecoder4_1Sound : SolderaSmartDecoder4_1, ISoundDecoder
    {
        public SolderaSmartDecoder4_1Sound(iCar car, DecoderModel model) : base(car, model, null)
        {
            Name = "SOLDERA SmartDecoder 4.1 Sound";
            AddConnectors(eConnectorLogical.Mute, eConnectorLogical.VolumeControl);
        }
    }
}
