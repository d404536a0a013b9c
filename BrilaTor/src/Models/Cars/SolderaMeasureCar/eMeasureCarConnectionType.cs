/*
 * Measure car connection kinds; Serial is the only one.
 */
namespace BrilaTor.Models.Cars.SolderaMeasureCar
{
    public enum eMeasureCarConnectionType
    {
        Serial
    }
}
