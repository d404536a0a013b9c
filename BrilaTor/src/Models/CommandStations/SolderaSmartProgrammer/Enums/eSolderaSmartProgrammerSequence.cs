/*
 * Sequence choices with the explicit values 0 and 1.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    public enum eSolderaSmartProgrammerSequence
    {
        ReminderPowerA = 0,
        ReminderPowerC = 1,
    }
}
