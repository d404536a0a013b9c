/*
 * A SmartBox speaking the platform-2 text protocol, announced to subscribers through a static
 * event once discovery confirms it.
 */
using System;
using BrilaTor.EventArgs;

namespace BrilaTor.Models.CommandStations.Esu
{
    public class SolderaSmartBox : Platform2.Base
    {
        public static event EventHandler<SolderaSmartBoxFoundEventArgs> SolderaSmartBoxFound;

        public SolderaSmartBox(string address) : base(address)
        {
        }

        internal static void OnSolderaSmartBoxFound(SolderaSmartBox solderaSmartBox)
        {
            // The sender is null because the event is static.
            SolderaSmartBoxFound?.Invoke(null, new SolderaSmartBoxFoundEventArgs(solderaSmartBox));
        }
    }
}
