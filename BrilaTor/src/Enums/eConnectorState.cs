/*
 * Connector states; Off is the only member and has value 0.
 */
namespace BrilaTor.Enums
{
    public enum eConnectorState
    {
        Off
    }
}
