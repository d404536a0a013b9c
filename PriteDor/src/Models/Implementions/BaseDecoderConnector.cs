/*
 * Models one output of a decoder, with a flag and value per feature and an optional CV array for
 * each. The base answers false to every Has... flag and null to every Cv array, and it keeps
 * assigned values only in auto-properties. Derived connector classes override the members their
 * outputs support. The output type is a set of exclusive flags, and light is derived as the type
 * an output has when every other flag is false. Only the light setter raises PropertyChanged in
 * the base, so overrides must raise their own changes.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// One output of a decoder model. The base supports no feature (every Has... is false) and
    /// keeps set values in memory; a decoder's connector class overrides what its outputs support
    /// and reads and writes the CVs behind them.
    /// </summary>
    public class BaseDecoderConnector : IConnector
    {
        /// <summary>
        /// The owning decoder model and the output name are fixed here, because both setters are
        /// private.
        /// </summary>
        public BaseDecoderConnector(BaseDecoder decoder, eConnectorName name)
        {
            Decoder = decoder;
            Name = name;
        }

        public BaseDecoder Decoder { get; private set; }

        public eConnectorName Name { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Starts as an empty string, not null.
        /// </summary>
        public virtual string Description { get; set; } = string.Empty;

        /// <summary>
        /// Every type is unsupported in the base, and a derived connector overrides only the Has...
        /// flags its hardware offers.
        /// </summary>
        public virtual bool HasConnectorTypeOff => false;
        public virtual bool HasConnectorTypeLogic => false;
        public virtual bool HasConnectorTypeSusi => false;
        public virtual bool HasConnectorTypeCoupling => false;
        public virtual bool HasConnectorTypeLight => false;
        public virtual bool HasConnectorTypeMotor => false;
        public virtual bool HasConnectorTypeServo => false;
        public virtual bool HasConnectorTypeSteam => false;

        /// <summary>
        /// In the base these type flags are plain storage and raise no PropertyChanged; nothing
        /// here stops two of them being true at once.
        /// </summary>
        public virtual bool IsConnectorTypeOff { get; set; }

        public virtual bool IsConnectorTypeLogic { get; set; }

        public virtual bool IsConnectorTypeSusi { get; set; }

        public virtual bool IsConnectorTypeCoupling { get; set; }

        public virtual bool IsConnectorTypeMotor { get; set; }

        public virtual bool IsConnectorTypeServo { get; set; }

        public virtual bool IsConnectorTypeSteam { get; set; }

        /// <summary>
        /// An output that is of no other type is a light output.
        /// </summary>
        public virtual bool IsConnectorTypeLight
        {
            // Light is never stored. It is true only when light is supported and all seven other
            // type flags are false, so in the base, where HasConnectorTypeLight is false, it is
            // always false.
            get => HasConnectorTypeLight && !IsConnectorTypeOff && !IsConnectorTypeLogic && !IsConnectorTypeSusi && !IsConnectorTypeCoupling && !IsConnectorTypeMotor && !IsConnectorTypeServo && !IsConnectorTypeSteam;
            set
            {
                // Assigning true clears the other types through their virtual setters, so an
                // override that writes CVs runs for each. Assigning false clears nothing, and the
                // getter keeps answering from the other flags.
                if (value)
                {
                    IsConnectorTypeOff = false;
                    IsConnectorTypeLogic = false;
                    IsConnectorTypeSusi = false;
                    IsConnectorTypeCoupling = false;
                    IsConnectorTypeMotor = false;
                    IsConnectorTypeServo = false;
                    IsConnectorTypeSteam = false;
                }
                // Raised for IsConnectorTypeLight only; the seven flags cleared above raise
                // nothing from the base.
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null means no CVs back the setting, so callers must check for null before reading an
        /// array.
        /// </summary>
        public virtual Models.ConfigurationVariable[] IsConnectorTypeOffCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeLogicCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeSusiCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeCouplingCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeLightCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeMotorCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeServoCv => null;
        public virtual Models.ConfigurationVariable[] IsConnectorTypeSteamCv => null;

        /// <summary>
        /// Each dimming value comes with its own Has... flag, CV array, maximum and multiplier. The
        /// base maximum is byte.MaxValue (255) and the multiplier is 1; overrides change them
        /// together with the Cv array.
        /// </summary>
        public virtual bool HasDim1 => false;
        public virtual byte Dim1 { get; set; }
        public virtual Models.ConfigurationVariable[] Dim1Cv => null;
        public virtual uint Dim1Maximum => byte.MaxValue;
        public virtual double Dim1Multiplier => 1;

        public virtual bool HasDim2 => false;
        public virtual byte Dim2 { get; set; }
        public virtual Models.ConfigurationVariable[] Dim2Cv => null;
        public virtual uint Dim2Maximum => byte.MaxValue;
        public virtual double Dim2Multiplier => 1;

        /// <summary>
        /// Every feature from here on follows the same pattern: a Has... flag that is false in the
        /// base and a settable value that the base only holds in memory.
        /// </summary>
        public virtual bool HasTurnOnEffect => false;
        public virtual byte TurnOnEffect { get; set; }

        public virtual bool HasTurnOnEffect2 => false;
        public virtual byte TurnOnEffect2 { get; set; }

        public virtual bool HasLightEffect => false;
        public virtual eConnectorEffect LightEffect { get; set; }

        public virtual bool HasLightEffect2 => false;
        public virtual eConnectorEffect LightEffect2 { get; set; }

        public virtual bool HasCouplingPwmActivating => false;
        public virtual byte CouplingPwmActivating { get; set; }

        public virtual bool HasSteamPwmActivating => false;
        public virtual byte SteamPwmActivating { get; set; }

        public virtual bool HasSteamPwmActivating2 => false;
        public virtual byte SteamPwmActivating2 { get; set; }

        public virtual bool HasSteamPwmLoad => false;
        public virtual byte SteamPwmLoad { get; set; }

        public virtual bool HasSteamPwmLoad2 => false;
        public virtual byte SteamPwmLoad2 { get; set; }

        public virtual bool HasSteamLoadThreshold => false;
        public virtual byte SteamLoadThreshold { get; set; }

        public virtual bool HasSteamLoadThreshold2 => false;
        public virtual byte SteamLoadThreshold2 { get; set; }

        public virtual bool HasSteamPwmDrive => false;
        public virtual byte SteamPwmDrive { get; set; }

        public virtual bool HasSteamPwmDrive2 => false;
        public virtual byte SteamPwmDrive2 { get; set; }

        public virtual bool HasSteamSpeedThreshold => false;
        public virtual byte SteamSpeedThreshold { get; set; }

        public virtual bool HasSteamSpeedThreshold2 => false;
        public virtual byte SteamSpeedThreshold2 { get; set; }

        public virtual bool HasSteamPwmBasedOnLoad => false;
        public virtual bool IsSteamPwmBasedOnLoad { get; set; }

        /// <summary>
        /// Servo positions A and B and the servo speed are separate bytes, each with its own
        /// support flag.
        /// </summary>
        public virtual bool HasServoPositionA => false;
        public virtual byte ServoPositionA { get; set; }

        public virtual bool HasServoPositionB => false;
        public virtual byte ServoPositionB { get; set; }

        public virtual bool HasServoSpeed => false;
        public virtual byte ServoSpeed { get; set; }

        /// <summary>
        /// The first auto-off block: one support flag, then the enable, direction, speed-dependent
        /// and re-on flags, and the time.
        /// </summary>
        public virtual bool HasAutoOff => false;
        public virtual bool IsAutoOffTimeEnabled { get; set; }
        public virtual bool AutoOffTimeDirectional { get; set; }
        public virtual bool AutoOffTimeSpeedDependentStopEnabled { get; set; }
        public virtual bool AutoOffTimeSpeedDependentSlowEnabled { get; set; }
        public virtual bool AutoOffTimeSpeedDependentFastEnabled { get; set; }
        public virtual bool AutoOffTimeReOn { get; set; }
        /// <summary>
        /// The time is a uint although AutoOffTimeMaximum defaults to 255. An override that raises
        /// the maximum can therefore use larger values.
        /// </summary>
        public virtual uint AutoOffTime { get; set; }

        /// <summary>
        /// The second auto-off block repeats the first one's members, behind its own support flag.
        /// </summary>
        public virtual bool HasAutoOff2 => false;
        public virtual bool IsAutoOff2TimeEnabled { get; set; }
        public virtual bool AutoOff2TimeDirectional { get; set; }
        public virtual bool AutoOff2TimeSpeedDependentStopEnabled { get; set; }
        public virtual bool AutoOff2TimeSpeedDependentSlowEnabled { get; set; }
        public virtual bool AutoOff2TimeSpeedDependentFastEnabled { get; set; }
        public virtual bool AutoOff2TimeReOn { get; set; }
        public virtual uint AutoOff2Time { get; set; }

        /// <summary>
        /// The CV array, maximum and multiplier are given only for the first auto-off time.
        /// </summary>
        public virtual Models.ConfigurationVariable[] AutoOffTimeCv => null;
        public virtual uint AutoOffTimeMaximum => byte.MaxValue;
        public virtual double AutoOffTimeMultiplier => 1;

        public virtual void AutoOffTimeFactoryReset()
        {
            // Goes through the virtual AutoOffTime setter, so an override that writes the CVs also
            // resets them.
            AutoOffTime = 0;
        }

        /// <summary>
        /// Like the fields above, these three plain settings have no Has... flag and are only kept
        /// in memory by the base.
        /// </summary>
        public virtual bool EnabledAtDirectCurrent { get; set; }
        public virtual byte ExtendedBlinkGeneratorIndex { get; set; }
        public virtual byte ExtendedBlinkGenerator2Index { get; set; }
    }
}
