using System.Collections.Generic;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;

namespace BrilaTor.Models.Decoders.DecoderModels.Abstracts
{
    /// <summary>
    /// A SOLDERA decoder model: it has the outputs of its plug (the model's socket), and keeps the
    /// sound slots given to it.
    /// </summary>
    public abstract class SolderaDecoder : iDecoder
    {
        protected SolderaDecoder(iCar car, DecoderModel model, ConfigurationVariable[] configurationVariables) : base(car, configurationVariables)
        {
            Model = model;
            foreach (eConnectorPhysical name in GetPlugConnectors(model?.Socket))
            {
                Connectors.Add(new Connector(name, eConnectorType.Output, eConnectorState.Off));
            }
        }

        public List<iSoundSlot> Soundslots { get; } = new List<iSoundSlot>();

        public void AddSoundslot(iSoundSlot soundslot)
        {
            Soundslots.Add(soundslot);
        }

        protected void AddConnectors(params eConnectorName[] names)
        {
            foreach (eConnectorName name in names)
            {
                Connectors.Add(new Connector(name, eConnectorType.Output, eConnectorState.Off));
            }
        }

        /// <summary>
        /// The function outputs a plug carries: NEM 651 the two lights, NEM 652 and PluX12 two AUX
        /// more, PluX16 and Next18 AUX1 to AUX4 and SUSI, PluX22 AUX1 to AUX7 and SUSI.
        /// </summary>
        private static IEnumerable<eConnectorPhysical> GetPlugConnectors(string socket)
        {
            if (socket == null)
            {
                yield break;
            }

            yield return eConnectorPhysical.AUX0_FRONT;
            yield return eConnectorPhysical.AUX0_REAR;

            int aux;
            switch (socket)
            {
                case "651":
                    aux = 0;
                    break;
                case "652":
                case "65812":
                    aux = 2;
                    break;
                case "65816":
                case "662":
                case "6621":
                    aux = 4;
                    break;
                default:
                    aux = 7;
                    break;
            }

            for (int n = 1; n <= aux; n++)
            {
                yield return (eConnectorPhysical)(10 + n);
            }

            if (aux >= 4)
            {
                yield return eConnectorPhysical.SUSICLK;
                yield return eConnectorPhysical.SUSIDATA;
            }
        }
    }
}
