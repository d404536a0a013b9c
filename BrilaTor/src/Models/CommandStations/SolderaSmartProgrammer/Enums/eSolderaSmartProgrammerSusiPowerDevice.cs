/*
 * Power device choices with the explicit values 0 and 1.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    public enum eSolderaSmartProgrammerSusiPowerDevice
    {
        Psp = 0,
        SolderaSmartTester = 1,
    }
}
