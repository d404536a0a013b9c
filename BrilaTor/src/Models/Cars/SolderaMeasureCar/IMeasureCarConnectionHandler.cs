namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    /// <summary>
    /// Finds measure cars on the platform and hands each one to SmartMeasureCar.GetInstance.
    /// </summary>
    public interface IMeasureCarConnectionHandler
    {
        void Discover();
        void Stop();
    }
}
