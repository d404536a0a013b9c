namespace BrilaTor.Enums
{
    /// <summary>
    /// Symbol number of an accessory, kept as the byte the station stores.
    /// </summary>
    public enum eEsuAccessoryIcon : byte
    {
    }
}
