/*
 * Icon colour names; differently spelled or cased variants are separate members.
 */
namespace BrilaTor.Enums
{
    public enum eIconColor
    {
        Black,
        Gray,
        Grey,
        LighterGray,
        Primary,
        Red,
        White,
        WHITE,
        white,
        COLOR_DARK,
        COLOR_NEUTRAL,
        COLOR_OK
    }
}
