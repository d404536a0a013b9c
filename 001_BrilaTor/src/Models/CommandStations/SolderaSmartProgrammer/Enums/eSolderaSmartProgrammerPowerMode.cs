namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums
{
    /// <summary>
    /// Track power modes of the SmartProgrammer. The number is what iCommandStation.PowerMode
    /// holds: 0 off, 1 the analog track, 2 driving.
    /// </summary>
    public enum eSolderaSmartProgrammerPowerMode : ushort
    {
        Off = 0,
        RailOperation = 2,
        ProgMain = 3,
        ProgTrack = 4,
        RailProgBoost = 5,
        PowerOff = 6,
        SusiExtCommand = 7,
        UpdateOverTrackV2 = 8,
    }
}
