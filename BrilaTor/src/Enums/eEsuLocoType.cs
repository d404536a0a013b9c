namespace BrilaTor.Enums
{
    /// <summary>
    /// Locomotive type number, kept as the number the station stores.
    /// </summary>
    public enum eEsuLocoType
    {
    }
}
