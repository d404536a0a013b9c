using System.Collections.Generic;
using System.Windows.Input;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer.Enums;
using BrilaTor.Translation;
using PriteDor.Controls;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Throttle
{
    /// <summary>
    /// The SUSI module on the programmer: powered from the programmer or the tester, and its
    /// functions switched.
    /// </summary>
    public class ThrottleSusiViewModel : ThrottleBaseViewModel
    {
        public ThrottleSusiViewModel() : base(MasterViewModel.OpenObject)
        {
            SusiDevices.Add(Device(eSolderaSmartProgrammerSusiPowerDevice.Psp, "SolderaSmartProgrammer"));
            if (HasTester)
                SusiDevices.Add(Device(eSolderaSmartProgrammerSusiPowerDevice.SolderaSmartTester, "SolderaSmartTester"));
            if (Susi.SusiSelectedDevice == null)
                Susi.SusiSelectedDevice = SusiDevices[0];
            // The module takes the functions sent while it is powered.
            Functions = CreateFunctions(new Locomotive(Susi.CommandStation, "0"));
            ToggleSusiStateCommand = new Command(() => Susi.IsSusiEnabled = !Susi.IsSusiEnabled);
        }

        public SolderaSmartProgrammer Susi => (SolderaSmartProgrammer)CurrentObject;

        /// <summary>
        /// The devices that can power the module, with their names.
        /// </summary>
        public List<KeyValuePair<object, string>> SusiDevices { get; } = new List<KeyValuePair<object, string>>();

        public List<FunctionButtonControl> Functions { get; }

        public bool IsSusiEnabled => Susi.IsSusiEnabled;

        public ICommand ToggleSusiStateCommand { get; }

        private static KeyValuePair<object, string> Device(eSolderaSmartProgrammerSusiPowerDevice device, string name)
        {
            return new KeyValuePair<object, string>(device, Translation.GetTranslation("eSolderaSmartProgrammerExtensions." + name));
        }
    }
}
