/*
 * Event data handing over one SolderaProgrammerBoard, set in the constructor and read-only
 * afterwards.
 */
using BrilaTor.Models.CommandStations.SolderaProgrammerBoard;

namespace BrilaTor.EventArgs
{
    public class SolderaProgrammerBoardFoundEventArgs : System.EventArgs
    {
        public SolderaProgrammerBoard SolderaProgrammerBoard { get; }

        public SolderaProgrammerBoardFoundEventArgs(SolderaProgrammerBoard solderaProgrammerBoard)
        {
            SolderaProgrammerBoard = solderaProgrammerBoard;
        }
    }
}
