namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    /// <summary>The value a SmartProgrammer read answered with.</summary>
    public class SolderaSmartProgrammerResponse<T>
    {
        public SolderaSmartProgrammerResponse(T value)
        {
            this.Value = value;
        }

        public T Value { get; }
    }
}
