/*
 * Declares one contract per group of effect settings a decoder can offer. The groups are four
 * blink generators, extended blink speed, coupling, energy-saving lamp, fade, auto-off, firebox
 * flicker, neon light, smoke unit, six servos, consumption, watchdog and two function-key event
 * triggers, plus a marker for advanced connector settings. Most members are get/set byte values. A
 * few groups add Has... or Can... flags that say whether the group or one member applies.
 */
using BrilaTor.Enums;

namespace PriteDor.Interfaces.Project.Effects
{
    /// <summary>
    /// Each blink generator has an on time and an off time as separate bytes, so either phase
    /// ranges from 0 to 255 on its own.
    /// </summary>
    public interface IBlinkGenerator1
    {
        byte BlinkGenerator1OnTime { get; set; }
        byte BlinkGenerator1OffTime { get; set; }
    }

    public interface IBlinkGenerator2
    {
        byte BlinkGenerator2OnTime { get; set; }
        byte BlinkGenerator2OffTime { get; set; }
    }

    public interface IBlinkGenerator3
    {
        byte BlinkGenerator3OnTime { get; set; }
        byte BlinkGenerator3OffTime { get; set; }
    }

    /// <summary>
    /// The four blink generator interfaces differ only in the number in their member names, and a
    /// type can implement any subset of them.
    /// </summary>
    public interface IBlinkGenerator4
    {
        byte BlinkGenerator4OnTime { get; set; }
        byte BlinkGenerator4OffTime { get; set; }
    }

    public interface IExtendedBlinkGenerators
    {
        byte BlinkGeneratorSpeed { get; set; }
    }

    /// <summary>
    /// Coupling timing comes in four bytes (repeat, activating, holding and break), and holding has
    /// both a PWM value and a current value.
    /// </summary>
    public interface ICoupling
    {
        bool IsCouplingInterchanged { get; set; }
        byte CouplingRepeat { get; set; }
        byte CouplingTimeActivating { get; set; }
        byte CouplingTimeHolding { get; set; }
        byte CouplingTimeBreak { get; set; }
        byte CouplingPwmHolding { get; set; }
        byte CouplingCurrentHolding { get; set; }
        /// <summary>
        /// This property has the same name and type as IConnector.CouplingPwmActivating, so a class
        /// implementing both interfaces serves both through a single property.
        /// </summary>
        byte CouplingPwmActivating { get; set; }
    }

    public interface IEnergySavingLamp
    {
        byte EnergySavingLampEffectBrightness { get; set; }
        byte EnergySavingLampEffectOnTime { get; set; }
    }

    public interface IFade
    {
        /// <summary>
        /// Fade-in and fade-out times are separate bytes.
        /// </summary>
        byte FadeEffectTime { get; set; }
        byte FadeEffectOutTime { get; set; }
    }

    public interface IAutoOff
    {
        byte AutoOffEffectTime { get; set; }
        byte AutoOffEffectSpeed { get; set; }
    }

    public interface IFireboxesFlicker
    {
        byte FireboxesFlickerRhythm { get; set; }
        byte FireboxesFlickerBrightness { get; set; }
        /// <summary>
        /// Unlike the other two members, IsFireboxesFlickerMaxBrightness is a switch.
        /// </summary>
        bool IsFireboxesFlickerMaxBrightness { get; set; }
    }

    public interface INeonLight
    {
        byte NeonLightFlashTime { get; set; }
        /// <summary>
        /// Flash time and flash count are both bytes, so the count tops out at 255.
        /// </summary>
        byte NeonLightFlashCount { get; set; }
    }

    public interface ISmokeUnit
    {
        byte SmokeUnitWaitingTime { get; set; }
        byte SmokeUnitStartingTime { get; set; }
        byte SmokeUnitLoadThreshold { get; set; }
        byte SmokeUnitPwmDrivingMode { get; set; }
        byte SmokeUnitPwmIdleMode { get; set; }
        /// <summary>
        /// SmokeUnitConnector picks an output by eConnectorName rather than by index.
        /// </summary>
        eConnectorName SmokeUnitConnector { get; set; }
    }

    /// <summary>
    /// Servo1 to Servo6 share one shape: positions A and B, a speed, a swap flag, an optional
    /// connector mapping, a function-key byte and three value sources.
    /// </summary>
    public interface IServo1
    {
        byte Servo1PositionA { get; set; }
        byte Servo1PositionB { get; set; }
        byte Servo1Speed { get; set; }
        bool IsServo1PositionsSwapped { get; set; }
        /// <summary>
        /// HasServo1MappedToConnector has only a getter and gates Servo1MappedToConnector; the
        /// function-key byte has no such flag.
        /// </summary>
        bool HasServo1MappedToConnector { get; }
        eConnectorName Servo1MappedToConnector { get; set; }
        byte Servo1MappedToFunctionKey { get; set; }
        /// <summary>
        /// Each value source is an enable flag paired with a byte value, except connector state,
        /// which has only the flag.
        /// </summary>
        bool IsServo1ValueByConnectorStateEnabled { get; set; }
        bool IsServo1ValueByRailComConsumptionEnabled { get; set; }
        byte Servo1ValueByRailComConsumption { get; set; }
        bool IsServo1ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo1ValueByDccAnalogChannel { get; set; }
    }

