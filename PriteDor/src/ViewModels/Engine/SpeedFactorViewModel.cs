using System.Linq;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The factors on the speed: forward and reverse trim, and the adjustment of acceleration and
    /// deceleration, of the object whose menu is open.
    /// </summary>
    public class SpeedFactorViewModel : DecoderSettingsViewModel
    {
        internal static readonly string[] Settings = { nameof(IEngineBase.SpeedTrimForward), nameof(IEngineBase.SpeedTrimReverse), nameof(IEngineBase.SpeedAdjustAcceleration), nameof(IEngineBase.SpeedAdjustDeceleration) };

        public SpeedFactorViewModel() : base(MasterViewModel.OpenObject, typeof(IEngineBase))
        {
        }

        protected override bool Resets(string name) => Settings.Contains(name);
    }
}
