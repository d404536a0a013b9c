/*
 * Exposes every decoder setting of the project as a property. The getter calls settings.Get with
 * the property's type, and the setter passes the new value to settings.Set, so all reading and
 * storing happen in that object, not here. Read-only capability flags such as HasSound pass true
 * to Get and have no setter. Settable properties pass no argument, except ShortDccAddress, which
 * passes 3. Setters never consult a paired capability flag or any other property, so each value is
 * handed on alone and rules between fields are left to callers.
 */
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The project's settings, one for each member of its interfaces (see ProjectSettings).
    /// </summary>
    public partial class ProjectFile : ISusi, IEmergencyBrakeDeceleration
    {
        #region IProjectInformation

        /// <summary>
        /// The article number is a string, while its version is a byte from 0 to 255. Each is read
        /// and written on its own.
        /// </summary>
        public string SolderaArticleNumber { get => settings.Get<string>(); set => settings.Set(value); }
        public byte SolderaArticleVersion { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IDcc

        /// <summary>
        /// IsDccEnabled is passed to Set like any other flag. None of the DCC address properties
        /// below read it, so their values are untouched when DCC is switched off.
        /// </summary>
        public bool IsDccEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasLongDccAddress { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// This is the only settable property in the class that passes an argument to Get, the
        /// value 3. Changing that argument affects this property alone.
        /// </summary>
        public byte ShortDccAddress { get => settings.Get<byte>(3); set => settings.Set(value); }
        /// <summary>
        /// The long address is a ushort, 0 to 65535, held apart from the byte short address.
        /// Setting HasLongDccAddress neither clears nor converts either address, and no address
        /// range is checked here.
        /// </summary>
        public ushort LongDccAddress { get => settings.Get<ushort>(); set => settings.Set(value); }
        public byte ConsistAddress { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsConsistDirectionToggled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// ProgramingLock is a plain byte, handed to Set without checking against any allowed set
        /// of values.
        /// </summary>
        public byte ProgramingLock { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsSpeedSteps28Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The acknowledge pulse length is a byte with no unit conversion in this class.
        /// </summary>
        public byte DccAckPulseLength { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// These two programming flags are independent of each other and of the addresses above.
        /// </summary>
        public bool UseDccProgAddress3 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool DccAcceptProgramingCommandWithoutRepeat { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IDccCommandStationImprovments

        /// <summary>
        /// Both flags are stored with no link to IsDccEnabled or IsSpeedSteps28Enabled.
        /// </summary>
        public bool NceAcceptDcc28StopAtDcc128Mode { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool NceDccLegacyCommandRegistrymodeAndPagedMode { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IDirectCurrent

        /// <summary>
        /// The three current-mode flags are independent booleans. Enabling one does not clear
        /// another, so any rule that they exclude each other is left to callers.
        /// </summary>
        public bool IsAlternatingCurrentEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsDirectCurrentAutomaticSwitchEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsDirectCurrentEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IEngineBase

        /// <summary>
        /// Minimum, medium and maximum voltage are three separate bytes. Nothing here compares
        /// them, so a maximum below the minimum is passed to Set unchanged.
        /// </summary>
        public bool IsEngineDirectionToggled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte EngineVoltageMinimum { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte EngineVoltageMedium { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte EngineVoltageMaximum { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Rate and adjust values come in separate acceleration and deceleration pairs, and a
        /// setter changes one direction only. The second and third rate sets further down are
        /// separate properties from these.
        /// </summary>
        public byte SpeedRateAcceleration { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedRateDeceleration { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedAdjustAcceleration { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedAdjustDeceleration { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Forward and reverse trim are two bytes, so trimming one direction leaves the other as it
        /// was.
        /// </summary>
        public byte SpeedTrimForward { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedTrimReverse { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte WaitTimeOnDirectionChange { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// UsedInternalSpeedCharacteristics is a byte and UseExtendedSpeedCharacteristics is a
        /// flag. Switching the flag does not reset the byte or any SpeedStep value.
        /// </summary>
        public byte UsedInternalSpeedCharacteristics { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool UseExtendedSpeedCharacteristics { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The 28 speed steps are separate properties rather than an array, so code that walks the
        /// curve has to name each one. Nothing keeps them rising: SpeedStep5 may be set below
        /// SpeedStep4. The count stays 28 whatever IsSpeedSteps28Enabled holds.
        /// </summary>
        public byte SpeedStep1 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep3 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep4 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep5 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep6 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep7 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep8 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep9 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep10 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep11 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep12 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep13 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep14 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep15 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep16 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep17 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep18 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep19 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep20 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep21 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep22 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep23 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep24 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep25 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep26 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedStep27 { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// SpeedStep28 ends the curve. Adding a step means adding a property, since no collection
        /// holds the steps.
        /// </summary>
        public byte SpeedStep28 { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IEngineDirectCurrent

        /// <summary>
        /// The analog control-theory checks are four independent flags. Turning off
        /// UseMotorControlTheoryAnalogMaxSpeedCheck leaves its Voltage variant as it was set.
        /// </summary>
        public bool UseMotorControlTheoryAnalogNoSpeedCheck { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool DirectCurrentDirectVoltageSpeedAdjust { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool UseMotorControlTheoryAnalogMaxSpeedCheck { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool UseMotorControlTheoryAnalogMaxSpeedCheckVoltage { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// These voltages, the hysteresis and the maximum speed are bytes from 0 to 255. They are
        /// not compared with each other or with the EngineVoltage values above.
        /// </summary>
        public byte DirectCurrentMinimumVoltage { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte DirectCurrentMinimumVoltageSound { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte DirectCurrentMaximumVoltage { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte DirectCurrentHysterese { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte DirectCurrentMaximumSpeed { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IFunctionMappings

        /// <summary>
        /// HasFunctionMapping and IsComplexMappingSupported are read-only, each passing true to
        /// Get. The IsComplexMappingEnabled setter calls Set without looking at
        /// IsComplexMappingSupported.
        /// </summary>
        public bool HasFunctionMapping => settings.Get<bool>(true);
        public bool IsComplexMappingSupported => settings.Get<bool>(true);
        public bool IsComplexMappingEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IABC

        /// <summary>
        /// IsAbcEnabled does not gate the other ABC settings. Each is passed to Set on its own and
        /// can be changed while ABC is off.
        /// </summary>
        public bool IsAbcEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// Left and right track polarity are separate flags, so both may be true or both false at
        /// once. The slow-speed polarity pair further down works the same way and is independent of
        /// this pair.
        /// </summary>
        public bool IsAbcLeftTrackPositiv { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcRightTrackPositiv { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcBrakeControlInDirectionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// AbcBrakeVoltageDifference and AbcBrakeSpeed are plain bytes. The ABC wait time below is
        /// a separate property from WaitTimeOnDirectionChange of the base engine settings.
        /// </summary>
        public byte AbcBrakeVoltageDifference { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte AbcBrakeSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool AbcUseAbv { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte AbcWaitTimeOnDirectionChange { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Shuttle-train control and slow driving at the stop track are separate flags. Neither is
        /// cleared when IsAbcEnabled is false.
        /// </summary>
        public bool IsAbcShuttleTrainControlEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcDriveSlowAtStopTrack { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcSlowSpeedLeftTrackPositiv { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcSlowSpeedRightTrackPositiv { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// Disabling ABC in the direction of travel and against it are two flags. Nothing here
        /// rejects setting both.
        /// </summary>
        public bool IsAbcDisabledInDirectionOfTravel { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsAbcDisabledAgainstDirectionOfTravel { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IDC

        /// <summary>
        /// The DC brake has an enable flag and two direction flags, each handed to Set alone. No
        /// setter here keeps exactly one direction chosen.
        /// </summary>
        public bool IsDcBrakeEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsDcBrakeInDirection { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsDcBrakeContrariwiseDirection { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IConstantBrakingDistance

        /// <summary>
        /// The master flag and the five activating sources are independent booleans. Choosing a
        /// source does not turn on IsConstantBrakingDistanceEnabled.
        /// </summary>
        public bool IsConstantBrakingDistanceEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsConstantBrakingDistanceActivatingSpeed0 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsConstantBrakingDistanceActivatingAbc { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsConstantBrakingDistanceActivatingDc { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsConstantBrakingDistanceActivatingDcc { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsConstantBrakingDistanceActivatingDccAddress { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The speed threshold is a byte, so it tops out at 255, unlike the ushort distances that
        /// follow.
        /// </summary>
        public byte ConstantBrakingDistanceSpeedThreshold { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The distances are ushorts from 0 to 65535. An int from elsewhere needs an explicit cast,
        /// and an unchecked cast wraps, so 70000 becomes 4464.
        /// </summary>
        public ushort ConstantBrakingDistanceStoppingDistance { get => settings.Get<ushort>(); set => settings.Set(value); }
        public ushort ConstantBrakingDistanceAlternativeStoppingDistance { get => settings.Get<ushort>(); set => settings.Set(value); }
        public ushort ConstantBrakingDistanceSlowSpeedDistance { get => settings.Get<ushort>(); set => settings.Set(value); }
        public ushort ConstantBrakingDistanceMaxSpeedDistance { get => settings.Get<ushort>(); set => settings.Set(value); }
        /// <summary>
        /// The test function key is held as a byte number, whereas the sound fader, volume control
        /// and event triggers hold an IFunctionKey object.
        /// </summary>
        public byte ConstantBrakingDistanceTestFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IHLU

        /// <summary>
        /// A single flag with no paired values in this class.
        /// </summary>
        public bool IsHluBrakeEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IShuntingTango

        /// <summary>
        /// IsShuntingTangoEnabled does not gate the speed or any of the four times that follow.
        /// </summary>
        public bool IsShuntingTangoEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ShuntingTangoSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ShuntingTangoTimePush { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The connect and disconnect times are properties of their own, apart from the plain pull
        /// time, so changing one leaves the others unchanged.
        /// </summary>
        public byte ShuntingTangoTimePull { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ShuntingTangoTimePullConnect { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ShuntingTangoTimePullDisconnect { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IIntellimatic

        /// <summary>
        /// HasIntellimatic is read-only through Get with true. The per-line Intellimatic values are
        /// not here: ProjectIntellimaticProgramLine writes them into the file's settings directly
        /// rather than through settings.Set, and IsIntellimaticEnabled does not affect them.
        /// </summary>
        public bool HasIntellimatic => settings.Get<bool>(true);
        public bool IsIntellimaticEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IConnectors

        /// <summary>
        /// Each Can property is read-only and pairs with the settable flag after it. The setters
        /// ignore the Can value, so hiding a flag whose Can is false is left to the caller.
        /// </summary>
        public bool CanInterchangeFrontRearLights => settings.Get<bool>(true);
        public bool AreFrontRearLightsInterchanged { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool CanUseHighPwmFrequency => settings.Get<bool>(true);
        public bool UseHighPwmFrequency { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The three SUSI connector uses (logic inputs, logic outputs and servos) are separate
        /// flags. Nothing here prevents more than one from being true.
        /// </summary>
        public bool CanUseSusiConnectorsAsLogicInputs => settings.Get<bool>(true);
        public bool UseSusiConnectorsAsLogicInputs { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool CanUseSusiConnectorsAsLogicOutputs => settings.Get<bool>(true);
        public bool UseSusiConnectorsAsLogicOutputs { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool CanUseSusiConnectorsAsServos => settings.Get<bool>(true);
        public bool UseSusiConnectorsAsServos { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// SmokeUnitCalibrationWheelTrigger sits in this region but is a byte tied to no Can flag.
        /// </summary>
        public byte SmokeUnitCalibrationWheelTrigger { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IConsumption1

        /// <summary>
        /// The three Has flags are read-only, each passing true to Get, and sit beside the two
        /// bytes they describe. The setters for Consumption1Time and Consumption1EmptySpeed call
        /// Set without checking them.
        /// </summary>
        public bool HasConsumption1 => settings.Get<bool>(true);
        public bool HasConsumption1Time => settings.Get<bool>(true);
        public byte Consumption1Time { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool HasConsumption1EmptySpeed => settings.Get<bool>(true);
        public byte Consumption1EmptySpeed { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IExtendedBlinkGenerators

        /// <summary>
        /// BlinkGeneratorSpeed is one byte shared by all four generators' regions. Each generator
        /// below keeps its own on and off times.
        /// </summary>
        public byte BlinkGeneratorSpeed { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IBlinkGenerator1

        /// <summary>
        /// On and off times are independent bytes, and the setters pass them on unchanged. The four
        /// generator regions differ only in their number.
        /// </summary>
        public byte BlinkGenerator1OnTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte BlinkGenerator1OffTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IBlinkGenerator2

        public byte BlinkGenerator2OnTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte BlinkGenerator2OffTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IBlinkGenerator3

        public byte BlinkGenerator3OnTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte BlinkGenerator3OffTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IBlinkGenerator4

        /// <summary>
        /// The fourth generator is the last. Code covering all generators has to name
        /// BlinkGenerator1 to BlinkGenerator4 one by one.
        /// </summary>
        public byte BlinkGenerator4OnTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte BlinkGenerator4OffTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ICoupling

        /// <summary>
        /// IsCouplingInterchanged is a flag. The repeat count and the activating, holding and break
        /// times are bytes from 0 to 255.
        /// </summary>
        public bool IsCouplingInterchanged { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte CouplingRepeat { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte CouplingTimeActivating { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte CouplingTimeHolding { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte CouplingTimeBreak { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Holding PWM, holding current and activating PWM are set separately. No rule here keeps
        /// the holding PWM below the activating PWM.
        /// </summary>
        public byte CouplingPwmHolding { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte CouplingCurrentHolding { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte CouplingPwmActivating { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IEnergySavingLamp

        /// <summary>
        /// Brightness and on-time are two bytes with no link to the fade or auto-off times below.
        /// </summary>
        public byte EnergySavingLampEffectBrightness { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte EnergySavingLampEffectOnTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IFade

        /// <summary>
        /// The two fade times are separate bytes and may differ.
        /// </summary>
        public byte FadeEffectTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte FadeEffectOutTime { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IAutoOff

        /// <summary>
        /// A time byte and a speed byte; neither depends on the other here.
        /// </summary>
        public byte AutoOffEffectTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte AutoOffEffectSpeed { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IFireboxesFlicker

        /// <summary>
        /// IsFireboxesFlickerMaxBrightness is a flag held apart from FireboxesFlickerBrightness.
        /// Setting the flag does not change the byte.
        /// </summary>
        public byte FireboxesFlickerRhythm { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte FireboxesFlickerBrightness { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsFireboxesFlickerMaxBrightness { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region INeonLight

        /// <summary>
        /// Flash time and flash count are both bytes, so the count tops out at 255.
        /// </summary>
        public byte NeonLightFlashTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte NeonLightFlashCount { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo1

        /// <summary>
        /// The six servo regions repeat the same twelve members with only the number changed, so a
        /// member added to one must be added to all six to keep them alike. Positions A and B are
        /// separate bytes, and swapping is a flag, so IsServo1PositionsSwapped does not rewrite the
        /// positions.
        /// </summary>
        public byte Servo1PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo1PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo1Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo1PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// HasServo1MappedToConnector is read-only through Get with true. The connector, an
        /// eConnectorName value, can be set whatever that flag returns.
        /// </summary>
        public bool HasServo1MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo1MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo1MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Connector state, RailCom consumption and DCC analog channel each have their own enable
        /// flag. Nothing here prevents enabling more than one.
        /// </summary>
        public bool IsServo1ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo1ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo1ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo1ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo1ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo2

        /// <summary>
        /// Same layout as servo 1, but these are separate properties, so changing servo 2 calls Set
        /// only for servo 2's members.
        /// </summary>
        public byte Servo2PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo2PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo2Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo2PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasServo2MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo2MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo2MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo2ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo2ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo2ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo2ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo2ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo3

        /// <summary>
        /// The third servo follows the same twelve-member pattern; its connector is not compared
        /// with the other servos' connectors.
        /// </summary>
        public byte Servo3PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo3PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo3Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo3PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasServo3MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo3MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo3MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo3ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo3ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo3ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo3ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo3ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo4

        public byte Servo4PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo4PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo4Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo4PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasServo4MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo4MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo4MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo4ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo4ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo4ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo4ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo4ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo5

        public byte Servo5PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo5PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo5Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo5PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasServo5MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo5MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo5MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo5ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo5ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo5ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo5ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo5ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IServo6

        /// <summary>
        /// Servo 6 closes the sequence. There is no collection of servos, so code covering all of
        /// them has to name Servo1 to Servo6.
        /// </summary>
        public byte Servo6PositionA { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo6PositionB { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte Servo6Speed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo6PositionsSwapped { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasServo6MappedToConnector => settings.Get<bool>(true);
        public eConnectorName Servo6MappedToConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }
        public byte Servo6MappedToFunctionKey { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo6ValueByConnectorStateEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsServo6ValueByRailComConsumptionEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo6ValueByRailComConsumption { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsServo6ValueByDccAnalogChannelEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte Servo6ValueByDccAnalogChannel { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISmokeUnit

        /// <summary>
        /// Waiting, starting and load-threshold values and the driving and idle PWM levels are
        /// independent bytes. The idle PWM is not kept below the driving PWM.
        /// </summary>
        public byte SmokeUnitWaitingTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SmokeUnitStartingTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SmokeUnitLoadThreshold { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SmokeUnitPwmDrivingMode { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SmokeUnitPwmIdleMode { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The smoke unit's connector is an eConnectorName like the servos' connectors and is not
        /// checked against them, so a servo and the smoke unit can name the same connector.
        /// </summary>
        public eConnectorName SmokeUnitConnector { get => settings.Get<eConnectorName>(); set => settings.Set(value); }

        #endregion

        #region IWatchdog

        /// <summary>
        /// HasWatchdog is read-only. The three watchdog limits stay settable whatever it returns.
        /// </summary>
        public bool HasWatchdog => settings.Get<bool>(true);
        public byte WatchdogTemperature { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte WatchdogAuxiliaryCurrent { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte WatchdogEngineCurrent { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISounds

        /// <summary>
        /// HasSound is read-only; the volume bytes and sound flags can be set without it.
        /// VolumeDefault is not kept at or below MaxVolumeDefault.
        /// </summary>
        public bool HasSound => settings.Get<bool>(true);
        public byte VolumeDefault { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte MaxVolumeDefault { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte VolumeMute { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The five drive-state flags and the coupling and wheel-sensor flags are each handed to
        /// Set alone.
        /// </summary>
        public bool IsSoundSettingDriveLockEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingDriveStopEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingDriveHoldEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingDriveSlowEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingCouplingEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSoundSettingUseWheelSensor { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// Gear and cylinder counts are bytes, up to 255 each, passed on without a minimum.
        /// </summary>
        public byte SoundSettingsCountGears { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSettingsCountCylinders { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IBaseControlTheory

        /// <summary>
        /// IsControlTheoryEnabled gates none of the values set here, including the offset, EMF
        /// measurement gap and kick pulse. It also gates none of the dynamic-period, SX, PID or
        /// XP5_1 settings below.
        /// </summary>
        public bool IsControlTheoryEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheoryOffset { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryMeasurementGapEMF { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte KickPulse { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IDynamicPeriode

        /// <summary>
        /// Besides the plain duration, the speed-dependent mode uses a minimum speed, a maximum
        /// speed and a maximum duration. None are compared, so the minimum speed may exceed the
        /// maximum.
        /// </summary>
        public bool IsControlTheoryDynamicPeriodeEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheoryDynamicPeriodeDuration { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsControlTheoryDynamicPeriodeSpeedDependentEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheoryDynamicPeriodeMinimumSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryDynamicPeriodeMaximumSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryDynamicPeriodeMaximumDuration { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISX

        /// <summary>
        /// SX and PID each have their own enable flag, and no setter clears the other, so both may
        /// be true together.
        /// </summary>
        public bool IsControlTheorySXEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheorySXConstantMinus { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheorySXConstantPlus { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IPID

        public bool IsControlTheoryPIDEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheoryPIDConstantP { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryPIDConstantI { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryPIDConstantD { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ILissy

        /// <summary>
        /// The category is a byte independent of the enable flag.
        /// </summary>
        public bool IsLissyEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte LissyCategory { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ILoadControl

        /// <summary>
        /// The zero offsets, hysteresis, gradient and peak-load threshold and time are separate
        /// bytes. LoadControlConfiguration is one more byte and is not derived from them.
        /// </summary>
        public bool IsLoadControlEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte LoadControlZeroOffsetSlow { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlZeroOffsetFast { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlZeroHysteresis { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlSensitivityGradient { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlPeakLoadThreshold { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlPeakLoadTime { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte LoadControlConfiguration { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundFader

        /// <summary>
        /// The fader's key is an IFunctionKey object read through Get&lt;IFunctionKey&gt;, not a
        /// byte number like ConstantBrakingDistanceTestFunctionKey.
        /// </summary>
        public IFunctionKey FunctionKeyForSoundFader { get => settings.Get<IFunctionKey>(); set => settings.Set(value); }

        #endregion

        #region ISoundPitch

        /// <summary>
        /// Pitch, volume and randomizer each have a minimum byte and a maximum byte. None of the
        /// three pairs is ordered by the code here.
        /// </summary>
        public byte SoundPitchMinimum { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundPitchMaximum { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundTrigger

        /// <summary>
        /// Offset and gain are two bytes set separately.
        /// </summary>
        public byte SoundTriggerOffset { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundTriggerGain { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundVolume

        public byte SoundVolumeMinimum { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundVolumeMaximum { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundRandomizer

        public byte SoundRandomizerMinimum { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundRandomizerMaximum { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundVolumeControl

        /// <summary>
        /// The volume-control key is an IFunctionKey, and the three step volumes are bytes with no
        /// order kept between them.
        /// </summary>
        public IFunctionKey FunctionKeyForVolumeControl { get => settings.Get<IFunctionKey>(); set => settings.Set(value); }
        public byte VolumeControlStep1 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte VolumeControlStep2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte VolumeControlStep3 { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// HasVolumeControlByPotentiometer is read-only through Get with true.
        /// IsVolumeControlByPotentiometer can be set without it.
        /// </summary>
        public bool HasVolumeControlByPotentiometer => settings.Get<bool>(true);
        public bool IsVolumeControlByPotentiometer { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region ISoundDucking

        /// <summary>
        /// Ducking and the noise gate each have their own attack and release bytes, held apart from
        /// each other.
        /// </summary>
        public byte SoundDuckingAttack { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundDuckingRelease { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundNoiseGate

        public byte SoundNoiseGateAttack { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundNoiseGateRelease { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The close and open thresholds are separate bytes, so close may be set above open.
        /// </summary>
        public byte SoundNoiseGateThresholdClose { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundNoiseGateThresholdOpen { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundStageAlternativeProcessing

        /// <summary>
        /// The eight alternative-processing stages are numbered properties, not an array, so code
        /// that loops over stages has to name each one.
        /// </summary>
        public byte SoundStageAlternativeProcessing1 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing3 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing4 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing5 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing6 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing7 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundStageAlternativeProcessing8 { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IPowerManagement

        /// <summary>
        /// Each Has flag is read-only and comes before the value it qualifies. The setters for
        /// those values call Set without checking it.
        /// </summary>
        public bool HasPowerLostSpeedRecover => settings.Get<bool>(true);
        public bool IsPowerLostSpeedRecoverEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasPowerLostFunctionStateRecover => settings.Get<bool>(true);
        public bool IsPowerLostFunctionStateRecoverEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasPowerLostDataTimeout => settings.Get<bool>(true);
        public byte PowerLostDataTimeout { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool HasPowerLostBatteryTimeout => settings.Get<bool>(true);
        public byte PowerLostBatteryTimeout { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The charging offset, the charging flag and the fast-charging flag are each set alone, so
        /// fast charging can be true while IsPowerBatteryChargingEnabled is false.
        /// </summary>
        public bool HasPowerBatteryChargingOffset => settings.Get<bool>(true);
        public byte PowerBatteryChargingOffset { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool HasPowerBatteryChargingEnabled => settings.Get<bool>(true);
        public bool IsPowerBatteryChargingEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool HasPowerBatteryFastChargingEnabled => settings.Get<bool>(true);
        public bool IsPowerBatteryFastChargingEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region ISimulation

        /// <summary>
        /// The value is read-only and passes default(byte), which is 0, to Get. It is the only
        /// read-only property here that passes a byte instead of true.
        /// </summary>
        public byte SimulationSpeedCurrent => settings.Get<byte>(default(byte));

        #endregion

        #region IEngineSpeedRate2

        /// <summary>
        /// The second and third rate sets are separate byte pairs. None of them copies or follows
        /// SpeedRateAcceleration and SpeedRateDeceleration.
        /// </summary>
        public byte SpeedRateAcceleration2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedRateDeceleration2 { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IEngineSpeedRate3

        public byte SpeedRateAcceleration3 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SpeedRateDeceleration3 { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IMM

        /// <summary>
        /// IsMotorolaEnabled and the per-address flags are separate. Setting MotorolaAddress2 does
        /// not set IsMotorolaAddress2Enabled, and the address bytes are not checked against each
        /// other, so two may be equal.
        /// </summary>
        public bool IsMotorolaEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte MotorolaAddress2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsMotorolaAddress2Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte MotorolaAddress3 { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsMotorolaAddress3Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte MotorolaAddress4 { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsMotorolaAddress4Enabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region ISelectrix

        /// <summary>
        /// The Selectrix, mfx, radio and RailCom enable flags are each set alone. Turning one on
        /// does not affect another.
        /// </summary>
        public bool IsSelectrixEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IMfx

        public bool IsMfxEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The mfx and RailCom locomotive names are separate strings, and their icons separate
        /// bytes, so setting one does not update the other.
        /// </summary>
        public string MfxLocomotiveName { get => settings.Get<string>(); set => settings.Set(value); }
        public byte MfxLocomotiveIcon { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IRadio

        public bool IsRadioEnabled { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region IRailcom

        public bool IsRailcomEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public string RailComLocomotiveName { get => settings.Get<string>(); set => settings.Set(value); }
        /// <summary>
        /// RailComLocomotiveType is an eEsuLocoType value read and written through the generic Get
        /// and Set, like the connector enums.
        /// </summary>
        public eEsuLocoType RailComLocomotiveType { get => settings.Get<eEsuLocoType>(); set => settings.Set(value); }
        public byte RailComLocomotiveIcon { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Channel 1, its auto-off, channel 2 and RailCom Plus are four flags. None is cleared when
        /// IsRailcomEnabled is false.
        /// </summary>
        public bool IsRailcomChannel1Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsRailcomChannel1AutoOffEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsRailcomChannel2Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsRailcomPlusEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// RailcomRealSpeedFactor is a byte from 0 to 255, passed to Set unchanged.
        /// </summary>
        public byte RailcomRealSpeedFactor { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region ISoundSpeedStep

        /// <summary>
        /// The forty sound speed steps are numbered properties, independent of the 28 engine
        /// SpeedStep values. Nothing keeps them rising or ties them to SpeedStep1 to SpeedStep28.
        /// </summary>
        public byte SoundSpeedStep1 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep2 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep3 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep4 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep5 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep6 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep7 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep8 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep9 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep10 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep11 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep12 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep13 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep14 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep15 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep16 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep17 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep18 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep19 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep20 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep21 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep22 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep23 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep24 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep25 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep26 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep27 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep28 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep29 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep30 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep31 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep32 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep33 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep34 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep35 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep36 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep37 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep38 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep39 { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedStep40 { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// Curve squeal and brake noise follow the steps but are not steps themselves, so a loop
        /// over SoundSpeedStep1 to SoundSpeedStep40 leaves them out.
        /// </summary>
        public byte SoundSpeedCurveSqueal { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SoundSpeedBrakeNoise { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IFunctionKeyEventTrigger1

        /// <summary>
        /// The Has and Can flags are read-only through Get with true. The enable flag and the
        /// IFunctionKey can be set regardless, and trigger 2 below repeats the same four members.
        /// </summary>
        public bool HasFunctionKeyEventTrigger1 => settings.Get<bool>(true);
        public bool CanFunctionKeyEventTrigger1Enabled => settings.Get<bool>(true);
        public bool IsFunctionKeyEventTrigger1Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public IFunctionKey FunctionKeyEventTrigger1FunctionKey { get => settings.Get<IFunctionKey>(); set => settings.Set(value); }

        #endregion

        #region IFunctionKeyEventTrigger2

        public bool HasFunctionKeyEventTrigger2 => settings.Get<bool>(true);
        public bool CanFunctionKeyEventTrigger2Enabled => settings.Get<bool>(true);
        public bool IsFunctionKeyEventTrigger2Enabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public IFunctionKey FunctionKeyEventTrigger2FunctionKey { get => settings.Get<IFunctionKey>(); set => settings.Set(value); }

        #endregion

        #region IControlTheoryXP5_1

        /// <summary>
        /// The motor type is a byte. The package-width, K-period and adaptive options are flags,
        /// and all are set alone.
        /// </summary>
        public byte ControlTheoryMotorType { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsControlTheoryControlPackageWidth { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsControlTheoryKPeriod { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsControlTheoryIsMinMaxAdaptivEnabled { get => settings.Get<bool>(); set => settings.Set(value); }
        public byte ControlTheoryMeasurementOffsetMotorBEMF { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryMinimumPwmPacketLength { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// The proportional limits come as rising and falling, digital and analog, four bytes in
        /// all, each set separately.
        /// </summary>
        public byte ControlTheoryProportionalRisingLimitDigital { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryProportionalRisingLimitAnalog { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryProportionalFallingLimitDigital { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryProportionalFallingLimitAnalog { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryOffsetFastPushDown { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte ControlTheoryDampingWhenSlipping { get => settings.Get<byte>(); set => settings.Set(value); }
        /// <summary>
        /// IsControlTheoryDisableMotor is one more flag and does not reset any control-theory value
        /// above.
        /// </summary>
        public bool IsControlTheoryDisableMotor { get => settings.Get<bool>(); set => settings.Set(value); }

        #endregion

        #region ISusi

        /// <summary>
        /// The delay, timeout and clock-speed values are bytes from 0 to 255, with no unit
        /// conversion here.
        /// </summary>
        public byte SusiProtocolDelayPackets { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SusiProtocolDelayTransmission { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SusiProtocolTimeoutResponse { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SusiProtocolClockSpeed { get => settings.Get<byte>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendSpeedTarget { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendSpeedActual { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendLoad { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The nine function-group flags are numbered properties rather than a bit mask or array,
        /// so sending groups 1 to 9 means setting each one.
        /// </summary>
        public bool IsSusiProtocolSendFunctionGroup1 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup2 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup3 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup4 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup5 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup6 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup7 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup8 { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiProtocolSendFunctionGroup9 { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// The four evaluate-state flags are each set alone, and nothing here prevents all being
        /// true at once.
        /// </summary>
        public bool IsSusiEvaluateStateWait { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiEvaluateStateSlow { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiEvaluateStateHold { get => settings.Get<bool>(); set => settings.Set(value); }
        public bool IsSusiEvaluateStateStop { get => settings.Get<bool>(); set => settings.Set(value); }
        /// <summary>
        /// SusiStopFunctionImplementation and SusiStateReadInterval are plain bytes with no link to
        /// the evaluate-state flags.
        /// </summary>
        public byte SusiStopFunctionImplementation { get => settings.Get<byte>(); set => settings.Set(value); }
        public byte SusiStateReadInterval { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion

        #region IEmergencyBrakeDeceleration

        /// <summary>
        /// One byte, declared through IEmergencyBrakeDeceleration on this class, and held apart
        /// from SpeedRateDeceleration and its numbered variants.
        /// </summary>
        public byte EmergencyBrakeDeceleration { get => settings.Get<byte>(); set => settings.Set(value); }

        #endregion
    }
}
