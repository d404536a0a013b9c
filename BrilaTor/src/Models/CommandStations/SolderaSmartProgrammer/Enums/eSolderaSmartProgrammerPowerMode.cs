namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    /// <summary>
    /// Track power modes of the SmartProgrammer. The number is what iCommandStation.PowerMode
    /// holds: 0 off, 1 programming on the main, 2 driving, 3 the programming track.
    /// </summary>
    public enum eSolderaSmartProgrammerPowerMode : ushort
    {
        Off = 0,
        ProgMain = 1,
        RailOperation = 2,
        ProgTrack = 3,
        RailProgBoost = 4,
        PowerOff = 5,
        SusiExtCommand = 6,
        UpdateOverTrackV2 = 7,
    }
}
