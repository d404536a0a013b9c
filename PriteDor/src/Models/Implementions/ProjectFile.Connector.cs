/*
 * Wraps one output entry of a locomotive programming file as an IConnector, with every value going
 * through a ProjectSettings. That settings object is built from the entry's stored settings, the
 * project, a twin lookup and a callback that raises PropertyChanged on this connector. The twin is
 * the decoder output with the same name, and it is searched for again on each use through the
 * project's Twin helper. Each property is a thin Get or Set call, and read-only ones pass an
 * argument to Get: true for the Has flags, empty arrays for the Cv lists, 255 for maxima and 1.0
 * for multipliers. Resetting the auto-off time resets the twin first and then drops the project's
 * own value.
 */
using System.ComponentModel;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class ProjectFile
    {
        /// <summary>
        /// One output of the project; its twin is the decoder's output of the same name.
        /// </summary>
        public class ProjectConnector : IConnector
        {
            /// <summary>
            /// Owning project, used only to reach the decoder through its Twin helper.
            /// </summary>
            private readonly ProjectFile project;
            /// <summary>
            /// Backing store for every property below; its callback raises PropertyChanged on this
            /// connector, not on the project.
            /// </summary>
            private readonly ProjectSettings settings;

            internal ProjectConnector(ProjectFile project, LocomotiveProgrammingFile.Connector connector)
            {
                this.project = project;
                // The name is copied once and the twin lookup matches on it, so it stays fixed for
                // the connector's life.
                Name = connector.Name;
                // The twin is passed as a lambda, so it is looked up only when a setting needs it.
                // This constructor can run while the project builds its decoder, before any
                // decoder output can be reached.
                settings = new ProjectSettings(new[] { typeof(IConnector), typeof(ProjectConnector) }, connector.Settings, project, () => Twin, name => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Gives null when the decoder does not implement IConnectors or has no output with
            /// this name; every read searches the list again.
            /// </summary>
            private IConnector Twin => project.Twin<IConnectors>()?.GetConnectors().FirstOrDefault(c => c.Name == Name);

            public eConnectorName Name { get; }

            /// <summary>
            /// Parameters of an output from files of older decoders, taken over for steam outputs.
            /// </summary>
            public byte DecoderParameterA1 { get => settings.Get<byte>(); set => settings.Set(value); }

            /// <summary>
            /// Second of the parameters taken over from older decoders; like A1 it has no Has flag
            /// and no CV list.
            /// </summary>
            public byte DecoderParameterA2 { get => settings.Get<byte>(); set => settings.Set(value); }

            public string Description { get => settings.Get<string>(); set => settings.Set(value); }
            /// <summary>
            /// The Has flags are read-only, all pass true to Get, and pair with the settings
            /// further down; nothing here ever sets them.
            /// </summary>
            public bool HasConnectorTypeOff => settings.Get<bool>(true);
            public bool HasConnectorTypeLogic => settings.Get<bool>(true);
            public bool HasConnectorTypeSusi => settings.Get<bool>(true);
            public bool HasConnectorTypeCoupling => settings.Get<bool>(true);
            public bool HasConnectorTypeLight => settings.Get<bool>(true);
            public bool HasConnectorTypeMotor => settings.Get<bool>(true);
            public bool HasConnectorTypeServo => settings.Get<bool>(true);
            public bool HasConnectorTypeSteam => settings.Get<bool>(true);
            /// <summary>
            /// One writable flag per output type; each matches a Has flag above and a Cv array
            /// below.
            /// </summary>
            public bool IsConnectorTypeOff { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeLogic { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeSusi { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeCoupling { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeLight { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeMotor { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeServo { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsConnectorTypeSteam { get => settings.Get<bool>(); set => settings.Set(value); }
            /// <summary>
            /// Every read passes a new empty array to Get, so no two reads share an array through
            /// that argument.
            /// </summary>
            public Models.ConfigurationVariable[] IsConnectorTypeOffCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeLogicCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeSusiCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeCouplingCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeLightCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeMotorCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeServoCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public Models.ConfigurationVariable[] IsConnectorTypeSteamCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            /// <summary>
            /// Dim1 is a byte, but its maximum is a uint that passes byte.MaxValue, 255, and its
            /// multiplier passes 1.0; Dim2 below follows the same pattern.
            /// </summary>
            public bool HasDim1 => settings.Get<bool>(true);
            public byte Dim1 { get => settings.Get<byte>(); set => settings.Set(value); }
            public Models.ConfigurationVariable[] Dim1Cv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public uint Dim1Maximum => settings.Get<uint>(byte.MaxValue);
            public double Dim1Multiplier => settings.Get<double>(1.0);
            public bool HasDim2 => settings.Get<bool>(true);
            public byte Dim2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public Models.ConfigurationVariable[] Dim2Cv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public uint Dim2Maximum => settings.Get<uint>(byte.MaxValue);
            public double Dim2Multiplier => settings.Get<double>(1.0);
            /// <summary>
            /// Turn-on and light effects come as a Has flag plus a writable value each, with a
            /// second variant beside the first.
            /// </summary>
            public bool HasTurnOnEffect => settings.Get<bool>(true);
            public byte TurnOnEffect { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasTurnOnEffect2 => settings.Get<bool>(true);
            public byte TurnOnEffect2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasLightEffect => settings.Get<bool>(true);
            public eConnectorEffect LightEffect { get => settings.Get<eConnectorEffect>(); set => settings.Set(value); }
            public bool HasLightEffect2 => settings.Get<bool>(true);
            public eConnectorEffect LightEffect2 { get => settings.Get<eConnectorEffect>(); set => settings.Set(value); }
            /// <summary>
            /// Coupling and steam PWM, load and speed values are plain bytes; each steam setting
            /// with a 2 suffix mirrors the one before it under its own Has flag.
            /// </summary>
            public bool HasCouplingPwmActivating => settings.Get<bool>(true);
            public byte CouplingPwmActivating { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmActivating => settings.Get<bool>(true);
            public byte SteamPwmActivating { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmActivating2 => settings.Get<bool>(true);
            public byte SteamPwmActivating2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmLoad => settings.Get<bool>(true);
            public byte SteamPwmLoad { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmLoad2 => settings.Get<bool>(true);
            public byte SteamPwmLoad2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamLoadThreshold => settings.Get<bool>(true);
            public byte SteamLoadThreshold { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamLoadThreshold2 => settings.Get<bool>(true);
            public byte SteamLoadThreshold2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmDrive => settings.Get<bool>(true);
            public byte SteamPwmDrive { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmDrive2 => settings.Get<bool>(true);
            public byte SteamPwmDrive2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamSpeedThreshold => settings.Get<bool>(true);
            public byte SteamSpeedThreshold { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamSpeedThreshold2 => settings.Get<bool>(true);
            public byte SteamSpeedThreshold2 { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasSteamPwmBasedOnLoad => settings.Get<bool>(true);
            public bool IsSteamPwmBasedOnLoad { get => settings.Get<bool>(); set => settings.Set(value); }
            /// <summary>
            /// Two servo positions and a speed, each with its own Has flag and no CV list.
            /// </summary>
            public bool HasServoPositionA => settings.Get<bool>(true);
            public byte ServoPositionA { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasServoPositionB => settings.Get<bool>(true);
            public byte ServoPositionB { get => settings.Get<byte>(); set => settings.Set(value); }
            public bool HasServoSpeed => settings.Get<bool>(true);
            public byte ServoSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
            /// <summary>
            /// One Has flag covers the whole first auto-off group: the enable flag, the direction
            /// flag, the three speed-dependent flags, the re-on flag and the uint time.
            /// </summary>
            public bool HasAutoOff => settings.Get<bool>(true);
            public bool IsAutoOffTimeEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOffTimeDirectional { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOffTimeSpeedDependentStopEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOffTimeSpeedDependentSlowEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOffTimeSpeedDependentFastEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOffTimeReOn { get => settings.Get<bool>(); set => settings.Set(value); }
            public uint AutoOffTime { get => settings.Get<uint>(); set => settings.Set(value); }
            /// <summary>
            /// The second group repeats the first under AutoOff2 names; no Cv, maximum or
            /// multiplier is defined for it here.
            /// </summary>
            public bool HasAutoOff2 => settings.Get<bool>(true);
            public bool IsAutoOff2TimeEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOff2TimeDirectional { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOff2TimeSpeedDependentStopEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOff2TimeSpeedDependentSlowEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOff2TimeSpeedDependentFastEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool AutoOff2TimeReOn { get => settings.Get<bool>(); set => settings.Set(value); }
            public uint AutoOff2Time { get => settings.Get<uint>(); set => settings.Set(value); }
            /// <summary>
            /// These three belong to the first auto-off time only; the maximum passes 255 widened
            /// to uint.
            /// </summary>
            public Models.ConfigurationVariable[] AutoOffTimeCv => settings.Get<Models.ConfigurationVariable[]>(new Models.ConfigurationVariable[0]);
            public uint AutoOffTimeMaximum => settings.Get<uint>(byte.MaxValue);
            public double AutoOffTimeMultiplier => settings.Get<double>(1.0);

            /// <summary>
            /// The twin is reset first. Then the project's own AutoOffTime entry is removed by its
            /// property name, so the project keeps no value of its own for it. Without a decoder,
            /// only the removal happens.
            /// </summary>
            public void AutoOffTimeFactoryReset()
            {
                Twin?.AutoOffTimeFactoryReset();
                settings.Remove(nameof(AutoOffTime));
            }

            /// <summary>
            /// Stored per output, apart from the flag of the same name on function keys.
            /// </summary>
            public bool EnabledAtDirectCurrent { get => settings.Get<bool>(); set => settings.Set(value); }
            /// <summary>
            /// Indexes of two blink generators, plain stored bytes with no Has flag.
            /// </summary>
            public byte ExtendedBlinkGeneratorIndex { get => settings.Get<byte>(); set => settings.Set(value); }
            public byte ExtendedBlinkGenerator2Index { get => settings.Get<byte>(); set => settings.Set(value); }
        }
    }
}
