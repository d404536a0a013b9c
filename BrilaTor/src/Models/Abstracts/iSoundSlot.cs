namespace BrilaTor.Models.Abstracts
{
    /// <summary>
    /// A sound slot a function mapping switches.
    /// </summary>
    public abstract class iSoundSlot
    {
    }
}
