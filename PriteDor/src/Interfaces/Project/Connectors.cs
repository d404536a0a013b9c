/*
 * Declares how a decoder's outputs are exposed for editing. IConnectors holds decoder-wide
 * switches, each paired with a Can... flag, and returns the outputs. Each IConnector describes one
 * output through Has... flags, Is... type selections with the configuration variables behind them,
 * and per-feature values.
 */
using System.ComponentModel;
using BrilaTor.Enums;

namespace PriteDor.Interfaces.Project
{
    public interface IConnectors
    {
        /// <summary>
        /// Each Use.../Are... setting has a Can... getter beside it; an interface cannot enforce
        /// that pairing, so callers check the Can... value first.
        /// </summary>
        bool CanInterchangeFrontRearLights { get; }
        bool AreFrontRearLightsInterchanged { get; set; }
        bool CanUseHighPwmFrequency { get; }
        bool UseHighPwmFrequency { get; set; }
        bool CanUseSusiConnectorsAsLogicInputs { get; }
        bool UseSusiConnectorsAsLogicInputs { get; set; }
        bool CanUseSusiConnectorsAsLogicOutputs { get; }
        bool UseSusiConnectorsAsLogicOutputs { get; set; }
        bool CanUseSusiConnectorsAsServos { get; }
        bool UseSusiConnectorsAsServos { get; set; }
        /// <summary>
        /// SmokeUnitCalibrationWheelTrigger is a byte with no Can... flag beside it.
        /// </summary>
        byte SmokeUnitCalibrationWheelTrigger { get; set; }
        IConnector[] GetConnectors();
    }

