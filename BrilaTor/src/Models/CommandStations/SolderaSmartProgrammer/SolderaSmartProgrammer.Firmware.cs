using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>Bytes sent per request line during a firmware transfer.</summary>
        private const int FirmwareBlockSize = 256;

        /// <summary>Selects what the over-track update V2 sends (needs Mode UpdateOverTrackV2 or RailProgBoost).</summary>
        public Task UpdateRailV2Mode(eSolderaSmartProgrammerRailUpdateV2Mode mode)
        {
            return this.Request("RAILV2MODE {0}", (int)mode);
        }

        /// <summary>Sends a decoder firmware over the track (update V2), waiting blockDelay ms between blocks.</summary>
        public Task<bool> UpdateRailV2UpdateDecoderFirmware(byte[] data, int blockDelay, IProgressState progressState)
        {
            return this.SendFirmware("V2", data, blockDelay, progressState);
        }

        /// <summary>Lets the decoder leave its boot loader and start the application.</summary>
        public Task UpdateRailStartApplication()
        {
            return this.Request("FIRMWARE START");
        }

        /// <summary>Sends a decoder firmware over the track (update V1, Mode RailOperation).</summary>
        public Task<bool> UpdateRailUpdateDecoderFirmwareV1(byte[] data, IProgressState progressState)
        {
            return this.SendFirmware("V1", data, 0, progressState);
        }

        /// <summary>Sends a SUSI module firmware (Mode SusiExtCommand, powered by SusiDevice).</summary>
        public Task<bool> SusiUpdateFirmware(byte[] data, IProgressState progressState)
        {
            return this.SendFirmware("SUSI", data, 0, progressState);
        }

        /// <summary>
        /// Sends the programmer's own firmware with its version; the programmer runs it from then on,
        /// and Firmware is read from it anew.
        /// </summary>
        public async Task<bool> UpdateProgrammerFirmware(byte[] data, Version version, IProgressState progressState)
        {
            if (!await this.SendFirmware("PROGRAMMER", data, 0, progressState, version).ConfigureAwait(false))
            {
                return false;
            }

            this.Firmware = new SolderaSmartProgrammerFirmware(new Version((await this.Request("INFO").ConfigureAwait(false))[1]));
            return true;
        }

        /// <summary>False when the programmer refuses the image or the transfer breaks off.</summary>
        private async Task<bool> SendFirmware(string target, byte[] data, int blockDelay, IProgressState progressState, Version version = null)
        {
            try
            {
                await this.Request(version == null ? "FIRMWARE BEGIN {0} {1}" : "FIRMWARE BEGIN {0} {1} {2}", target, data.Length, version).ConfigureAwait(false);
                for (int offset = 0; offset < data.Length; offset += FirmwareBlockSize)
                {
                    string block = BitConverter.ToString(data, offset, Math.Min(FirmwareBlockSize, data.Length - offset)).Replace("-", string.Empty);
                    int received = int.Parse((await this.Request("FIRMWARE DATA {0} {1}", offset, block).ConfigureAwait(false))[0]);
                    if (progressState != null)
                    {
                        progressState.Progress = (double)received / data.Length;
                    }

                    if (blockDelay > 0)
                    {
                        await Task.Delay(blockDelay).ConfigureAwait(false);
                    }
                }

                await this.Request("FIRMWARE END {0}", data.Sum(b => b) % 65536).ConfigureAwait(false);
                return true;
            }
            catch (Exception ex) when (ex is InvalidOperationException || ex is IOException)
            {
                return false;
            }
        }
    }
}
