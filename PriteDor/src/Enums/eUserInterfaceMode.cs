/*
 * Lists the two user-interface modes, standard and expert.
 */
namespace PriteDor.Enums
{
    public enum eUserInterfaceMode
    {
        Standard,
        Expert
    }
}
