/*
 * Gives the large-scale XP 5.1 decoder its own display name. Everything else, connectors included,
 * comes unchanged from the base class, which receives the car and model as passed.
 */
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    /// <summary>
    /// The large-scale SmartDecoder XP 5.1.
    /// </summary>
    public class SolderaSmartDecoderXP5_1G : SolderaSmartDecoderXP5_1
    {
        public SolderaSmartDecoderXP5_1G(iCar car, DecoderModel model) : base(car, model)
        {
            Name = "SOLDERA SmartDecoder XP 5.1 G";
        }
    }
}
