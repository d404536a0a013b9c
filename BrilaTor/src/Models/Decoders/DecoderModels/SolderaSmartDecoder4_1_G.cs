/*
 * Builds the large-scale 4.1 decoder from the configuration variables it is given. The
 * isMinimumSound flag is kept for reading later and decides whether mute and volume-control
 * connectors are added.
 */
using BrilaTor.Enums;
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;

namespace BrilaTor.Models.Decoders.DecoderModels
{
    /// <summary>
    /// The large-scale SmartDecoder 4.1; with isMinimumSound it has the minimum sound.
    /// </summary>
    public class SolderaSmartDecoder4_1_G : SolderaSmartDecoder4_1, ISoundDecoder
    {
        public SolderaSmartDecoder4_1_G(iCar car, DecoderModel model, ConfigurationVariable[] configurationVariables, bool isMinimumSound) : base(car, model, configurationVariables)
        {
            Name = "SOLDERA SmartDecoder 4.1 G";
            IsMinimumSound = isMinimumSound;
            // Without minimum sound, the decoder keeps only the connectors that the base class
            // sets up.
            if (isMinimumSound)
            {
                AddConnectors(eConnectorLogical.Mute, eConnectorLogical.VolumeControl);
            }
        }

        public bool IsMinimumSound { get; }
    }
}
