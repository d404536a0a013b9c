namespace PriteDor.Models
{
    /// <summary>
    /// Track power modes as written to iCommandStation.PowerMode: 0 off, 1 main-track programming,
    /// 2 driving, 3 programming track.
    /// </summary>
    public enum PowerMode : ushort
    {
        Stop = 0,
        ProgramMain = 1,
        Normal = 2,
        ProgrammingTrack = 3
    }
}
