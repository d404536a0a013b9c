using System.Linq;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>The present state of each of the programmer's sensors, counted from 0.</summary>
        public async Task<bool[]> GetSensorStates()
        {
            // The same question the sensor watch asks, so a short it answers is reported as there.
            bool[] watched = (await this.Request("WATCH").ConfigureAwait(false)).Select(s => s == "1").ToArray();
            if (watched[0])
            {
                this.ShortCircuitOccurred?.Invoke(this, System.EventArgs.Empty);
            }

            return watched.Skip(1).ToArray();
        }
    }
}
