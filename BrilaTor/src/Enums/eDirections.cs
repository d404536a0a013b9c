/*
 * Direction names; every spelling and case variant is a separate member with its own value.
 */
namespace BrilaTor.Enums
{
    public enum eDirections
    {
        Forward,
        FORWARD,
        forward,
        Forwards,
        Backward,
        BACKWARD,
        backward,
        Backwards,
        Reverse,
        Up,
        Down,
        AnyVorwarts,
        AnyRuckwarts
    }
}
