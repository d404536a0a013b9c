/*
 * Immutable holder for the programmer firmware version given to its constructor.
 */
using System;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    /// <summary>The firmware versions the SmartProgrammer reports.</summary>
    public class SolderaSmartProgrammerFirmware
    {
        public SolderaSmartProgrammerFirmware(Version programmer)
        {
            this.Programmer = programmer;
        }

        public Version Programmer { get; }
    }
}
