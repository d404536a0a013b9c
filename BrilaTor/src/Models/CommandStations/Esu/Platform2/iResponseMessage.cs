namespace BrilaTor.Models.CommandStations.Esu.Platform2
{
    /// <summary>
    /// A station's reply block to one command, from "&lt;REPLY ...&gt;" to "&lt;END n (text)&gt;".
    /// </summary>
    public interface iResponseMessage
    {
        string Message { get; }
    }
}
