/*
 * Maps each configuration value of this decoder class to where it lives in the decoder (CV number,
 * page, bit, or byte length) and exposes each one as a typed property. The static Settings table
 * is built once from the shared Nmra and connector lists plus the rows declared here. GetSetting
 * answers a name from that table and passes unknown names to base.GetSetting, while GetSettings
 * enumerates only the table. Stored properties read and write through Get and Set, and the table
 * rows are keyed by nameof of those same properties. Can and Has properties return a fixed true
 * and are backed by no CV.
 */
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        /// <summary>
        /// The CVs of the settings below: the NMRA ones the decoder classes share, CV27 for the DC
        /// brake, CV29 for DC, CV65 kick start; the others on page 8 (CV31), one flag per bit;
        /// the outputs' settings follow from CV419.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(DecoderSetting.Nmra.Concat(ZendalixIntelliDriveConnector.Settings),
            new DecoderSetting(nameof(IsComplexMappingEnabled), 257, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting("Soundslot01", 258, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot02", 259, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot03", 260, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot04", 261, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot05", 262, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot06", 263, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot07", 264, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot08", 265, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot09", 266, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot10", 267, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot11", 268, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot12", 269, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot13", 270, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot14", 271, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot15", 272, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot16", 273, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot17", 274, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot18", 275, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot19", 276, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot20", 277, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot21", 278, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot22", 279, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot23", 280, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot24", 281, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot25", 282, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot26", 283, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot27", 284, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot28", 285, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot29", 286, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot30", 287, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot31", 288, defaultValue: 255, page: 8),
            new DecoderSetting("Soundslot32", 289, defaultValue: 255, page: 8),
            new DecoderSetting("VolumeMute", 290, defaultValue: 255, page: 8),
            new DecoderSetting("VolumeRegulation", 291, defaultValue: 255, page: 8),
            new DecoderSetting(nameof(AbcBrakeSpeed), 292, page: 8),
            new DecoderSetting(nameof(AbcBrakeVoltageDifference), 293, page: 8),
            new DecoderSetting(nameof(AbcUseAbv), 257, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(AbcWaitTimeOnDirectionChange), 294, page: 8),
            new DecoderSetting(nameof(IsAbcBrakeControlInDirectionEnabled), 257, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsAbcDisabledAgainstDirectionOfTravel), 257, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsAbcDisabledInDirectionOfTravel), 257, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsAbcDriveSlowAtStopTrack), 257, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsAbcEnabled), 257, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsAbcShuttleTrainControlEnabled), 257, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsAbcSlowSpeedLeftTrackPositiv), 295, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsAbcSlowSpeedRightTrackPositiv), 295, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(ControlTheoryMeasurementGapEMF), 296, page: 8),
            new DecoderSetting(nameof(ControlTheoryOffset), 297, page: 8),
            new DecoderSetting(nameof(IsControlTheoryEnabled), 295, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(KickPulse), 65),
            new DecoderSetting(nameof(BlinkGenerator1OffTime), 298, page: 8),
            new DecoderSetting(nameof(BlinkGenerator1OnTime), 299, page: 8),
            new DecoderSetting(nameof(AreFrontRearLightsInterchanged), 295, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(SmokeUnitCalibrationWheelTrigger), 300, page: 8),
            new DecoderSetting(nameof(UseHighPwmFrequency), 295, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(UseSusiConnectorsAsLogicInputs), 295, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(UseSusiConnectorsAsLogicOutputs), 295, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(UseSusiConnectorsAsServos), 295, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(ConstantBrakingDistanceAlternativeStoppingDistance), 301, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceMaxSpeedDistance), 303, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSlowSpeedDistance), 305, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSpeedThreshold), 307, page: 8),
            new DecoderSetting(nameof(ConstantBrakingDistanceStoppingDistance), 308, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceTestFunctionKey), 310, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingAbc), 311, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDc), 311, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDcc), 311, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDccAddress), 311, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingSpeed0), 311, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceEnabled), 311, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(CouplingCurrentHolding), 312, page: 8),
            new DecoderSetting(nameof(CouplingPwmActivating), 313, page: 8),
            new DecoderSetting(nameof(CouplingPwmHolding), 314, page: 8),
            new DecoderSetting(nameof(CouplingRepeat), 315, page: 8),
            new DecoderSetting(nameof(CouplingTimeActivating), 316, page: 8),
            new DecoderSetting(nameof(CouplingTimeBreak), 317, page: 8),
            new DecoderSetting(nameof(CouplingTimeHolding), 318, page: 8),
            new DecoderSetting(nameof(IsCouplingInterchanged), 311, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsDcBrakeContrariwiseDirection), 27, eConfigurationVariableType.Bit4),
            new DecoderSetting(nameof(IsDcBrakeEnabled), 311, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsDcBrakeInDirection), 27, eConfigurationVariableType.Bit5),
            new DecoderSetting(nameof(IsAlternatingCurrentEnabled), 319, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsDirectCurrentAutomaticSwitchEnabled), 319, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsDirectCurrentEnabled), 29, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeDuration), 320, page: 8),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMaximumDuration), 321, page: 8),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMaximumSpeed), 322, page: 8),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMinimumSpeed), 323, page: 8),
            new DecoderSetting(nameof(IsControlTheoryDynamicPeriodeEnabled), 319, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsControlTheoryDynamicPeriodeSpeedDependentEnabled), 319, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 324, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 325, page: 8),
            new DecoderSetting(nameof(DirectCurrentDirectVoltageSpeedAdjust), 319, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(DirectCurrentHysterese), 326, page: 8),
            new DecoderSetting(nameof(DirectCurrentMaximumSpeed), 327, page: 8),
            new DecoderSetting(nameof(DirectCurrentMaximumVoltage), 328, page: 8),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltage), 329, page: 8),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltageSound), 330, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheck), 319, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage), 319, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogNoSpeedCheck), 319, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 331, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 332, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 333, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 334, page: 8),
            new DecoderSetting(nameof(BlinkGeneratorSpeed), 335, page: 8),
            new DecoderSetting(nameof(FadeEffectOutTime), 336, page: 8),
            new DecoderSetting(nameof(FadeEffectTime), 337, page: 8),
            new DecoderSetting(nameof(FireboxesFlickerBrightness), 338, page: 8),
            new DecoderSetting(nameof(FireboxesFlickerRhythm), 339, page: 8),
            new DecoderSetting(nameof(IsFireboxesFlickerMaxBrightness), 340, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsIntellimaticEnabled), 340, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsLissyEnabled), 340, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(LissyCategory), 341, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 340, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 340, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 340, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsMotorolaEnabled), 340, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(MotorolaAddress2), 342, page: 8),
            new DecoderSetting(nameof(MotorolaAddress3), 343, page: 8),
            new DecoderSetting(nameof(MotorolaAddress4), 344, page: 8),
            new DecoderSetting(nameof(IsMfxEnabled), 340, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 345, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveName), 346, page: 8, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 362, page: 8),
            new DecoderSetting(nameof(NeonLightFlashTime), 363, page: 8),
            new DecoderSetting(nameof(ControlTheoryPIDConstantD), 364, page: 8),
            new DecoderSetting(nameof(ControlTheoryPIDConstantI), 365, page: 8),
            new DecoderSetting(nameof(ControlTheoryPIDConstantP), 366, page: 8),
            new DecoderSetting(nameof(IsControlTheoryPIDEnabled), 367, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsPowerBatteryChargingEnabled), 367, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsPowerBatteryFastChargingEnabled), 367, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsPowerLostFunctionStateRecoverEnabled), 367, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsPowerLostSpeedRecoverEnabled), 367, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(PowerBatteryChargingOffset), 368, page: 8),
            new DecoderSetting(nameof(PowerLostBatteryTimeout), 369, page: 8),
            new DecoderSetting(nameof(PowerLostDataTimeout), 370, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 371, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveName), 372, page: 8, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 388, page: 8),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 389, page: 8),
            new DecoderSetting(nameof(ControlTheorySXConstantMinus), 390, page: 8),
            new DecoderSetting(nameof(ControlTheorySXConstantPlus), 391, page: 8),
            new DecoderSetting(nameof(IsControlTheorySXEnabled), 367, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsSelectrixEnabled), 367, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsServo1PositionsSwapped), 367, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByConnectorStateEnabled), 392, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByDccAnalogChannelEnabled), 392, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByRailComConsumptionEnabled), 392, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(Servo1MappedToConnector), 393, page: 8),
            new DecoderSetting(nameof(Servo1MappedToFunctionKey), 394, page: 8),
            new DecoderSetting(nameof(Servo1PositionA), 395, page: 8),
            new DecoderSetting(nameof(Servo1PositionB), 396, page: 8),
            new DecoderSetting(nameof(Servo1Speed), 397, page: 8),
            new DecoderSetting(nameof(Servo1ValueByDccAnalogChannel), 398, page: 8),
            new DecoderSetting(nameof(Servo1ValueByRailComConsumption), 399, page: 8),
            new DecoderSetting(nameof(IsServo2PositionsSwapped), 392, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByConnectorStateEnabled), 392, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByDccAnalogChannelEnabled), 392, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByRailComConsumptionEnabled), 392, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(Servo2MappedToConnector), 400, page: 8),
            new DecoderSetting(nameof(Servo2MappedToFunctionKey), 401, page: 8),
            new DecoderSetting(nameof(Servo2PositionA), 402, page: 8),
            new DecoderSetting(nameof(Servo2PositionB), 403, page: 8),
            new DecoderSetting(nameof(Servo2Speed), 404, page: 8),
            new DecoderSetting(nameof(Servo2ValueByDccAnalogChannel), 405, page: 8),
            new DecoderSetting(nameof(Servo2ValueByRailComConsumption), 406, page: 8),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 392, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 407, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 408, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 409, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 410, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 411, page: 8),
            new DecoderSetting(nameof(SmokeUnitConnector), 412, page: 8),
            new DecoderSetting(nameof(SmokeUnitLoadThreshold), 413, page: 8),
            new DecoderSetting(nameof(SmokeUnitPwmDrivingMode), 414, page: 8),
            new DecoderSetting(nameof(SmokeUnitPwmIdleMode), 415, page: 8),
            new DecoderSetting(nameof(SmokeUnitStartingTime), 416, page: 8),
            new DecoderSetting(nameof(SmokeUnitWaitingTime), 417, page: 8),
            new DecoderSetting("ErrorLog", 418, page: 8));

        /// <summary>
        /// Looks up the CV description for a setting name. Names in the merged table (Nmra,
        /// connector and the rows above) are answered here, and every other name goes to
        /// base.GetSetting, so a row added above shadows any base entry of the same name.
        /// </summary>
        internal override DecoderSetting GetSetting(string name)
        {
            // Dictionary.TryGetValue throws ArgumentNullException for a null key, so a null name
            // fails here before the base lookup is reached. An unknown non-null name returns
            // whatever base.GetSetting gives for it.
            return Settings.TryGetValue(name, out var setting) ? setting : base.GetSetting(name);
        }

        /// <summary>
        /// Enumerates only the rows of the static table, including the ones keyed by string
        /// literals that have no property in this class (Soundslot01 to Soundslot32, VolumeMute,
        /// VolumeRegulation, ErrorLog).
        /// </summary>
        internal override IEnumerable<DecoderSetting> GetSettings()
        {
            // The Values collection belongs to the one static dictionary that every instance
            // shares, so callers see the same rows whichever instance they ask. Dictionary
            // enumeration order is not guaranteed to follow the declaration order above, and
            // settings that only base.GetSetting can resolve do not appear here.
            return Settings.Values;
        }

        /// <summary>
        /// One byte at CV292 on page 8. Rows that pass no eConfigurationVariableType, like this
        /// one, name a whole CV rather than a bit.
        /// </summary>
        public byte AbcBrakeSpeed { get => Get<byte>(); set => Set(value); }
        public byte AbcBrakeVoltageDifference { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV257. All eight bits of CV257 are taken: bit 0 IsComplexMappingEnabled, bit 1
        /// this flag, bits 2 to 7 the ABC flags that follow, so a new flag cannot be placed in
        /// CV257.
        /// </summary>
        public bool AbcUseAbv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Byte at CV294; CV293 holds AbcBrakeVoltageDifference and CV292 AbcBrakeSpeed, so the ABC
        /// values fill 292 to 294.
        /// </summary>
        public byte AbcWaitTimeOnDirectionChange { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 2 to 7 of CV257 hold these six ABC flags in table order: brake control in direction
        /// (2), disabled against travel (3), disabled in travel (4), drive slow at stop track (5),
        /// enabled (6), shuttle train control (7).
        /// </summary>
        public bool IsAbcBrakeControlInDirectionEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDisabledAgainstDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDisabledInDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDriveSlowAtStopTrack { get => Get<bool>(); set => Set(value); }
        public bool IsAbcEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// These two flags have no row in the table above. A GetSetting call for either name finds
        /// it in the merged Nmra or connector lists, or else falls through to base.GetSetting.
        /// </summary>
        public bool IsAbcLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        public bool IsAbcRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        public bool IsAbcShuttleTrainControlEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bits 0 and 1 of CV295. The rest of CV295 is filled by IsControlTheoryEnabled (2),
        /// AreFrontRearLightsInterchanged (3), UseHighPwmFrequency (4) and the three SUSI flags (5
        /// to 7), so this CV has no free bit either.
        /// </summary>
        public bool IsAbcSlowSpeedLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        public bool IsAbcSlowSpeedRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bytes at CV296 and CV297; the enable flag for this control is not in these bytes but in
        /// bit 2 of CV295.
        /// </summary>
        public byte ControlTheoryMeasurementGapEMF { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryOffset { get => Get<byte>(); set => Set(value); }
        public bool IsControlTheoryEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV65 with no page argument, unlike the page 8 rows around it.
        /// </summary>
        public byte KickPulse { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Off time at CV298 and on time at CV299: the off time has the lower CV even though the on
        /// time is declared after it here.
        /// </summary>
        public byte BlinkGenerator1OffTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator1OnTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 3 of CV295.
        /// </summary>
        public bool AreFrontRearLightsInterchanged { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Fixed capability answers: each returns true on every call and reads no CV, so changing
        /// one needs only this line, not a table row.
        /// </summary>
        public bool CanInterchangeFrontRearLights => true;
        public bool CanUseHighPwmFrequency => true;
        public bool CanUseSusiConnectorsAsLogicInputs => true;
        public bool CanUseSusiConnectorsAsLogicOutputs => true;
        public bool CanUseSusiConnectorsAsServos => true;
        /// <summary>
        /// Byte at CV300; the other smoke unit values are far away, at CV412 to CV417.
        /// </summary>
        public byte SmokeUnitCalibrationWheelTrigger { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// UseHighPwmFrequency is bit 4 of CV295 and the three SUSI usage flags are bits 5, 6 and
        /// 7. The code does not stop more than one SUSI flag from being set at once.
        /// </summary>
        public bool UseHighPwmFrequency { get => Get<bool>(); set => Set(value); }
        public bool UseSusiConnectorsAsLogicInputs { get => Get<bool>(); set => Set(value); }
        public bool UseSusiConnectorsAsLogicOutputs { get => Get<bool>(); set => Set(value); }
        public bool UseSusiConnectorsAsServos { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// ushort backed by a length 2 row at CV301, so it spans CV301 and CV302, and the next row
        /// starts at CV303. The same holds for the other ushort properties: 303 to 304, 305 to 306,
        /// and 308 to 309.
        /// </summary>
        public ushort ConstantBrakingDistanceAlternativeStoppingDistance { get => Get<ushort>(); set => Set(value); }
        public ushort ConstantBrakingDistanceMaxSpeedDistance { get => Get<ushort>(); set => Set(value); }
        public ushort ConstantBrakingDistanceSlowSpeedDistance { get => Get<ushort>(); set => Set(value); }
        /// <summary>
        /// A single byte at CV307 between the two-byte rows, which is why StoppingDistance starts
        /// at CV308 rather than CV307.
        /// </summary>
        public byte ConstantBrakingDistanceSpeedThreshold { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Spans CV308 and CV309; the test function key follows at CV310.
        /// </summary>
        public ushort ConstantBrakingDistanceStoppingDistance { get => Get<ushort>(); set => Set(value); }
        public byte ConstantBrakingDistanceTestFunctionKey { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 0 to 5 of CV311 choose the activation sources and the master enable, in order: ABC
        /// (0), DC (1), DCC (2), DCC address (3), speed 0 (4), enabled (5). Bits 6 and 7 of the
        /// same CV belong to IsCouplingInterchanged and IsDcBrakeEnabled.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingAbc { get => Get<bool>(); set => Set(value); }
        public bool IsConstantBrakingDistanceActivatingDc { get => Get<bool>(); set => Set(value); }
        public bool IsConstantBrakingDistanceActivatingDcc { get => Get<bool>(); set => Set(value); }
        public bool IsConstantBrakingDistanceActivatingDccAddress { get => Get<bool>(); set => Set(value); }
        public bool IsConstantBrakingDistanceActivatingSpeed0 { get => Get<bool>(); set => Set(value); }
        public bool IsConstantBrakingDistanceEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Coupling bytes occupy CV312 to CV318 in table order: current holding, PWM activating,
        /// PWM holding, repeat, time activating, time break, time holding.
        /// </summary>
        public byte CouplingCurrentHolding { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmHolding { get => Get<byte>(); set => Set(value); }
        public byte CouplingRepeat { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeBreak { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeHolding { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV311, a CV shared with the constant braking distance flags.
        /// </summary>
        public bool IsCouplingInterchanged { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The DC brake flags are split across two CVs: the two direction flags are bits 4 and 5 of
        /// CV27, which has no page argument, while IsDcBrakeEnabled is bit 7 of CV311 on page 8.
        /// </summary>
        public bool IsDcBrakeContrariwiseDirection { get => Get<bool>(); set => Set(value); }
        public bool IsDcBrakeEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsDcBrakeInDirection { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bits 0 and 1 of CV319 on page 8. IsDirectCurrentEnabled, two lines down, is bit 2 of
        /// CV29 instead, so the three current mode flags do not share one CV.
        /// </summary>
        public bool IsAlternatingCurrentEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsDirectCurrentAutomaticSwitchEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsDirectCurrentEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bytes at CV320 to CV323; the two enable flags for this feature are bits 2 and 3 of
        /// CV319.
        /// </summary>
        public byte ControlTheoryDynamicPeriodeDuration { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryDynamicPeriodeMaximumDuration { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryDynamicPeriodeMaximumSpeed { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryDynamicPeriodeMinimumSpeed { get => Get<byte>(); set => Set(value); }
        public bool IsControlTheoryDynamicPeriodeEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsControlTheoryDynamicPeriodeSpeedDependentEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Brightness at CV324, on time at CV325.
        /// </summary>
        public byte EnergySavingLampEffectBrightness { get => Get<byte>(); set => Set(value); }
        public byte EnergySavingLampEffectOnTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Despite lacking an Is prefix this is a bool, bit 4 of CV319. The bytes after it run from
        /// CV326 (hysteresis) to CV330 (minimum voltage sound).
        /// </summary>
        public bool DirectCurrentDirectVoltageSpeedAdjust { get => Get<bool>(); set => Set(value); }
        public byte DirectCurrentHysterese { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMaximumSpeed { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMaximumVoltage { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMinimumVoltage { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMinimumVoltageSound { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 5, 6 and 7 of CV319. With bits 0 to 4 used above, every bit of CV319 is now
        /// assigned.
        /// </summary>
        public bool UseMotorControlTheoryAnalogMaxSpeedCheck { get => Get<bool>(); set => Set(value); }
        public bool UseMotorControlTheoryAnalogMaxSpeedCheckVoltage { get => Get<bool>(); set => Set(value); }
        public bool UseMotorControlTheoryAnalogNoSpeedCheck { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CVs alternate acceleration and deceleration: 331 acceleration 2, 332 deceleration 2, 333
        /// acceleration 3, 334 deceleration 3.
        /// </summary>
        public byte SpeedRateAcceleration2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateAcceleration3 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration3 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bytes at CV335 to CV339 in table order: blink generator speed, fade out time, fade time,
        /// flicker brightness, flicker rhythm.
        /// </summary>
        public byte BlinkGeneratorSpeed { get => Get<byte>(); set => Set(value); }
        public byte FadeEffectOutTime { get => Get<byte>(); set => Set(value); }
        public byte FadeEffectTime { get => Get<byte>(); set => Set(value); }
        public byte FireboxesFlickerBrightness { get => Get<byte>(); set => Set(value); }
        public byte FireboxesFlickerRhythm { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV340. All eight bits of CV340 are taken: firebox (0), Intellimatic (1), Lissy
        /// (2), Motorola addresses 2 to 4 (3 to 5), Motorola (6), mfx (7).
        /// </summary>
        public bool IsFireboxesFlickerMaxBrightness { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Returns true on every call and has no row; whether Intellimatic is on is read from
        /// IsIntellimaticEnabled, bit 1 of CV340.
        /// </summary>
        public bool HasIntellimatic => true;
        public bool IsIntellimaticEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsLissyEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Byte at CV341, directly after the flag CV340 that holds IsLissyEnabled.
        /// </summary>
        public byte LissyCategory { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Each extra Motorola address has its enable bit in CV340 (bits 3 to 5) and its value in
        /// its own byte: address 2 at CV342, 3 at CV343, 4 at CV344.
        /// </summary>
        public bool IsMotorolaAddress2Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaAddress3Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaAddress4Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaEnabled { get => Get<bool>(); set => Set(value); }
        public byte MotorolaAddress2 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress3 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress4 { get => Get<byte>(); set => Set(value); }
        public bool IsMfxEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Byte at CV345, just before the name block.
        /// </summary>
        public byte MfxLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Backed by a 16 byte row starting at CV346, so the name fills CV346 to CV361, and
        /// NeonLightFlashCount begins at CV362.
        /// </summary>
        public string MfxLocomotiveName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Count at CV362, time at CV363.
        /// </summary>
        public byte NeonLightFlashCount { get => Get<byte>(); set => Set(value); }
        public byte NeonLightFlashTime { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryPIDConstantD { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryPIDConstantI { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryPIDConstantP { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV367. CV367 is fully used: PID (0), battery charging (1), fast charging (2),
        /// function state recover (3), speed recover (4), SX control (5), Selectrix (6), servo 1
        /// positions swapped (7).
        /// </summary>
        public bool IsControlTheoryPIDEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Capability answers that return true on every call and have no table row; the stored
        /// values they describe are the properties that follow.
        /// </summary>
        public bool HasPowerBatteryChargingEnabled => true;
        public bool HasPowerBatteryChargingOffset => true;
        public bool HasPowerBatteryFastChargingEnabled => true;
        public bool HasPowerLostBatteryTimeout => true;
        public bool HasPowerLostDataTimeout => true;
        public bool HasPowerLostFunctionStateRecover => true;
        public bool HasPowerLostSpeedRecover => true;
        public bool IsPowerBatteryChargingEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsPowerBatteryFastChargingEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsPowerLostFunctionStateRecoverEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsPowerLostSpeedRecoverEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bytes at CV368 to CV370: charging offset, battery timeout, data timeout.
        /// </summary>
        public byte PowerBatteryChargingOffset { get => Get<byte>(); set => Set(value); }
        public byte PowerLostBatteryTimeout { get => Get<byte>(); set => Set(value); }
        public byte PowerLostDataTimeout { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// These five RailCom flags have no row above, so GetSetting resolves their names from the
        /// merged Nmra or connector lists, or else from base.GetSetting.
        /// </summary>
        public bool IsRailcomChannel1AutoOffEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel1Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel2Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomPlusEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Byte at CV371; the 16 byte name then fills CV372 to CV387.
        /// </summary>
        public byte RailComLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Backed by a 16 byte row from CV372, so the next row, RailComLocomotiveType, starts at
        /// CV388.
        /// </summary>
        public string RailComLocomotiveName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Stored as one byte at CV388 and cast to and from eEsuLocoType. A C# enum cast does not
        /// check membership, so a byte with no named member comes back as an unnamed enum value
        /// rather than an error.
        /// </summary>
        public eEsuLocoType RailComLocomotiveType { get => (eEsuLocoType)Get<byte>(); set => Set((byte)value); }
        /// <summary>
        /// Byte at CV389.
        /// </summary>
        public byte RailcomRealSpeedFactor { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Minus constant at CV390, plus constant at CV391. The enable flag is bit 5 of CV367 and
        /// Selectrix itself is bit 6.
        /// </summary>
        public byte ControlTheorySXConstantMinus { get => Get<byte>(); set => Set(value); }
        public byte ControlTheorySXConstantPlus { get => Get<byte>(); set => Set(value); }
        public bool IsControlTheorySXEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSelectrixEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Returns true on every call; the actual connector is the byte read by
        /// Servo1MappedToConnector.
        /// </summary>
        public bool HasServo1MappedToConnector => true;
        /// <summary>
        /// Servo 1 keeps its swap flag in bit 7 of CV367, while its three value source flags are
        /// bits 0 to 2 of CV392.
        /// </summary>
        public bool IsServo1PositionsSwapped { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bits 0, 1 and 2 of CV392: value from connector state, from a DCC analog channel, or from
        /// RailCom consumption. The code does not stop more than one of them from being set.
        /// </summary>
        public bool IsServo1ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo1ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo1ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The byte at CV393 is cast to eConnectorPhysical and then converted to eConnectorName.
        /// The setter writes value.Value as a byte, and a null value writes 0.
        /// </summary>
        public eConnectorName Servo1MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        /// <summary>
        /// Servo 1 bytes run from CV394 to CV399: function key, position A, position B, speed, DCC
        /// analog channel, RailCom consumption.
        /// </summary>
        public byte Servo1MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo1PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo1PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo1Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo1ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo1ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Returns true on every call; the stored connector is the byte read by
        /// Servo2MappedToConnector.
        /// </summary>
        public bool HasServo2MappedToConnector => true;
        /// <summary>
        /// Unlike servo 1, all servo 2 flags are in CV392: swapped (3), connector state (4), DCC
        /// analog channel (5), RailCom consumption (6).
        /// </summary>
        public bool IsServo2PositionsSwapped { get => Get<bool>(); set => Set(value); }
        public bool IsServo2ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo2ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo2ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Same conversion as Servo1MappedToConnector, on the byte at CV400, and a null value
        /// writes 0.
        /// </summary>
        public eConnectorName Servo2MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        /// <summary>
        /// Servo 2 bytes at CV401 to CV406 mirror servo 1's CV394 to CV399 seven CVs higher, for
        /// example position A at 395 becomes 402.
        /// </summary>
        public byte Servo2MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo2PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo2PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo2Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo2ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo2ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV392, the last free bit of that CV.
        /// </summary>
        public bool IsShuntingTangoEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Shunting tango bytes run from CV407 to CV411: speed, pull, pull connect, pull
        /// disconnect, push.
        /// </summary>
        public byte ShuntingTangoSpeed { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePull { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullConnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullDisconnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePush { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The byte at CV412, converted the same way as the servo connector properties: read
        /// through eConnectorPhysical, written as value.Value, with null stored as 0.
        /// </summary>
        public eConnectorName SmokeUnitConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        /// <summary>
        /// Bytes at CV413 to CV417: load threshold, PWM driving, PWM idle, starting time, waiting
        /// time. The row after them, ErrorLog at CV418, has no property in this class.
        /// </summary>
        public byte SmokeUnitLoadThreshold { get => Get<byte>(); set => Set(value); }
        public byte SmokeUnitPwmDrivingMode { get => Get<byte>(); set => Set(value); }
        public byte SmokeUnitPwmIdleMode { get => Get<byte>(); set => Set(value); }
        public byte SmokeUnitStartingTime { get => Get<byte>(); set => Set(value); }
        public byte SmokeUnitWaitingTime { get => Get<byte>(); set => Set(value); }
    }
}
