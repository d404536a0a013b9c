/*
 * Event data handing over one SolderaSmartBox, fixed at construction.
 */
using BrilaTor.Models.CommandStations.Esu;

namespace BrilaTor.EventArgs
{
    public class SolderaSmartBoxFoundEventArgs : System.EventArgs
    {
        public SolderaSmartBox SolderaSmartBox { get; }

        public SolderaSmartBoxFoundEventArgs(SolderaSmartBox solderaSmartBox)
        {
            SolderaSmartBox = solderaSmartBox;
        }
    }
}
