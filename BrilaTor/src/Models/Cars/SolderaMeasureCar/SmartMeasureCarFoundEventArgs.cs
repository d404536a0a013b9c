/*
 * Event data carrying the SmartMeasureCar that was found, fixed at construction.
 */
namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    public class SmartMeasureCarFoundEventArgs : System.EventArgs
    {
        public SmartMeasureCarFoundEventArgs(SmartMeasureCar measureCar)
        {
            MeasureCar = measureCar;
        }

        public SmartMeasureCar MeasureCar { get; private set; }
    }
}