    /// <summary>
    /// Same shape as IServo1, with the number 2 in every member name.
    /// </summary>
    public interface IServo2
    {
        byte Servo2PositionA { get; set; }
        byte Servo2PositionB { get; set; }
        byte Servo2Speed { get; set; }
        bool IsServo2PositionsSwapped { get; set; }
        bool HasServo2MappedToConnector { get; }
        eConnectorName Servo2MappedToConnector { get; set; }
        byte Servo2MappedToFunctionKey { get; set; }
        bool IsServo2ValueByConnectorStateEnabled { get; set; }
        bool IsServo2ValueByRailComConsumptionEnabled { get; set; }
        byte Servo2ValueByRailComConsumption { get; set; }
        bool IsServo2ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo2ValueByDccAnalogChannel { get; set; }
    }

    public interface IServo3
    {
        byte Servo3PositionA { get; set; }
        byte Servo3PositionB { get; set; }
        byte Servo3Speed { get; set; }
        bool IsServo3PositionsSwapped { get; set; }
        bool HasServo3MappedToConnector { get; }
        eConnectorName Servo3MappedToConnector { get; set; }
        byte Servo3MappedToFunctionKey { get; set; }
        bool IsServo3ValueByConnectorStateEnabled { get; set; }
        bool IsServo3ValueByRailComConsumptionEnabled { get; set; }
        byte Servo3ValueByRailComConsumption { get; set; }
        bool IsServo3ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo3ValueByDccAnalogChannel { get; set; }
    }

    /// <summary>
    /// Same shape as IServo1, with the number 4 in every member name.
    /// </summary>
    public interface IServo4
    {
        byte Servo4PositionA { get; set; }
        byte Servo4PositionB { get; set; }
        byte Servo4Speed { get; set; }
        bool IsServo4PositionsSwapped { get; set; }
        bool HasServo4MappedToConnector { get; }
        eConnectorName Servo4MappedToConnector { get; set; }
        byte Servo4MappedToFunctionKey { get; set; }
        bool IsServo4ValueByConnectorStateEnabled { get; set; }
        bool IsServo4ValueByRailComConsumptionEnabled { get; set; }
        byte Servo4ValueByRailComConsumption { get; set; }
        bool IsServo4ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo4ValueByDccAnalogChannel { get; set; }
    }

    public interface IServo5
    {
        byte Servo5PositionA { get; set; }
        byte Servo5PositionB { get; set; }
        byte Servo5Speed { get; set; }
        bool IsServo5PositionsSwapped { get; set; }
        bool HasServo5MappedToConnector { get; }
        eConnectorName Servo5MappedToConnector { get; set; }
        byte Servo5MappedToFunctionKey { get; set; }
        bool IsServo5ValueByConnectorStateEnabled { get; set; }
        bool IsServo5ValueByRailComConsumptionEnabled { get; set; }
        byte Servo5ValueByRailComConsumption { get; set; }
        bool IsServo5ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo5ValueByDccAnalogChannel { get; set; }
    }

    /// <summary>
    /// Same shape as IServo1; six is the highest servo number declared here.
    /// </summary>
    public interface IServo6
    {
        byte Servo6PositionA { get; set; }
        byte Servo6PositionB { get; set; }
        byte Servo6Speed { get; set; }
        bool IsServo6PositionsSwapped { get; set; }
        bool HasServo6MappedToConnector { get; }
        eConnectorName Servo6MappedToConnector { get; set; }
        byte Servo6MappedToFunctionKey { get; set; }
        bool IsServo6ValueByConnectorStateEnabled { get; set; }
        bool IsServo6ValueByRailComConsumptionEnabled { get; set; }
        byte Servo6ValueByRailComConsumption { get; set; }
        bool IsServo6ValueByDccAnalogChannelEnabled { get; set; }
        byte Servo6ValueByDccAnalogChannel { get; set; }
    }

    public interface IConsumption1
    {
        /// <summary>
        /// HasConsumption1 covers the group, while the time and the empty speed each carry their
        /// own Has flag as well.
        /// </summary>
        bool HasConsumption1 { get; }
        bool HasConsumption1Time { get; }
        byte Consumption1Time { get; set; }
        bool HasConsumption1EmptySpeed { get; }
        byte Consumption1EmptySpeed { get; set; }
    }

    public interface IWatchdog
    {
        /// <summary>
        /// One HasWatchdog flag covers the temperature, auxiliary current and engine current
        /// values, all of them bytes.
        /// </summary>
        bool HasWatchdog { get; }
        byte WatchdogTemperature { get; set; }
        byte WatchdogAuxiliaryCurrent { get; set; }
        byte WatchdogEngineCurrent { get; set; }
    }

    public interface IFunctionKeyEventTrigger1
    {
        /// <summary>
        /// Has tells whether the trigger exists, Can whether it may be enabled, and Is holds its
        /// current setting. The trigger key is an IFunctionKey, not a number.
        /// </summary>
        bool HasFunctionKeyEventTrigger1 { get; }
        bool CanFunctionKeyEventTrigger1Enabled { get; }
        bool IsFunctionKeyEventTrigger1Enabled { get; set; }
        IFunctionKey FunctionKeyEventTrigger1FunctionKey { get; set; }
    }

    public interface IFunctionKeyEventTrigger2
    {
        /// <summary>
        /// The second trigger repeats the first under its own flags.
        /// </summary>
        bool HasFunctionKeyEventTrigger2 { get; }
        bool CanFunctionKeyEventTrigger2Enabled { get; }
        bool IsFunctionKeyEventTrigger2Enabled { get; set; }
        IFunctionKey FunctionKeyEventTrigger2FunctionKey { get; set; }
    }

    /// <summary>
    /// Marks a decoder whose connectors have settings beyond those of IConnectors.
    /// </summary>
    public interface IAdvancedConnectorSettings
    {
    }
}
