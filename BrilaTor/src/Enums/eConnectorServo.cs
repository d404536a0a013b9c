/*
 * Closed set of the two servo outputs, numbered 1 and 2; the private constructor allows no others.
 */
namespace BrilaTor.Enums
{
    /// <summary>
    /// Servo outputs.
    /// </summary>
    public sealed class eConnectorServo : eConnectorName
    {
        public static readonly eConnectorServo Servo1 = new eConnectorServo(1, nameof(Servo1));
        public static readonly eConnectorServo Servo2 = new eConnectorServo(2, nameof(Servo2));

        private eConnectorServo(int value, string name) : base(value, name)
        {
        }
    }
}
