/*
 * Declares one contract per group of braking and speed-rate settings, each a set of plain get/set
 * properties. The groups cover ABC braking, DC braking, HLU braking, constant braking distance,
 * shunting tango, second and third acceleration/deceleration rates, and emergency deceleration.
 * Because each group is its own interface, a caller can test for one group with a type check.
 */
namespace PriteDor.Interfaces.Project.BrakeControl
{
    public interface IABC
    {
        bool IsAbcEnabled { get; set; }
        bool IsAbcLeftTrackPositiv { get; set; }
        bool IsAbcRightTrackPositiv { get; set; }
        bool IsAbcBrakeControlInDirectionEnabled { get; set; }
        /// <summary>
        /// Voltage difference, brake speed and wait time are bytes, so each setting spans 0 to 255
        /// in whatever unit the implementation applies.
        /// </summary>
        byte AbcBrakeVoltageDifference { get; set; }
        byte AbcBrakeSpeed { get; set; }
        bool AbcUseAbv { get; set; }
        byte AbcWaitTimeOnDirectionChange { get; set; }
        bool IsAbcShuttleTrainControlEnabled { get; set; }
        bool IsAbcDriveSlowAtStopTrack { get; set; }
        bool IsAbcSlowSpeedLeftTrackPositiv { get; set; }
        bool IsAbcSlowSpeedRightTrackPositiv { get; set; }
        /// <summary>
        /// Travel direction and the opposite direction have separate disable flags, so both, one or
        /// neither can be set.
        /// </summary>
        bool IsAbcDisabledInDirectionOfTravel { get; set; }
        bool IsAbcDisabledAgainstDirectionOfTravel { get; set; }
    }

    public interface IDC
    {
        bool IsDcBrakeEnabled { get; set; }
        /// <summary>
        /// In-direction and contrariwise-direction are separate flags, so both, one or neither can
        /// be set.
        /// </summary>
        bool IsDcBrakeInDirection { get; set; }
        bool IsDcBrakeContrariwiseDirection { get; set; }
    }

    public interface IHLU
    {
        bool IsHluBrakeEnabled { get; set; }
    }

    public interface IConstantBrakingDistance
    {
        bool IsConstantBrakingDistanceEnabled { get; set; }
        /// <summary>
        /// Each activation source is its own flag, so several triggers can be enabled together.
        /// </summary>
        bool IsConstantBrakingDistanceActivatingSpeed0 { get; set; }
        bool IsConstantBrakingDistanceActivatingAbc { get; set; }
        bool IsConstantBrakingDistanceActivatingDc { get; set; }
        bool IsConstantBrakingDistanceActivatingDcc { get; set; }
        bool IsConstantBrakingDistanceActivatingDccAddress { get; set; }
        /// <summary>
        /// The speed threshold and test function key are bytes (0 to 255), while the four distances
        /// below are ushort (0 to 65535).
        /// </summary>
        byte ConstantBrakingDistanceSpeedThreshold { get; set; }
        ushort ConstantBrakingDistanceStoppingDistance { get; set; }
        ushort ConstantBrakingDistanceAlternativeStoppingDistance { get; set; }
        ushort ConstantBrakingDistanceSlowSpeedDistance { get; set; }
        ushort ConstantBrakingDistanceMaxSpeedDistance { get; set; }
        byte ConstantBrakingDistanceTestFunctionKey { get; set; }
    }

    public interface IShuntingTango
    {
        bool IsShuntingTangoEnabled { get; set; }
        byte ShuntingTangoSpeed { get; set; }
        /// <summary>
        /// The push, pull, pull-connect and pull-disconnect times are separate bytes, each set on
        /// its own.
        /// </summary>
        byte ShuntingTangoTimePush { get; set; }
        byte ShuntingTangoTimePull { get; set; }
        byte ShuntingTangoTimePullConnect { get; set; }
        byte ShuntingTangoTimePullDisconnect { get; set; }
    }

    public interface IEngineSpeedRate2
    {
        /// <summary>
        /// Acceleration and deceleration are separate byte settings in both the second and third
        /// rate groups.
        /// </summary>
        byte SpeedRateAcceleration2 { get; set; }
        byte SpeedRateDeceleration2 { get; set; }
    }

    public interface IEngineSpeedRate3
    {
        byte SpeedRateAcceleration3 { get; set; }
        byte SpeedRateDeceleration3 { get; set; }
    }

    public interface IEmergencyBrakeDeceleration
    {
        byte EmergencyBrakeDeceleration { get; set; }
    }
}
