using System.Globalization;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaSmartProgrammer
{
    public partial class SolderaSmartProgrammer
    {
        /// <summary>
        /// One of the programmer's settings: IsProtocolDccEnabled, IsProtocolRailcomEnabled,
        /// IsProtocolRailcomPlusEnabled, IsProtocolMfxEnabled (0/1), TrackDigitalVoltageMinimum,
        /// TrackDigitalVoltageMaximum, IsTrackDigitalVoltageAuto, TrackDirectCurrentVoltageMinimum,
        /// TrackDirectCurrentVoltageMaximum, TrackCurrentMaximum, RailComCalibrationValue,
        /// IsTesterEnabled, IsTesterNem651Enabled, IsAnalogTrackEnabled (0/1), WiFiSsid, WiFiPassword, and the
        /// SUSI ones: SusiProtocolDelayPackets, SusiProtocolDelayTransmission, SusiProtocolTimeoutResponse,
        /// SusiProtocolClockSpeed, SusiStopFunctionImplementation, SusiStateReadInterval (0-255),
        /// IsSusiProtocolSendSpeedTarget, IsSusiProtocolSendSpeedActual, IsSusiProtocolSendLoad,
        /// IsSusiProtocolSendFunctionGroup1 to 9, IsSusiEvaluateStateWait, IsSusiEvaluateStateSlow,
        /// IsSusiEvaluateStateHold, IsSusiEvaluateStateStop (0/1). Unknown keys and values out of range are refused.
        /// </summary>
        public async Task<string> GetConfiguration(string key)
        {
            string[] values = await this.Request("CONFIG GET {0}", key).ConfigureAwait(false);
            return values.Length == 0 ? string.Empty : System.Uri.UnescapeDataString(values[0]);
        }

        public Task SetConfiguration(string key, string value)
        {
            return this.Request("CONFIG SET {0} {1}", key, System.Uri.EscapeDataString(value));
        }

        /// <summary>Starts measuring the RailCom answer of the decoder on the track.</summary>
        public Task StartRailComCalibration()
        {
            return this.Request("CALIBRATION START");
        }

        /// <summary>Ends the measurement; true when it took a value (then in RailComCalibrationValue).</summary>
        public async Task<bool> StopRailComCalibration()
        {
            return (await this.Request("CALIBRATION STOP").ConfigureAwait(false))[0] == "1";
        }

        public Task Beep()
        {
            return this.Request("BEEP");
        }

        /// <summary>What went wrong in the programmer (a short circuit, for one), oldest first.</summary>
        public async Task<string[]> GetErrorLog()
        {
            return System.Array.ConvertAll(await this.Request("ERRORLOG").ConfigureAwait(false), System.Uri.UnescapeDataString);
        }

        public Task ClearErrorLog()
        {
            return this.Request("ERRORLOG CLEAR");
        }

        /// <summary>The track voltage (V) and current (A) the programmer measures now.</summary>
        public async Task<SolderaSmartProgrammerCurrentState> GetCurrentState()
        {
            string[] values = await this.Request("STATE").ConfigureAwait(false);
            return new SolderaSmartProgrammerCurrentState(double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[1], CultureInfo.InvariantCulture));
        }
    }
}
