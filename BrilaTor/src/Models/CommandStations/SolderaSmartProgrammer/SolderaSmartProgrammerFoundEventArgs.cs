/*
 * Event data for SolderaSmartProgrammerFound, carrying the programmer that answered a discovery
 * probe.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public class SolderaSmartProgrammerFoundEventArgs : System.EventArgs
    {
        public SolderaSmartProgrammerFoundEventArgs(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            this.SolderaSmartProgrammer = solderaSmartProgrammer;
        }

        public SolderaSmartProgrammer SolderaSmartProgrammer { get; }
    }
}
