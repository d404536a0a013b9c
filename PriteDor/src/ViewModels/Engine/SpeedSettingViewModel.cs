using System.Linq;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The speed curve: start, middle and top voltage, acceleration and deceleration, direction and
    /// the speed table, of the object whose menu is open.
    /// </summary>
    public class SpeedSettingViewModel : DecoderSettingsViewModel
    {
        public SpeedSettingViewModel() : base(MasterViewModel.OpenObject, typeof(IEngineBase))
        {
        }

        protected override bool Resets(string name) => !SpeedFactorViewModel.Settings.Contains(name);
    }
}
