namespace PriteDor.Interfaces.Project.MotorControlTheory
{
    public interface IBaseControlTheory
    {
        bool IsControlTheoryEnabled { get; set; }
        byte ControlTheoryOffset { get; set; }
        byte ControlTheoryMeasurementGapEMF { get; set; }
        byte KickPulse { get; set; }
    }

    public interface IControlTheoryXP5_1
    {
        byte ControlTheoryMotorType { get; set; }
        bool IsControlTheoryControlPackageWidth { get; set; }
        bool IsControlTheoryKPeriod { get; set; }
        bool IsControlTheoryIsMinMaxAdaptivEnabled { get; set; }
        byte ControlTheoryMeasurementOffsetMotorBEMF { get; set; }
        byte ControlTheoryMinimumPwmPacketLength { get; set; }
        byte ControlTheoryProportionalRisingLimitDigital { get; set; }
        byte ControlTheoryProportionalRisingLimitAnalog { get; set; }
        byte ControlTheoryProportionalFallingLimitDigital { get; set; }
        byte ControlTheoryProportionalFallingLimitAnalog { get; set; }
        byte ControlTheoryOffsetFastPushDown { get; set; }
        byte ControlTheoryDampingWhenSlipping { get; set; }
        bool IsControlTheoryDisableMotor { get; set; }
    }

    public interface IDynamicPeriode
    {
        bool IsControlTheoryDynamicPeriodeEnabled { get; set; }
        byte ControlTheoryDynamicPeriodeDuration { get; set; }
        bool IsControlTheoryDynamicPeriodeSpeedDependentEnabled { get; set; }
        byte ControlTheoryDynamicPeriodeMinimumSpeed { get; set; }
        byte ControlTheoryDynamicPeriodeMaximumSpeed { get; set; }
        byte ControlTheoryDynamicPeriodeMaximumDuration { get; set; }
    }

    public interface ISX
    {
        bool IsControlTheorySXEnabled { get; set; }
        byte ControlTheorySXConstantMinus { get; set; }
        byte ControlTheorySXConstantPlus { get; set; }
    }

    public interface IPID
    {
        bool IsControlTheoryPIDEnabled { get; set; }
        byte ControlTheoryPIDConstantP { get; set; }
        byte ControlTheoryPIDConstantI { get; set; }
        byte ControlTheoryPIDConstantD { get; set; }
    }

    public interface ILissy
    {
        bool IsLissyEnabled { get; set; }
        byte LissyCategory { get; set; }
    }

    public interface IEngineDirectCurrent
    {
        bool UseMotorControlTheoryAnalogNoSpeedCheck { get; set; }
        bool DirectCurrentDirectVoltageSpeedAdjust { get; set; }
        bool UseMotorControlTheoryAnalogMaxSpeedCheck { get; set; }
        bool UseMotorControlTheoryAnalogMaxSpeedCheckVoltage { get; set; }
        byte DirectCurrentMinimumVoltage { get; set; }
        byte DirectCurrentMinimumVoltageSound { get; set; }
        byte DirectCurrentMaximumVoltage { get; set; }
        byte DirectCurrentHysterese { get; set; }
        byte DirectCurrentMaximumSpeed { get; set; }
    }

    /// <summary>
    /// Marks a decoder with analog (DC) driving settings; the settings themselves are on IEngineDirectCurrent.
    /// </summary>
    public interface IAnalog
    {
    }

    /// <summary>
    /// A decoder or station that keeps an error log.
    /// </summary>
    public interface IErrorLog
    {
        /// <summary>The entries, oldest first; none when nothing went wrong.</summary>
        string[] GetErrorLog();

        void ClearErrorLog();
    }

    /// <summary>
    /// A decoder that can be reset to factory settings.
    /// </summary>
    public interface IReset
    {
        /// <summary>The decoder's own reset (NMRA: 8 written to CV8); false when it is not taken.</summary>
        bool ResetDecoder();

        /// <summary>Whether the settings can be overwritten with their factory values one by one.</summary>
        bool HasOverwriteFactorySettings { get; }

        void OverwriteFactorySettings();
    }
}
