using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>Reads a CV (897 to 1024) of the SUSI module powered by SusiDevice (Mode SusiExtCommand); null when it does not answer.</summary>
        public Task<byte?> SusiConfigurationVariableRead(ushort cv)
        {
            return this.Refused(async () => (byte?)byte.Parse((await this.Request("SUSI READ {0}", cv).ConfigureAwait(false))[0]), null);
        }

        /// <summary>Writes a CV of the SUSI module; false when it was not acknowledged.</summary>
        public Task<bool> SusiConfigurationVariableWrite(ushort cv, byte value)
        {
            return this.Refused(async () => { await this.Request("SUSI WRITE {0} {1}", cv, value).ConfigureAwait(false); return true; }, false);
        }
    }
}
