namespace BrilaTor.Enums.RailCom
{
    /// <summary>
    /// Function icon a decoder reports over RailCom, kept as one byte.
    /// </summary>
    public enum eFunctionIcon : byte
    {
        F = 0,
        FunctionLight = 1,
        FunctionSound = 2
    }
}
