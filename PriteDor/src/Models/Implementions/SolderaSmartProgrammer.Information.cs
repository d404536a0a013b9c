using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Helpers;
using BrilaTor.Interfaces;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using PriteDor.Interfaces.Project.MotorControlTheory;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The programmer's own information: its WiFi network, the firmware published for it, its
    /// error log and live state; and the reset of the decoder on its programming track.
    /// </summary>
    public partial class SolderaSmartProgrammer : IErrorLog, IReset
    {
        /// <summary>The version the product database holds for the programmer, once FirmwareCheckUpdate has looked.</summary>
        public string AvailableFirmware => availableFirmware?.Version;

        public string WiFiSsid { get => GetConfiguration(nameof(WiFiSsid)); set => SetConfiguration(nameof(WiFiSsid), value); }

        public string WiFiPassword { get => GetConfiguration(nameof(WiFiPassword)); set => SetConfiguration(nameof(WiFiPassword), value); }

        public double TrackVoltage => AsyncHelpers.RunSync(() => CommandStation.GetCurrentState()).TrackVoltage;

        public double TrackCurrent => AsyncHelpers.RunSync(() => CommandStation.GetCurrentState()).TrackCurrent;

        public string[] GetErrorLog()
        {
            return AsyncHelpers.RunSync(() => CommandStation.GetErrorLog());
        }

        public void ClearErrorLog()
        {
            AsyncHelpers.RunSync(() => CommandStation.ClearErrorLog());
        }

        /// <summary>Resets the decoder on the programming track, which is switched off again after.</summary>
        public bool ResetDecoder()
        {
            CommandStation.Mode = eSolderaSmartProgrammerPowerMode.ProgTrack;
            bool reset = AsyncHelpers.RunSync(() => CommandStation.WriteConfigurationVariableProgrammingTrack(8, 8));
            CommandStation.Mode = eSolderaSmartProgrammerPowerMode.Off;
            return reset;
        }

        /// <summary>The decoder on the track is not known by its settings here.</summary>
        public bool HasOverwriteFactorySettings => false;

        public void OverwriteFactorySettings()
        {
        }

        /// <summary>
        /// A decoder's identity as the programmer read it. An XP 5.1 is updated over the programmer's
        /// track, as the library's decoder model of that firmware updates itself.
        /// </summary>
        public class SolderaSmartProgrammerDecoderDetail : EsuPlatform2Base.DecoderDetail
        {
            private readonly SolderaSmartProgrammer solderaSmartProgrammer;

            public SolderaSmartProgrammerDecoderDetail(SolderaSmartProgrammer solderaSmartProgrammer)
            {
                this.solderaSmartProgrammer = solderaSmartProgrammer;
            }

            public override Task<bool> InstallFirmwareUpdate(IProgressState progressStateInfo, byte[] data = null)
            {
                if (DatabaseEntry?.Class != "XP5_1")
                {
                    return Task.FromResult(false);
                }

                iCar car = new Locomotive(solderaSmartProgrammer.CommandStation, DecoderAddress, null);
                solderaSmartProgrammer.CommandStation.Cars.Remove(car);
                // Model begins with the version read, as "5.1.12 - update available".
                return new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderEmergency(car, DatabaseEntry) { FirmwareVersion = Model.Split(' ').First() }.UpdateFirmware(progressStateInfo);
            }
        }
    }
}
