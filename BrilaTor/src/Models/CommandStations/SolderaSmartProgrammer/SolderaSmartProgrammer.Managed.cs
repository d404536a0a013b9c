using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        #region Stored objects

        /// <summary>
        /// The records the programmer keeps of one kind ("car", "accessory", "scenario", "sensor"),
        /// by id; the text is the caller's own.
        /// </summary>
        public async Task<Dictionary<string, string>> GetStored(string kind)
        {
            return (await this.Request("STORED {0}", kind).ConfigureAwait(false))
                .Where(record => record.Length > 0)
                .Select(record => record.Split('='))
                .ToDictionary(record => Uri.UnescapeDataString(record[0]), record => Uri.UnescapeDataString(record[1]));
        }

        public Task Store(string kind, string id, string text)
        {
            return this.Request("STORE {0} {1} {2}", kind, Uri.EscapeDataString(id), Uri.EscapeDataString(text ?? string.Empty));
        }

        public Task RemoveStored(string kind, string id)
        {
            return this.Request("UNSTORE {0} {1}", kind, Uri.EscapeDataString(id));
        }

        #endregion

        #region Accessories and automatic mode

        /// <summary>Switches the accessory decoder at this address to a state.</summary>
        public Task SetAccessory(ushort address, byte state)
        {
            return this.Request("ACCESSORY {0} {1}", address, state);
        }

        /// <summary>Runs an automatic-mode scenario, given as its data (AutomaticModeScenario.Data).</summary>
        public Task StartAutomaticMode(byte[] scenarioData)
        {
            return this.Request("AUTOMATIC START {0}", BitConverter.ToString(scenarioData).Replace("-", string.Empty));
        }

        public Task StopAutomaticMode()
        {
            return this.Request("AUTOMATIC STOP");
        }

        #endregion
    }
}
