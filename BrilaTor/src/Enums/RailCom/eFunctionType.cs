namespace BrilaTor.Enums.RailCom
{
    /// <summary>
    /// Function category a decoder reports over RailCom: two bits, 0 to 3.
    /// </summary>
    public enum eFunctionType : byte
    {
    }
}
