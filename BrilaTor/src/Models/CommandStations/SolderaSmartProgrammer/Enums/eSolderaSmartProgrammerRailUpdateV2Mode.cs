/*
 * Rail update modes with the explicit values 0 and 1.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    public enum eSolderaSmartProgrammerRailUpdateV2Mode
    {
        DecoderData = 0,
        Monitoring = 1,
    }
}
