/*
 * Event data carrying the raw bytes received from a measure car connection.
 */
namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    public class MeasureCarConnectionReceiveDataEventArgs : System.EventArgs
    {
        public MeasureCarConnectionReceiveDataEventArgs(byte[] data)
        {
            Data = data;
        }

        public byte[] Data { get; private set; }
    }
}
