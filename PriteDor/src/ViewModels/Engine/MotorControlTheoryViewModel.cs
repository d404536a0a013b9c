using PriteDor.Interfaces.Project.MotorControlTheory;

namespace PriteDor.ViewModels.Engine
{
    /// <summary>
    /// The load regulation of the object whose menu is open, by the kinds it has: the base
    /// regulation with its PID, SX and dynamic period, or the XP 5.1's.
    /// </summary>
    public class MotorControlTheoryViewModel : DecoderSettingsViewModel
    {
        public MotorControlTheoryViewModel() : base(MasterViewModel.OpenObject, typeof(IBaseControlTheory), typeof(IPID), typeof(ISX), typeof(IDynamicPeriode), typeof(IControlTheoryXP5_1))
        {
        }

        public bool HasBaseControlTheory => CurrentObject is IBaseControlTheory;
        public bool HasPid => CurrentObject is IPID;
        public bool HasSx => CurrentObject is ISX;
        public bool HasDynamicPeriode => CurrentObject is IDynamicPeriode;
        public bool HasControlTheoryXP5_1 => CurrentObject is IControlTheoryXP5_1;
    }
}
