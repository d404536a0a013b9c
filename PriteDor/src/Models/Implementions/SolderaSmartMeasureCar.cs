using BrilaTor.Models.Cars.SolderaMeasureCar;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The measure car chosen on the start screen, handed to MainPage as its current object.
    /// </summary>
    public class SolderaSmartMeasureCar
    {
        public SolderaSmartMeasureCar(SmartMeasureCar measureCar)
        {
            MeasureCar = measureCar;
        }

        public SmartMeasureCar MeasureCar { get; }
    }
}
