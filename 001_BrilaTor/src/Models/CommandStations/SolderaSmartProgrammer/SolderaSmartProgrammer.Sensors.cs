using System.Linq;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>The present state of each of the programmer's sensors, counted from 0.</summary>
        public async Task<bool[]> GetSensorStates()
        {
            return (await this.Request("SENSORS").ConfigureAwait(false)).Select(s => s == "1").ToArray();
        }
    }
}
