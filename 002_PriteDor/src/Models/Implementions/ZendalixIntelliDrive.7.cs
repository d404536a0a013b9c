using System.Collections.Generic;
using BrilaTor.Enums;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        /// <summary>
        /// The CVs of the settings below: NMRA's numbers for the standard ones (CV27 brakes, CV28
        /// RailCom, CV29 configuration, CV65 kick start); the others on page 8 (CV31), one flag
        /// per bit.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(
            new DecoderSetting(nameof(IsComplexMappingEnabled), 257, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting("Soundslot01", 258, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot02", 259, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot03", 260, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot04", 261, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot05", 262, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot06", 263, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot07", 264, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot08", 265, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot09", 266, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot10", 267, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot11", 268, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot12", 269, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot13", 270, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot14", 271, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot15", 272, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot16", 273, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot17", 274, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot18", 275, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot19", 276, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot20", 277, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot21", 278, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot22", 279, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot23", 280, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot24", 281, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot25", 282, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot26", 283, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot27", 284, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot28", 285, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot29", 286, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot30", 287, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot31", 288, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("Soundslot32", 289, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("VolumeMute", 290, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting("VolumeRegulation", 291, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcBrakeSpeed), 292, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcBrakeVoltageDifference), 293, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcUseAbv), 257, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcWaitTimeOnDirectionChange), 294, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcBrakeControlInDirectionEnabled), 257, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDisabledAgainstDirectionOfTravel), 257, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDisabledInDirectionOfTravel), 257, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDriveSlowAtStopTrack), 257, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcEnabled), 257, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcLeftTrackPositiv), 27, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IsAbcRightTrackPositiv), 27, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IsAbcShuttleTrainControlEnabled), 257, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcSlowSpeedLeftTrackPositiv), 295, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcSlowSpeedRightTrackPositiv), 295, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryMeasurementGapEMF), 296, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryOffset), 297, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryEnabled), 295, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(KickPulse), 65, eConfigurationVariableType.Byte),
            new DecoderSetting(nameof(BlinkGenerator1OffTime), 298, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator1OnTime), 299, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AreFrontRearLightsInterchanged), 295, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitCalibrationWheelTrigger), 300, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(UseHighPwmFrequency), 295, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(UseSusiConnectorsAsLogicInputs), 295, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(UseSusiConnectorsAsLogicOutputs), 295, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(UseSusiConnectorsAsServos), 295, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(ConstantBrakingDistanceAlternativeStoppingDistance), 301, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceMaxSpeedDistance), 303, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSlowSpeedDistance), 305, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSpeedThreshold), 307, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ConstantBrakingDistanceStoppingDistance), 308, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceTestFunctionKey), 310, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingAbc), 311, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDc), 311, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDcc), 311, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDccAddress), 311, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingSpeed0), 311, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceEnabled), 311, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingCurrentHolding), 312, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmActivating), 313, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmHolding), 314, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingRepeat), 315, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeActivating), 316, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeBreak), 317, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeHolding), 318, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsCouplingInterchanged), 311, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDcBrakeContrariwiseDirection), 27, eConfigurationVariableType.Bit4),
            new DecoderSetting(nameof(IsDcBrakeEnabled), 311, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDcBrakeInDirection), 27, eConfigurationVariableType.Bit5),
            new DecoderSetting(nameof(IsAlternatingCurrentEnabled), 319, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDirectCurrentAutomaticSwitchEnabled), 319, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDirectCurrentEnabled), 29, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeDuration), 320, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMaximumDuration), 321, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMaximumSpeed), 322, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryDynamicPeriodeMinimumSpeed), 323, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryDynamicPeriodeEnabled), 319, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryDynamicPeriodeSpeedDependentEnabled), 319, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 324, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 325, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentDirectVoltageSpeedAdjust), 319, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentHysterese), 326, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMaximumSpeed), 327, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMaximumVoltage), 328, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltage), 329, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltageSound), 330, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheck), 319, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage), 319, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogNoSpeedCheck), 319, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 331, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 332, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 333, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 334, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGeneratorSpeed), 335, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectOutTime), 336, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectTime), 337, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FireboxesFlickerBrightness), 338, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FireboxesFlickerRhythm), 339, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsFireboxesFlickerMaxBrightness), 340, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsIntellimaticEnabled), 340, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsLissyEnabled), 340, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(LissyCategory), 341, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 340, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 340, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 340, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaEnabled), 340, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress2), 342, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress3), 343, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress4), 344, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMfxEnabled), 340, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 345, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveName), 346, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 362, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(NeonLightFlashTime), 363, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryPIDConstantD), 364, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryPIDConstantI), 365, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryPIDConstantP), 366, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryPIDEnabled), 367, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerBatteryChargingEnabled), 367, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerBatteryFastChargingEnabled), 367, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerLostFunctionStateRecoverEnabled), 367, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerLostSpeedRecoverEnabled), 367, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerBatteryChargingOffset), 368, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerLostBatteryTimeout), 369, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerLostDataTimeout), 370, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsRailcomChannel1AutoOffEnabled), 28, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(IsRailcomChannel1Enabled), 28, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IsRailcomChannel2Enabled), 28, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IsRailcomEnabled), 29, eConfigurationVariableType.Bit3),
            new DecoderSetting(nameof(IsRailcomPlusEnabled), 28, eConfigurationVariableType.Bit7),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 371, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailComLocomotiveName), 372, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 388, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 389, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheorySXConstantMinus), 390, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheorySXConstantPlus), 391, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheorySXEnabled), 367, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSelectrixEnabled), 367, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1PositionsSwapped), 367, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByConnectorStateEnabled), 392, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByDccAnalogChannelEnabled), 392, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByRailComConsumptionEnabled), 392, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1MappedToConnector), 393, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1MappedToFunctionKey), 394, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1PositionA), 395, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1PositionB), 396, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1Speed), 397, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1ValueByDccAnalogChannel), 398, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1ValueByRailComConsumption), 399, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2PositionsSwapped), 392, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByConnectorStateEnabled), 392, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByDccAnalogChannelEnabled), 392, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByRailComConsumptionEnabled), 392, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2MappedToConnector), 400, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2MappedToFunctionKey), 401, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2PositionA), 402, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2PositionB), 403, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2Speed), 404, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2ValueByDccAnalogChannel), 405, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2ValueByRailComConsumption), 406, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 392, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 407, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 408, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 409, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 410, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 411, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitConnector), 412, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitLoadThreshold), 413, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitPwmDrivingMode), 414, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitPwmIdleMode), 415, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitStartingTime), 416, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SmokeUnitWaitingTime), 417, eConfigurationVariableType.Byte, page: 8, bank: 0));

        public byte AbcBrakeSpeed { get => Settings[nameof(AbcBrakeSpeed)].GetByte(Decoder); set { Settings[nameof(AbcBrakeSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte AbcBrakeVoltageDifference { get => Settings[nameof(AbcBrakeVoltageDifference)].GetByte(Decoder); set { Settings[nameof(AbcBrakeVoltageDifference)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool AbcUseAbv { get => Settings[nameof(AbcUseAbv)].GetBool(Decoder); set { Settings[nameof(AbcUseAbv)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte AbcWaitTimeOnDirectionChange { get => Settings[nameof(AbcWaitTimeOnDirectionChange)].GetByte(Decoder); set { Settings[nameof(AbcWaitTimeOnDirectionChange)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcBrakeControlInDirectionEnabled { get => Settings[nameof(IsAbcBrakeControlInDirectionEnabled)].GetBool(Decoder); set { Settings[nameof(IsAbcBrakeControlInDirectionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcDisabledAgainstDirectionOfTravel { get => Settings[nameof(IsAbcDisabledAgainstDirectionOfTravel)].GetBool(Decoder); set { Settings[nameof(IsAbcDisabledAgainstDirectionOfTravel)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcDisabledInDirectionOfTravel { get => Settings[nameof(IsAbcDisabledInDirectionOfTravel)].GetBool(Decoder); set { Settings[nameof(IsAbcDisabledInDirectionOfTravel)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcDriveSlowAtStopTrack { get => Settings[nameof(IsAbcDriveSlowAtStopTrack)].GetBool(Decoder); set { Settings[nameof(IsAbcDriveSlowAtStopTrack)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcEnabled { get => Settings[nameof(IsAbcEnabled)].GetBool(Decoder); set { Settings[nameof(IsAbcEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcLeftTrackPositiv { get => Settings[nameof(IsAbcLeftTrackPositiv)].GetBool(Decoder); set { Settings[nameof(IsAbcLeftTrackPositiv)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcRightTrackPositiv { get => Settings[nameof(IsAbcRightTrackPositiv)].GetBool(Decoder); set { Settings[nameof(IsAbcRightTrackPositiv)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcShuttleTrainControlEnabled { get => Settings[nameof(IsAbcShuttleTrainControlEnabled)].GetBool(Decoder); set { Settings[nameof(IsAbcShuttleTrainControlEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcSlowSpeedLeftTrackPositiv { get => Settings[nameof(IsAbcSlowSpeedLeftTrackPositiv)].GetBool(Decoder); set { Settings[nameof(IsAbcSlowSpeedLeftTrackPositiv)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAbcSlowSpeedRightTrackPositiv { get => Settings[nameof(IsAbcSlowSpeedRightTrackPositiv)].GetBool(Decoder); set { Settings[nameof(IsAbcSlowSpeedRightTrackPositiv)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryMeasurementGapEMF { get => Settings[nameof(ControlTheoryMeasurementGapEMF)].GetByte(Decoder); set { Settings[nameof(ControlTheoryMeasurementGapEMF)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryOffset { get => Settings[nameof(ControlTheoryOffset)].GetByte(Decoder); set { Settings[nameof(ControlTheoryOffset)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryEnabled { get => Settings[nameof(IsControlTheoryEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte KickPulse { get => Settings[nameof(KickPulse)].GetByte(Decoder); set { Settings[nameof(KickPulse)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator1OffTime { get => Settings[nameof(BlinkGenerator1OffTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator1OffTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator1OnTime { get => Settings[nameof(BlinkGenerator1OnTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator1OnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool AreFrontRearLightsInterchanged { get => Settings[nameof(AreFrontRearLightsInterchanged)].GetBool(Decoder); set { Settings[nameof(AreFrontRearLightsInterchanged)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool CanInterchangeFrontRearLights => true;
        public bool CanUseHighPwmFrequency => true;
        public bool CanUseSusiConnectorsAsLogicInputs => true;
        public bool CanUseSusiConnectorsAsLogicOutputs => true;
        public bool CanUseSusiConnectorsAsServos => true;
        public byte SmokeUnitCalibrationWheelTrigger { get => Settings[nameof(SmokeUnitCalibrationWheelTrigger)].GetByte(Decoder); set { Settings[nameof(SmokeUnitCalibrationWheelTrigger)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool UseHighPwmFrequency { get => Settings[nameof(UseHighPwmFrequency)].GetBool(Decoder); set { Settings[nameof(UseHighPwmFrequency)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool UseSusiConnectorsAsLogicInputs { get => Settings[nameof(UseSusiConnectorsAsLogicInputs)].GetBool(Decoder); set { Settings[nameof(UseSusiConnectorsAsLogicInputs)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool UseSusiConnectorsAsLogicOutputs { get => Settings[nameof(UseSusiConnectorsAsLogicOutputs)].GetBool(Decoder); set { Settings[nameof(UseSusiConnectorsAsLogicOutputs)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool UseSusiConnectorsAsServos { get => Settings[nameof(UseSusiConnectorsAsServos)].GetBool(Decoder); set { Settings[nameof(UseSusiConnectorsAsServos)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public ushort ConstantBrakingDistanceAlternativeStoppingDistance { get => Settings[nameof(ConstantBrakingDistanceAlternativeStoppingDistance)].GetWord(Decoder); set { Settings[nameof(ConstantBrakingDistanceAlternativeStoppingDistance)].SetWord(Decoder, value); OnPropertyChanged(); } }
        public ushort ConstantBrakingDistanceMaxSpeedDistance { get => Settings[nameof(ConstantBrakingDistanceMaxSpeedDistance)].GetWord(Decoder); set { Settings[nameof(ConstantBrakingDistanceMaxSpeedDistance)].SetWord(Decoder, value); OnPropertyChanged(); } }
        public ushort ConstantBrakingDistanceSlowSpeedDistance { get => Settings[nameof(ConstantBrakingDistanceSlowSpeedDistance)].GetWord(Decoder); set { Settings[nameof(ConstantBrakingDistanceSlowSpeedDistance)].SetWord(Decoder, value); OnPropertyChanged(); } }
        public byte ConstantBrakingDistanceSpeedThreshold { get => Settings[nameof(ConstantBrakingDistanceSpeedThreshold)].GetByte(Decoder); set { Settings[nameof(ConstantBrakingDistanceSpeedThreshold)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public ushort ConstantBrakingDistanceStoppingDistance { get => Settings[nameof(ConstantBrakingDistanceStoppingDistance)].GetWord(Decoder); set { Settings[nameof(ConstantBrakingDistanceStoppingDistance)].SetWord(Decoder, value); OnPropertyChanged(); } }
        public byte ConstantBrakingDistanceTestFunctionKey { get => Settings[nameof(ConstantBrakingDistanceTestFunctionKey)].GetByte(Decoder); set { Settings[nameof(ConstantBrakingDistanceTestFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceActivatingAbc { get => Settings[nameof(IsConstantBrakingDistanceActivatingAbc)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceActivatingAbc)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceActivatingDc { get => Settings[nameof(IsConstantBrakingDistanceActivatingDc)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceActivatingDc)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceActivatingDcc { get => Settings[nameof(IsConstantBrakingDistanceActivatingDcc)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceActivatingDcc)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceActivatingDccAddress { get => Settings[nameof(IsConstantBrakingDistanceActivatingDccAddress)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceActivatingDccAddress)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceActivatingSpeed0 { get => Settings[nameof(IsConstantBrakingDistanceActivatingSpeed0)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceActivatingSpeed0)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsConstantBrakingDistanceEnabled { get => Settings[nameof(IsConstantBrakingDistanceEnabled)].GetBool(Decoder); set { Settings[nameof(IsConstantBrakingDistanceEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingCurrentHolding { get => Settings[nameof(CouplingCurrentHolding)].GetByte(Decoder); set { Settings[nameof(CouplingCurrentHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingPwmActivating { get => Settings[nameof(CouplingPwmActivating)].GetByte(Decoder); set { Settings[nameof(CouplingPwmActivating)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingPwmHolding { get => Settings[nameof(CouplingPwmHolding)].GetByte(Decoder); set { Settings[nameof(CouplingPwmHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingRepeat { get => Settings[nameof(CouplingRepeat)].GetByte(Decoder); set { Settings[nameof(CouplingRepeat)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeActivating { get => Settings[nameof(CouplingTimeActivating)].GetByte(Decoder); set { Settings[nameof(CouplingTimeActivating)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeBreak { get => Settings[nameof(CouplingTimeBreak)].GetByte(Decoder); set { Settings[nameof(CouplingTimeBreak)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeHolding { get => Settings[nameof(CouplingTimeHolding)].GetByte(Decoder); set { Settings[nameof(CouplingTimeHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsCouplingInterchanged { get => Settings[nameof(IsCouplingInterchanged)].GetBool(Decoder); set { Settings[nameof(IsCouplingInterchanged)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsDcBrakeContrariwiseDirection { get => Settings[nameof(IsDcBrakeContrariwiseDirection)].GetBool(Decoder); set { Settings[nameof(IsDcBrakeContrariwiseDirection)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsDcBrakeEnabled { get => Settings[nameof(IsDcBrakeEnabled)].GetBool(Decoder); set { Settings[nameof(IsDcBrakeEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsDcBrakeInDirection { get => Settings[nameof(IsDcBrakeInDirection)].GetBool(Decoder); set { Settings[nameof(IsDcBrakeInDirection)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsAlternatingCurrentEnabled { get => Settings[nameof(IsAlternatingCurrentEnabled)].GetBool(Decoder); set { Settings[nameof(IsAlternatingCurrentEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsDirectCurrentAutomaticSwitchEnabled { get => Settings[nameof(IsDirectCurrentAutomaticSwitchEnabled)].GetBool(Decoder); set { Settings[nameof(IsDirectCurrentAutomaticSwitchEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsDirectCurrentEnabled { get => Settings[nameof(IsDirectCurrentEnabled)].GetBool(Decoder); set { Settings[nameof(IsDirectCurrentEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryDynamicPeriodeDuration { get => Settings[nameof(ControlTheoryDynamicPeriodeDuration)].GetByte(Decoder); set { Settings[nameof(ControlTheoryDynamicPeriodeDuration)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryDynamicPeriodeMaximumDuration { get => Settings[nameof(ControlTheoryDynamicPeriodeMaximumDuration)].GetByte(Decoder); set { Settings[nameof(ControlTheoryDynamicPeriodeMaximumDuration)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryDynamicPeriodeMaximumSpeed { get => Settings[nameof(ControlTheoryDynamicPeriodeMaximumSpeed)].GetByte(Decoder); set { Settings[nameof(ControlTheoryDynamicPeriodeMaximumSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryDynamicPeriodeMinimumSpeed { get => Settings[nameof(ControlTheoryDynamicPeriodeMinimumSpeed)].GetByte(Decoder); set { Settings[nameof(ControlTheoryDynamicPeriodeMinimumSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryDynamicPeriodeEnabled { get => Settings[nameof(IsControlTheoryDynamicPeriodeEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryDynamicPeriodeEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryDynamicPeriodeSpeedDependentEnabled { get => Settings[nameof(IsControlTheoryDynamicPeriodeSpeedDependentEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryDynamicPeriodeSpeedDependentEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte EnergySavingLampEffectBrightness { get => Settings[nameof(EnergySavingLampEffectBrightness)].GetByte(Decoder); set { Settings[nameof(EnergySavingLampEffectBrightness)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte EnergySavingLampEffectOnTime { get => Settings[nameof(EnergySavingLampEffectOnTime)].GetByte(Decoder); set { Settings[nameof(EnergySavingLampEffectOnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool DirectCurrentDirectVoltageSpeedAdjust { get => Settings[nameof(DirectCurrentDirectVoltageSpeedAdjust)].GetBool(Decoder); set { Settings[nameof(DirectCurrentDirectVoltageSpeedAdjust)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte DirectCurrentHysterese { get => Settings[nameof(DirectCurrentHysterese)].GetByte(Decoder); set { Settings[nameof(DirectCurrentHysterese)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte DirectCurrentMaximumSpeed { get => Settings[nameof(DirectCurrentMaximumSpeed)].GetByte(Decoder); set { Settings[nameof(DirectCurrentMaximumSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte DirectCurrentMaximumVoltage { get => Settings[nameof(DirectCurrentMaximumVoltage)].GetByte(Decoder); set { Settings[nameof(DirectCurrentMaximumVoltage)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte DirectCurrentMinimumVoltage { get => Settings[nameof(DirectCurrentMinimumVoltage)].GetByte(Decoder); set { Settings[nameof(DirectCurrentMinimumVoltage)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte DirectCurrentMinimumVoltageSound { get => Settings[nameof(DirectCurrentMinimumVoltageSound)].GetByte(Decoder); set { Settings[nameof(DirectCurrentMinimumVoltageSound)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool UseMotorControlTheoryAnalogMaxSpeedCheck { get => Settings[nameof(UseMotorControlTheoryAnalogMaxSpeedCheck)].GetBool(Decoder); set { Settings[nameof(UseMotorControlTheoryAnalogMaxSpeedCheck)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool UseMotorControlTheoryAnalogMaxSpeedCheckVoltage { get => Settings[nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage)].GetBool(Decoder); set { Settings[nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool UseMotorControlTheoryAnalogNoSpeedCheck { get => Settings[nameof(UseMotorControlTheoryAnalogNoSpeedCheck)].GetBool(Decoder); set { Settings[nameof(UseMotorControlTheoryAnalogNoSpeedCheck)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateAcceleration2 { get => Settings[nameof(SpeedRateAcceleration2)].GetByte(Decoder); set { Settings[nameof(SpeedRateAcceleration2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateDeceleration2 { get => Settings[nameof(SpeedRateDeceleration2)].GetByte(Decoder); set { Settings[nameof(SpeedRateDeceleration2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateAcceleration3 { get => Settings[nameof(SpeedRateAcceleration3)].GetByte(Decoder); set { Settings[nameof(SpeedRateAcceleration3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateDeceleration3 { get => Settings[nameof(SpeedRateDeceleration3)].GetByte(Decoder); set { Settings[nameof(SpeedRateDeceleration3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGeneratorSpeed { get => Settings[nameof(BlinkGeneratorSpeed)].GetByte(Decoder); set { Settings[nameof(BlinkGeneratorSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FadeEffectOutTime { get => Settings[nameof(FadeEffectOutTime)].GetByte(Decoder); set { Settings[nameof(FadeEffectOutTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FadeEffectTime { get => Settings[nameof(FadeEffectTime)].GetByte(Decoder); set { Settings[nameof(FadeEffectTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FireboxesFlickerBrightness { get => Settings[nameof(FireboxesFlickerBrightness)].GetByte(Decoder); set { Settings[nameof(FireboxesFlickerBrightness)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FireboxesFlickerRhythm { get => Settings[nameof(FireboxesFlickerRhythm)].GetByte(Decoder); set { Settings[nameof(FireboxesFlickerRhythm)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsFireboxesFlickerMaxBrightness { get => Settings[nameof(IsFireboxesFlickerMaxBrightness)].GetBool(Decoder); set { Settings[nameof(IsFireboxesFlickerMaxBrightness)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool HasIntellimatic => true;
        public bool IsIntellimaticEnabled { get => Settings[nameof(IsIntellimaticEnabled)].GetBool(Decoder); set { Settings[nameof(IsIntellimaticEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsLissyEnabled { get => Settings[nameof(IsLissyEnabled)].GetBool(Decoder); set { Settings[nameof(IsLissyEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte LissyCategory { get => Settings[nameof(LissyCategory)].GetByte(Decoder); set { Settings[nameof(LissyCategory)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsMotorolaAddress2Enabled { get => Settings[nameof(IsMotorolaAddress2Enabled)].GetBool(Decoder); set { Settings[nameof(IsMotorolaAddress2Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsMotorolaAddress3Enabled { get => Settings[nameof(IsMotorolaAddress3Enabled)].GetBool(Decoder); set { Settings[nameof(IsMotorolaAddress3Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsMotorolaAddress4Enabled { get => Settings[nameof(IsMotorolaAddress4Enabled)].GetBool(Decoder); set { Settings[nameof(IsMotorolaAddress4Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsMotorolaEnabled { get => Settings[nameof(IsMotorolaEnabled)].GetBool(Decoder); set { Settings[nameof(IsMotorolaEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte MotorolaAddress2 { get => Settings[nameof(MotorolaAddress2)].GetByte(Decoder); set { Settings[nameof(MotorolaAddress2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte MotorolaAddress3 { get => Settings[nameof(MotorolaAddress3)].GetByte(Decoder); set { Settings[nameof(MotorolaAddress3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte MotorolaAddress4 { get => Settings[nameof(MotorolaAddress4)].GetByte(Decoder); set { Settings[nameof(MotorolaAddress4)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsMfxEnabled { get => Settings[nameof(IsMfxEnabled)].GetBool(Decoder); set { Settings[nameof(IsMfxEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte MfxLocomotiveIcon { get => Settings[nameof(MfxLocomotiveIcon)].GetByte(Decoder); set { Settings[nameof(MfxLocomotiveIcon)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public string MfxLocomotiveName { get => Settings[nameof(MfxLocomotiveName)].GetText(Decoder); set { Settings[nameof(MfxLocomotiveName)].SetText(Decoder, value); OnPropertyChanged(); } }
        public byte NeonLightFlashCount { get => Settings[nameof(NeonLightFlashCount)].GetByte(Decoder); set { Settings[nameof(NeonLightFlashCount)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte NeonLightFlashTime { get => Settings[nameof(NeonLightFlashTime)].GetByte(Decoder); set { Settings[nameof(NeonLightFlashTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryPIDConstantD { get => Settings[nameof(ControlTheoryPIDConstantD)].GetByte(Decoder); set { Settings[nameof(ControlTheoryPIDConstantD)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryPIDConstantI { get => Settings[nameof(ControlTheoryPIDConstantI)].GetByte(Decoder); set { Settings[nameof(ControlTheoryPIDConstantI)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryPIDConstantP { get => Settings[nameof(ControlTheoryPIDConstantP)].GetByte(Decoder); set { Settings[nameof(ControlTheoryPIDConstantP)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryPIDEnabled { get => Settings[nameof(IsControlTheoryPIDEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryPIDEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool HasPowerBatteryChargingEnabled => true;
        public bool HasPowerBatteryChargingOffset => true;
        public bool HasPowerBatteryFastChargingEnabled => true;
        public bool HasPowerLostBatteryTimeout => true;
        public bool HasPowerLostDataTimeout => true;
        public bool HasPowerLostFunctionStateRecover => true;
        public bool HasPowerLostSpeedRecover => true;
        public bool IsPowerBatteryChargingEnabled { get => Settings[nameof(IsPowerBatteryChargingEnabled)].GetBool(Decoder); set { Settings[nameof(IsPowerBatteryChargingEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsPowerBatteryFastChargingEnabled { get => Settings[nameof(IsPowerBatteryFastChargingEnabled)].GetBool(Decoder); set { Settings[nameof(IsPowerBatteryFastChargingEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsPowerLostFunctionStateRecoverEnabled { get => Settings[nameof(IsPowerLostFunctionStateRecoverEnabled)].GetBool(Decoder); set { Settings[nameof(IsPowerLostFunctionStateRecoverEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsPowerLostSpeedRecoverEnabled { get => Settings[nameof(IsPowerLostSpeedRecoverEnabled)].GetBool(Decoder); set { Settings[nameof(IsPowerLostSpeedRecoverEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte PowerBatteryChargingOffset { get => Settings[nameof(PowerBatteryChargingOffset)].GetByte(Decoder); set { Settings[nameof(PowerBatteryChargingOffset)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte PowerLostBatteryTimeout { get => Settings[nameof(PowerLostBatteryTimeout)].GetByte(Decoder); set { Settings[nameof(PowerLostBatteryTimeout)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte PowerLostDataTimeout { get => Settings[nameof(PowerLostDataTimeout)].GetByte(Decoder); set { Settings[nameof(PowerLostDataTimeout)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel1AutoOffEnabled { get => Settings[nameof(IsRailcomChannel1AutoOffEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel1AutoOffEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel1Enabled { get => Settings[nameof(IsRailcomChannel1Enabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel1Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel2Enabled { get => Settings[nameof(IsRailcomChannel2Enabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel2Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomEnabled { get => Settings[nameof(IsRailcomEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomPlusEnabled { get => Settings[nameof(IsRailcomPlusEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomPlusEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte RailComLocomotiveIcon { get => Settings[nameof(RailComLocomotiveIcon)].GetByte(Decoder); set { Settings[nameof(RailComLocomotiveIcon)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public string RailComLocomotiveName { get => Settings[nameof(RailComLocomotiveName)].GetText(Decoder); set { Settings[nameof(RailComLocomotiveName)].SetText(Decoder, value); OnPropertyChanged(); } }
        public eEsuLocoType RailComLocomotiveType { get => (eEsuLocoType)Settings[nameof(RailComLocomotiveType)].GetByte(Decoder); set { Settings[nameof(RailComLocomotiveType)].SetByte(Decoder, (byte)value); OnPropertyChanged(); } }
        public byte RailcomRealSpeedFactor { get => Settings[nameof(RailcomRealSpeedFactor)].GetByte(Decoder); set { Settings[nameof(RailcomRealSpeedFactor)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheorySXConstantMinus { get => Settings[nameof(ControlTheorySXConstantMinus)].GetByte(Decoder); set { Settings[nameof(ControlTheorySXConstantMinus)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheorySXConstantPlus { get => Settings[nameof(ControlTheorySXConstantPlus)].GetByte(Decoder); set { Settings[nameof(ControlTheorySXConstantPlus)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheorySXEnabled { get => Settings[nameof(IsControlTheorySXEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheorySXEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSelectrixEnabled { get => Settings[nameof(IsSelectrixEnabled)].GetBool(Decoder); set { Settings[nameof(IsSelectrixEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool HasServo1MappedToConnector => true;
        public bool IsServo1PositionsSwapped { get => Settings[nameof(IsServo1PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo1PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo1ValueByConnectorStateEnabled { get => Settings[nameof(IsServo1ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo1ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo1ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo1ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo1ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo1ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo1ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo1ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo1MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo1MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo1MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo1MappedToFunctionKey { get => Settings[nameof(Servo1MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo1MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo1PositionA { get => Settings[nameof(Servo1PositionA)].GetByte(Decoder); set { Settings[nameof(Servo1PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo1PositionB { get => Settings[nameof(Servo1PositionB)].GetByte(Decoder); set { Settings[nameof(Servo1PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo1Speed { get => Settings[nameof(Servo1Speed)].GetByte(Decoder); set { Settings[nameof(Servo1Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo1ValueByDccAnalogChannel { get => Settings[nameof(Servo1ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo1ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo1ValueByRailComConsumption { get => Settings[nameof(Servo1ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo1ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasServo2MappedToConnector => true;
        public bool IsServo2PositionsSwapped { get => Settings[nameof(IsServo2PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo2PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo2ValueByConnectorStateEnabled { get => Settings[nameof(IsServo2ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo2ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo2ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo2ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo2ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo2ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo2ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo2ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo2MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo2MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo2MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo2MappedToFunctionKey { get => Settings[nameof(Servo2MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo2MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo2PositionA { get => Settings[nameof(Servo2PositionA)].GetByte(Decoder); set { Settings[nameof(Servo2PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo2PositionB { get => Settings[nameof(Servo2PositionB)].GetByte(Decoder); set { Settings[nameof(Servo2PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo2Speed { get => Settings[nameof(Servo2Speed)].GetByte(Decoder); set { Settings[nameof(Servo2Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo2ValueByDccAnalogChannel { get => Settings[nameof(Servo2ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo2ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo2ValueByRailComConsumption { get => Settings[nameof(Servo2ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo2ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsShuntingTangoEnabled { get => Settings[nameof(IsShuntingTangoEnabled)].GetBool(Decoder); set { Settings[nameof(IsShuntingTangoEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoSpeed { get => Settings[nameof(ShuntingTangoSpeed)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePull { get => Settings[nameof(ShuntingTangoTimePull)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePull)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullConnect { get => Settings[nameof(ShuntingTangoTimePullConnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullConnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullDisconnect { get => Settings[nameof(ShuntingTangoTimePullDisconnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullDisconnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePush { get => Settings[nameof(ShuntingTangoTimePush)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePush)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName SmokeUnitConnector { get => (eConnectorPhysical)Settings[nameof(SmokeUnitConnector)].GetByte(Decoder); set { Settings[nameof(SmokeUnitConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte SmokeUnitLoadThreshold { get => Settings[nameof(SmokeUnitLoadThreshold)].GetByte(Decoder); set { Settings[nameof(SmokeUnitLoadThreshold)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SmokeUnitPwmDrivingMode { get => Settings[nameof(SmokeUnitPwmDrivingMode)].GetByte(Decoder); set { Settings[nameof(SmokeUnitPwmDrivingMode)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SmokeUnitPwmIdleMode { get => Settings[nameof(SmokeUnitPwmIdleMode)].GetByte(Decoder); set { Settings[nameof(SmokeUnitPwmIdleMode)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SmokeUnitStartingTime { get => Settings[nameof(SmokeUnitStartingTime)].GetByte(Decoder); set { Settings[nameof(SmokeUnitStartingTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SmokeUnitWaitingTime { get => Settings[nameof(SmokeUnitWaitingTime)].GetByte(Decoder); set { Settings[nameof(SmokeUnitWaitingTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
    }
}
