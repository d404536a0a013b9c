using System.Linq;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>
        /// What the SmartTester measures on the decoder in it: the motor's revolutions per second,
        /// then the PWM (%) of AUX0 front, AUX0 rear and AUX1 to AUX8. Refused while the tester is off.
        /// </summary>
        public async Task<byte[]> GetTesterState()
        {
            return (await this.Request("TESTER").ConfigureAwait(false)).Select(byte.Parse).ToArray();
        }
    }
}
