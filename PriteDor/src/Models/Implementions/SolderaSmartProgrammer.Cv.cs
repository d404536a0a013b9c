using System.Collections.Generic;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The CVs of the decoder on the programmer's track, and SUSI power for a module on the
    /// programmer's SUSI port.
    /// </summary>
    public partial class SolderaSmartProgrammer : IConfigurationVariables
    {
        private iDecoder decoder;
        private bool isSusiEnabled;

        /// <summary>
        /// The decoder on the track: a car at address 0, which every decoder answers, kept off the
        /// programmer's cars as ReadDecoderDetail keeps its car.
        /// </summary>
        public iDecoder Decoder
        {
            get
            {
                if (decoder == null)
                {
                    var car = new Locomotive(CommandStation, null);
                    CommandStation.Cars.Remove(car);
                    decoder = car.Decoder;
                }
                return decoder;
            }
        }

        public void ResetChangedConfigurationVariablesState()
        {
            Decoder.ResetChangedConfigurationVariables();
        }

        /// <summary>
        /// The device that SUSI power goes to; none chosen is the Psp.
        /// </summary>
        public KeyValuePair<object, string>? SusiSelectedDevice { get; set; }

        /// <summary>
        /// Switching it on puts the programmer in SUSI mode with power on the selected device;
        /// off switches the programmer off.
        /// </summary>
        public bool IsSusiEnabled
        {
            get => isSusiEnabled;
            set
            {
                CommandStation.Mode = value ? eSolderaSmartProgrammerPowerMode.SusiExtCommand : eSolderaSmartProgrammerPowerMode.Off;
                if (value)
                    CommandStation.SusiDevice = SusiSelectedDevice?.Key as eSolderaSmartProgrammerSusiPowerDevice? ?? eSolderaSmartProgrammerSusiPowerDevice.Psp;
                isSusiEnabled = value;
                OnPropertyChanged();
            }
        }
    }
}
