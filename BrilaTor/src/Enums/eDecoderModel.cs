/*
 * Decoder model names numbered implicitly from 0 in declaration order, so inserting a member
 * shifts every later value.
 */
namespace BrilaTor.Enums
{
    public enum eDecoderModel
    {
        NMRA_DCC,
        SolderaFunctionDecoder46212,
        SolderaSmartDecoder4_0,
        SolderaSmartDecoder4_1,
        SolderaSmartDecoder4_1S,
        SolderaSmartDecoderMinimum_4_1_Sound,
        SolderaSmartDecoderMinimum_XP4_1_Sound,
        SolderaSmartDecoderXP5_1,
        SolderaSoundModul4_1
    }
}
