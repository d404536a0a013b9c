namespace BrilaTor.Enums
{
    /// <summary>
    /// Decoder plugs. The numbers are the socket ids of the decoder database.
    /// </summary>
    public enum eConnectorPlug
    {
        Unknown = 0,
        Connected = 1,
        _6_Pin_Quick_Dismantling = 651,
        _8_Pin_Quick_Dismantling = 652,
        _6_Pin = 662,
        _6_Poliger = 6621,
        Logo_PluX22_V_3_6_ESU_36511 = 36511,
        _12_Pin_Quick_Dismantling = 65812,
        _16_Pin_Quick_Dismantling = 65816,
        _22_Pin_Quick_Dismantling = 65822
    }
}
