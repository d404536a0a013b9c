using PriteDor.Interfaces.Project.BrakeControl;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The shunting mode of the object whose menu is open.
    /// </summary>
    public class ShuntingTangoViewModel : DecoderSettingsViewModel
    {
        public ShuntingTangoViewModel() : base(MasterViewModel.OpenObject, typeof(IShuntingTango))
        {
        }
    }
}
