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

        public IBaseControlTheory BaseControlTheory => CurrentObject as IBaseControlTheory;
        public IPID Pid => CurrentObject as IPID;
        public ISX Sx => CurrentObject as ISX;
        public IDynamicPeriode DynamicPeriode => CurrentObject as IDynamicPeriode;
        public IControlTheoryXP5_1 ControlTheoryXP5_1 => CurrentObject as IControlTheoryXP5_1;

        public bool HasBaseControlTheory => BaseControlTheory != null;
        public bool HasPid => Pid != null;
        public bool HasSx => Sx != null;
        public bool HasDynamicPeriode => DynamicPeriode != null;
        public bool HasControlTheoryXP5_1 => ControlTheoryXP5_1 != null;
    }
}