    /// <summary>
    /// One output of a decoder with its type, effects and timing; a feature is used only where its Has... flag is true.
    /// </summary>
    public interface IConnector : INotifyPropertyChanged
    {
        /// <summary>
        /// Name is read-only, so an output's identity stays fixed while its description can be
        /// changed.
        /// </summary>
        eConnectorName Name { get; }
        string Description { get; set; }
        /// <summary>
        /// HasConnectorType... says which types this output offers; IsConnectorType... selects one,
        /// and IsConnectorType...Cv lists the configuration variables behind that choice.
        /// </summary>
        bool HasConnectorTypeOff { get; }
        bool HasConnectorTypeLogic { get; }
        bool HasConnectorTypeSusi { get; }
        bool HasConnectorTypeCoupling { get; }
        bool HasConnectorTypeLight { get; }
        bool HasConnectorTypeMotor { get; }
        bool HasConnectorTypeServo { get; }
        bool HasConnectorTypeSteam { get; }
        bool IsConnectorTypeOff { get; set; }
        bool IsConnectorTypeLogic { get; set; }
        bool IsConnectorTypeSusi { get; set; }
        bool IsConnectorTypeCoupling { get; set; }
        bool IsConnectorTypeLight { get; set; }
        bool IsConnectorTypeMotor { get; set; }
        bool IsConnectorTypeServo { get; set; }
        bool IsConnectorTypeSteam { get; set; }
        Models.ConfigurationVariable[] IsConnectorTypeOffCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeLogicCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeSusiCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeCouplingCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeLightCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeMotorCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeServoCv { get; }
        Models.ConfigurationVariable[] IsConnectorTypeSteamCv { get; }
        /// <summary>
        /// Dim1 and Dim2 are bytes, so a stored value runs from 0 to 255, and each comes with its
        /// own maximum, multiplier and configuration variables.
        /// </summary>
        bool HasDim1 { get; }
        byte Dim1 { get; set; }
        Models.ConfigurationVariable[] Dim1Cv { get; }
        uint Dim1Maximum { get; }
        double Dim1Multiplier { get; }
        bool HasDim2 { get; }
        byte Dim2 { get; set; }
        Models.ConfigurationVariable[] Dim2Cv { get; }
        uint Dim2Maximum { get; }
        double Dim2Multiplier { get; }
        /// <summary>
        /// The effect values exist twice, as plain and ...2 properties, each gated by its own Has
        /// flag.
        /// </summary>
        bool HasTurnOnEffect { get; }
        byte TurnOnEffect { get; set; }
        bool HasTurnOnEffect2 { get; }
        byte TurnOnEffect2 { get; set; }
        bool HasLightEffect { get; }
        eConnectorEffect LightEffect { get; set; }
        bool HasLightEffect2 { get; }
        eConnectorEffect LightEffect2 { get; set; }
        bool HasCouplingPwmActivating { get; }
        byte CouplingPwmActivating { get; set; }
        bool HasSteamPwmActivating { get; }
        byte SteamPwmActivating { get; set; }
        bool HasSteamPwmActivating2 { get; }
        byte SteamPwmActivating2 { get; set; }
        /// <summary>
        /// The steam settings follow the same pattern: activating PWM, load, load threshold, drive
        /// PWM and speed threshold are each byte-valued, with a second variant and a Has flag.
        /// </summary>
        bool HasSteamPwmLoad { get; }
        byte SteamPwmLoad { get; set; }
        bool HasSteamPwmLoad2 { get; }
        byte SteamPwmLoad2 { get; set; }
        bool HasSteamLoadThreshold { get; }
        byte SteamLoadThreshold { get; set; }
        bool HasSteamLoadThreshold2 { get; }
        byte SteamLoadThreshold2 { get; set; }
        bool HasSteamPwmDrive { get; }
        byte SteamPwmDrive { get; set; }
        bool HasSteamPwmDrive2 { get; }
        byte SteamPwmDrive2 { get; set; }
        bool HasSteamSpeedThreshold { get; }
        byte SteamSpeedThreshold { get; set; }
        bool HasSteamSpeedThreshold2 { get; }
        byte SteamSpeedThreshold2 { get; set; }
        /// <summary>
        /// IsSteamPwmBasedOnLoad is a switch, not a byte, and has no second variant.
        /// </summary>
        bool HasSteamPwmBasedOnLoad { get; }
        bool IsSteamPwmBasedOnLoad { get; set; }
        /// <summary>
        /// Servo positions A and B and the servo speed are byte values, gated like the rest.
        /// </summary>
        bool HasServoPositionA { get; }
        byte ServoPositionA { get; set; }
        bool HasServoPositionB { get; }
        byte ServoPositionB { get; set; }
        bool HasServoSpeed { get; }
        byte ServoSpeed { get; set; }
        /// <summary>
        /// HasAutoOff gates the whole first group. Inside it, the enabled, directional,
        /// speed-dependent stop/slow/fast and re-on flags sit beside AutoOffTime.
        /// </summary>
        bool HasAutoOff { get; }
        bool IsAutoOffTimeEnabled { get; set; }
        bool AutoOffTimeDirectional { get; set; }
        bool AutoOffTimeSpeedDependentStopEnabled { get; set; }
        bool AutoOffTimeSpeedDependentSlowEnabled { get; set; }
        bool AutoOffTimeSpeedDependentFastEnabled { get; set; }
        bool AutoOffTimeReOn { get; set; }
        /// <summary>
        /// AutoOffTime is a uint, unlike the byte settings. AutoOffTimeCv, AutoOffTimeMaximum and
        /// AutoOffTimeMultiplier are declared once rather than per group.
        /// </summary>
        uint AutoOffTime { get; set; }
        /// <summary>
        /// The second group mirrors the first, under HasAutoOff2.
        /// </summary>
        bool HasAutoOff2 { get; }
        bool IsAutoOff2TimeEnabled { get; set; }
        bool AutoOff2TimeDirectional { get; set; }
        bool AutoOff2TimeSpeedDependentStopEnabled { get; set; }
        bool AutoOff2TimeSpeedDependentSlowEnabled { get; set; }
        bool AutoOff2TimeSpeedDependentFastEnabled { get; set; }
        bool AutoOff2TimeReOn { get; set; }
        uint AutoOff2Time { get; set; }
        Models.ConfigurationVariable[] AutoOffTimeCv { get; }
        uint AutoOffTimeMaximum { get; }
        double AutoOffTimeMultiplier { get; }
        void AutoOffTimeFactoryReset();
        /// <summary>
        /// EnabledAtDirectCurrent and the two extended blink generator indexes have no Has flag;
        /// the indexes are bytes.
        /// </summary>
        bool EnabledAtDirectCurrent { get; set; }
        byte ExtendedBlinkGeneratorIndex { get; set; }
        byte ExtendedBlinkGenerator2Index { get; set; }
    }
}
