/*
 * Programmer extension devices, numbered explicitly starting at 1.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    public enum eSolderaSmartProgrammerExtensions
    {
        SolderaSmartTester = 1,
    }
}
