/*
 * Connector kinds; Output is the only member and has value 0.
 */
namespace BrilaTor.Enums
{
    public enum eConnectorType
    {
        Output
    }
}
