/*
 * Names of effects that can be given to a connector.
 */
namespace BrilaTor.Enums
{
    public enum eConnectorEffect
    {
        RS_Flipflop,
        RS_Flipflop_ZN,
        SteamCylinderConstantLoad
    }
}
