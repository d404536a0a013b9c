/*
 * Event data for one sensor change: the sensor number and its new state, both fixed at
 * construction.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public class SensorStateChangedEventArgs : System.EventArgs
    {
        public SensorStateChangedEventArgs(byte sensor, bool state)
        {
            this.Sensor = sensor;
            this.State = state;
        }

        /// <summary>The sensor's number, counted from 0.</summary>
        public byte Sensor { get; }

        public bool State { get; }
    }
}
