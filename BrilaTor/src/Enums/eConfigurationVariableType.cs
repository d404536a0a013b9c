namespace BrilaTor.Enums
{
    /// <summary>
    /// How a configuration variable is seen. A bit type is its bit position (0 to 7) and gives
    /// that single bit of the byte; every other type is 10 or more and gives the whole byte.
    /// </summary>
    public enum eConfigurationVariableType : byte
    {
        Bit0 = 0,
        Bit1 = 1,
        Bit2 = 2,
        Bit3 = 3,
        Bit4 = 4,
        Bit5 = 5,
        Bit6 = 6,
        Bit7 = 7,
        Byte = 10,
        Cv = 11,
        Address = 12,
        NumericHex4 = 13,
        NumericHex7 = 14,
        NumericHex11 = 15,
        eZahl1Byte = 16,
        MultipleDecodersInOne = 17
    }
}
