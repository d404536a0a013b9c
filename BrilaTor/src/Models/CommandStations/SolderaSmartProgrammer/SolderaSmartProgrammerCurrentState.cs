/*
 * Immutable pair of track voltage and current readings as given to the constructor; no unit is
 * fixed here.
 */
namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public class SolderaSmartProgrammerCurrentState
    {
        public SolderaSmartProgrammerCurrentState(double trackVoltage, double trackCurrent)
        {
            this.TrackVoltage = trackVoltage;
            this.TrackCurrent = trackCurrent;
        }

        public double TrackVoltage { get; }

        public double TrackCurrent { get; }
    }
}
