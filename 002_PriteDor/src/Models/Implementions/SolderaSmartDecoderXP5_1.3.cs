using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderXP5_1
    {
        /// <summary>
        /// The CVs of the settings below: NMRA's numbers for the standard ones (CV27 brakes, CV28
        /// RailCom, CV29 configuration, CV65 kick start); the others on page 8 (CV31), one flag
        /// per bit.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(
            new DecoderSetting(nameof(AbcBrakeSpeed), 257, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcBrakeVoltageDifference), 258, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcUseAbv), 259, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(AbcWaitTimeOnDirectionChange), 260, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcBrakeControlInDirectionEnabled), 259, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDisabledAgainstDirectionOfTravel), 259, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDisabledInDirectionOfTravel), 259, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcDriveSlowAtStopTrack), 259, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcEnabled), 259, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcLeftTrackPositiv), 27, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IsAbcRightTrackPositiv), 27, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IsAbcShuttleTrainControlEnabled), 259, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcSlowSpeedLeftTrackPositiv), 259, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsAbcSlowSpeedRightTrackPositiv), 261, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(AutoOffEffectSpeed), 262, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(AutoOffEffectTime), 263, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator1OffTime), 264, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator1OnTime), 265, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator2OffTime), 266, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator2OnTime), 267, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator3OffTime), 268, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator3OnTime), 269, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator4OffTime), 270, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGenerator4OnTime), 271, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ConstantBrakingDistanceAlternativeStoppingDistance), 272, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceMaxSpeedDistance), 274, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSlowSpeedDistance), 276, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSpeedThreshold), 278, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ConstantBrakingDistanceStoppingDistance), 279, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceTestFunctionKey), 281, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingAbc), 261, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDc), 261, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDcc), 261, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDccAddress), 261, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingSpeed0), 261, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsConstantBrakingDistanceEnabled), 261, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryDampingWhenSlipping), 282, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryMeasurementOffsetMotorBEMF), 283, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryMinimumPwmPacketLength), 284, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryMotorType), 285, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryOffsetFastPushDown), 286, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryProportionalFallingLimitAnalog), 287, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryProportionalFallingLimitDigital), 288, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryProportionalRisingLimitAnalog), 289, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ControlTheoryProportionalRisingLimitDigital), 290, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryControlPackageWidth), 261, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryDisableMotor), 291, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryIsMinMaxAdaptivEnabled), 291, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsControlTheoryKPeriod), 291, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingCurrentHolding), 292, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmActivating), 293, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmHolding), 294, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingRepeat), 295, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeActivating), 296, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeBreak), 297, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeHolding), 298, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsCouplingInterchanged), 291, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDcBrakeContrariwiseDirection), 27, eConfigurationVariableType.Bit4),
            new DecoderSetting(nameof(IsDcBrakeEnabled), 291, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsDcBrakeInDirection), 27, eConfigurationVariableType.Bit5),
            new DecoderSetting(nameof(NceAcceptDcc28StopAtDcc128Mode), 291, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(NceDccLegacyCommandRegistrymodeAndPagedMode), 291, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 299, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 300, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentDirectVoltageSpeedAdjust), 291, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentHysterese), 301, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMaximumSpeed), 302, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMaximumVoltage), 303, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltage), 304, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltageSound), 305, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheck), 306, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage), 306, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogNoSpeedCheck), 306, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 307, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 308, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 309, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 310, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(BlinkGeneratorSpeed), 311, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectOutTime), 312, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectTime), 313, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FunctionKeyEventTrigger1FunctionKey), 314, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting(nameof(IsFunctionKeyEventTrigger1Enabled), 306, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsHluBrakeEnabled), 306, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsLoadControlEnabled), 306, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlConfiguration), 315, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlPeakLoadThreshold), 316, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlPeakLoadTime), 317, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlSensitivityGradient), 318, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroHysteresis), 319, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroOffsetFast), 320, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroOffsetSlow), 321, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 306, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 306, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 322, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaEnabled), 322, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress2), 323, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress3), 324, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress4), 325, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMfxEnabled), 322, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 326, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveName), 327, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 343, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(NeonLightFlashTime), 344, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerBatteryChargingEnabled), 322, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerBatteryFastChargingEnabled), 322, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerLostFunctionStateRecoverEnabled), 322, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsPowerLostSpeedRecoverEnabled), 322, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerBatteryChargingOffset), 345, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerLostBatteryTimeout), 346, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(PowerLostDataTimeout), 347, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsRadioEnabled), 322, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsRailcomChannel1AutoOffEnabled), 28, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(IsRailcomChannel1Enabled), 28, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IsRailcomChannel2Enabled), 28, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IsRailcomEnabled), 29, eConfigurationVariableType.Bit3),
            new DecoderSetting(nameof(IsRailcomPlusEnabled), 28, eConfigurationVariableType.Bit7),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 348, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailComLocomotiveName), 349, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 365, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 366, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSelectrixEnabled), 367, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1PositionsSwapped), 367, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByConnectorStateEnabled), 367, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByDccAnalogChannelEnabled), 367, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo1ValueByRailComConsumptionEnabled), 367, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1MappedToConnector), 368, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1MappedToFunctionKey), 369, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1PositionA), 370, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1PositionB), 371, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1Speed), 372, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1ValueByDccAnalogChannel), 373, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo1ValueByRailComConsumption), 374, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2PositionsSwapped), 367, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByConnectorStateEnabled), 367, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByDccAnalogChannelEnabled), 367, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo2ValueByRailComConsumptionEnabled), 375, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2MappedToConnector), 376, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2MappedToFunctionKey), 377, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2PositionA), 378, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2PositionB), 379, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2Speed), 380, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2ValueByDccAnalogChannel), 381, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo2ValueByRailComConsumption), 382, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo3PositionsSwapped), 375, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo3ValueByConnectorStateEnabled), 375, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo3ValueByDccAnalogChannelEnabled), 375, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo3ValueByRailComConsumptionEnabled), 375, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3MappedToConnector), 383, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3MappedToFunctionKey), 384, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3PositionA), 385, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3PositionB), 386, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3Speed), 387, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3ValueByDccAnalogChannel), 388, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo3ValueByRailComConsumption), 389, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo4PositionsSwapped), 375, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo4ValueByConnectorStateEnabled), 375, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo4ValueByDccAnalogChannelEnabled), 375, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo4ValueByRailComConsumptionEnabled), 390, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4MappedToConnector), 391, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4MappedToFunctionKey), 392, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4PositionA), 393, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4PositionB), 394, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4Speed), 395, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4ValueByDccAnalogChannel), 396, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo4ValueByRailComConsumption), 397, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo5PositionsSwapped), 390, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo5ValueByConnectorStateEnabled), 390, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo5ValueByDccAnalogChannelEnabled), 390, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo5ValueByRailComConsumptionEnabled), 390, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5MappedToConnector), 398, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5MappedToFunctionKey), 399, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5PositionA), 400, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5PositionB), 401, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5Speed), 402, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5ValueByDccAnalogChannel), 403, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo5ValueByRailComConsumption), 404, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo6PositionsSwapped), 390, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo6ValueByConnectorStateEnabled), 390, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo6ValueByDccAnalogChannelEnabled), 390, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsServo6ValueByRailComConsumptionEnabled), 405, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6MappedToConnector), 406, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6MappedToFunctionKey), 407, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6PositionA), 408, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6PositionB), 409, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6Speed), 410, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6ValueByDccAnalogChannel), 411, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(Servo6ValueByRailComConsumption), 412, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 405, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 413, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 414, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 415, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 416, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 417, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundDuckingAttack), 418, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundDuckingRelease), 419, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundNoiseGateAttack), 420, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundNoiseGateRelease), 421, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundNoiseGateThresholdClose), 422, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundNoiseGateThresholdOpen), 423, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedBrakeNoise), 424, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedCurveSqueal), 425, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep1), 426, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep10), 427, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep11), 428, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep12), 429, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep13), 430, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep14), 431, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep15), 432, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep16), 433, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep17), 434, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep18), 435, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep19), 436, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep2), 437, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep20), 438, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep21), 439, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep22), 440, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep23), 441, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep24), 442, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep25), 443, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep26), 444, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep27), 445, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep28), 446, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep29), 447, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep3), 448, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep30), 449, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep31), 450, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep32), 451, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep33), 452, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep34), 453, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep35), 454, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep36), 455, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep37), 456, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep38), 457, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep39), 458, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep4), 459, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep40), 460, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep5), 461, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep6), 462, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep7), 463, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep8), 464, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSpeedStep9), 465, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing1), 466, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing2), 467, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing3), 468, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing4), 469, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing5), 470, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing6), 471, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing7), 472, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing8), 473, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FunctionKeyForVolumeControl), 474, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 405, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep1), 475, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep2), 476, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep3), 477, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 405, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 405, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 405, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 405, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 405, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 478, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 478, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(MaxVolumeDefault), 479, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountCylinders), 480, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountGears), 481, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeDefault), 482, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeMute), 483, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiEvaluateStateHold), 478, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiEvaluateStateSlow), 478, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiEvaluateStateStop), 478, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiEvaluateStateWait), 478, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup1), 478, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup2), 478, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup3), 484, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup4), 484, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup5), 484, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup6), 484, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup7), 484, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup8), 484, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup9), 484, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendLoad), 484, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendSpeedActual), 485, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSusiProtocolSendSpeedTarget), 485, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiProtocolClockSpeed), 486, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiProtocolDelayPackets), 487, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiProtocolDelayTransmission), 488, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiProtocolTimeoutResponse), 489, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiStateReadInterval), 490, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SusiStopFunctionImplementation), 491, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogAuxiliaryCurrent), 492, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogEngineCurrent), 493, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogTemperature), 494, eConfigurationVariableType.Byte, page: 8, bank: 0));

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
        public byte AutoOffEffectSpeed { get => Settings[nameof(AutoOffEffectSpeed)].GetByte(Decoder); set { Settings[nameof(AutoOffEffectSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte AutoOffEffectTime { get => Settings[nameof(AutoOffEffectTime)].GetByte(Decoder); set { Settings[nameof(AutoOffEffectTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator1OffTime { get => Settings[nameof(BlinkGenerator1OffTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator1OffTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator1OnTime { get => Settings[nameof(BlinkGenerator1OnTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator1OnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator2OffTime { get => Settings[nameof(BlinkGenerator2OffTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator2OffTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator2OnTime { get => Settings[nameof(BlinkGenerator2OnTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator2OnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator3OffTime { get => Settings[nameof(BlinkGenerator3OffTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator3OffTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator3OnTime { get => Settings[nameof(BlinkGenerator3OnTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator3OnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator4OffTime { get => Settings[nameof(BlinkGenerator4OffTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator4OffTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte BlinkGenerator4OnTime { get => Settings[nameof(BlinkGenerator4OnTime)].GetByte(Decoder); set { Settings[nameof(BlinkGenerator4OnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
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
        public byte ControlTheoryDampingWhenSlipping { get => Settings[nameof(ControlTheoryDampingWhenSlipping)].GetByte(Decoder); set { Settings[nameof(ControlTheoryDampingWhenSlipping)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryMeasurementOffsetMotorBEMF { get => Settings[nameof(ControlTheoryMeasurementOffsetMotorBEMF)].GetByte(Decoder); set { Settings[nameof(ControlTheoryMeasurementOffsetMotorBEMF)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryMinimumPwmPacketLength { get => Settings[nameof(ControlTheoryMinimumPwmPacketLength)].GetByte(Decoder); set { Settings[nameof(ControlTheoryMinimumPwmPacketLength)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryMotorType { get => Settings[nameof(ControlTheoryMotorType)].GetByte(Decoder); set { Settings[nameof(ControlTheoryMotorType)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryOffsetFastPushDown { get => Settings[nameof(ControlTheoryOffsetFastPushDown)].GetByte(Decoder); set { Settings[nameof(ControlTheoryOffsetFastPushDown)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryProportionalFallingLimitAnalog { get => Settings[nameof(ControlTheoryProportionalFallingLimitAnalog)].GetByte(Decoder); set { Settings[nameof(ControlTheoryProportionalFallingLimitAnalog)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryProportionalFallingLimitDigital { get => Settings[nameof(ControlTheoryProportionalFallingLimitDigital)].GetByte(Decoder); set { Settings[nameof(ControlTheoryProportionalFallingLimitDigital)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryProportionalRisingLimitAnalog { get => Settings[nameof(ControlTheoryProportionalRisingLimitAnalog)].GetByte(Decoder); set { Settings[nameof(ControlTheoryProportionalRisingLimitAnalog)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ControlTheoryProportionalRisingLimitDigital { get => Settings[nameof(ControlTheoryProportionalRisingLimitDigital)].GetByte(Decoder); set { Settings[nameof(ControlTheoryProportionalRisingLimitDigital)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryControlPackageWidth { get => Settings[nameof(IsControlTheoryControlPackageWidth)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryControlPackageWidth)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryDisableMotor { get => Settings[nameof(IsControlTheoryDisableMotor)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryDisableMotor)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryIsMinMaxAdaptivEnabled { get => Settings[nameof(IsControlTheoryIsMinMaxAdaptivEnabled)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryIsMinMaxAdaptivEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsControlTheoryKPeriod { get => Settings[nameof(IsControlTheoryKPeriod)].GetBool(Decoder); set { Settings[nameof(IsControlTheoryKPeriod)].SetBool(Decoder, value); OnPropertyChanged(); } }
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
        public bool NceAcceptDcc28StopAtDcc128Mode { get => Settings[nameof(NceAcceptDcc28StopAtDcc128Mode)].GetBool(Decoder); set { Settings[nameof(NceAcceptDcc28StopAtDcc128Mode)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool NceDccLegacyCommandRegistrymodeAndPagedMode { get => Settings[nameof(NceDccLegacyCommandRegistrymodeAndPagedMode)].GetBool(Decoder); set { Settings[nameof(NceDccLegacyCommandRegistrymodeAndPagedMode)].SetBool(Decoder, value); OnPropertyChanged(); } }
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
        public bool CanFunctionKeyEventTrigger1Enabled => true;
        public IFunctionKey FunctionKeyEventTrigger1FunctionKey { get => GetFunctionKey(Settings[nameof(FunctionKeyEventTrigger1FunctionKey)].GetByte(Decoder)); set { Settings[nameof(FunctionKeyEventTrigger1FunctionKey)].SetByte(Decoder, value?.Number ?? 255); OnPropertyChanged(); } }
        public bool HasFunctionKeyEventTrigger1 => true;
        public bool IsFunctionKeyEventTrigger1Enabled { get => Settings[nameof(IsFunctionKeyEventTrigger1Enabled)].GetBool(Decoder); set { Settings[nameof(IsFunctionKeyEventTrigger1Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsHluBrakeEnabled { get => Settings[nameof(IsHluBrakeEnabled)].GetBool(Decoder); set { Settings[nameof(IsHluBrakeEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsLoadControlEnabled { get => Settings[nameof(IsLoadControlEnabled)].GetBool(Decoder); set { Settings[nameof(IsLoadControlEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlConfiguration { get => Settings[nameof(LoadControlConfiguration)].GetByte(Decoder); set { Settings[nameof(LoadControlConfiguration)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlPeakLoadThreshold { get => Settings[nameof(LoadControlPeakLoadThreshold)].GetByte(Decoder); set { Settings[nameof(LoadControlPeakLoadThreshold)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlPeakLoadTime { get => Settings[nameof(LoadControlPeakLoadTime)].GetByte(Decoder); set { Settings[nameof(LoadControlPeakLoadTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlSensitivityGradient { get => Settings[nameof(LoadControlSensitivityGradient)].GetByte(Decoder); set { Settings[nameof(LoadControlSensitivityGradient)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlZeroHysteresis { get => Settings[nameof(LoadControlZeroHysteresis)].GetByte(Decoder); set { Settings[nameof(LoadControlZeroHysteresis)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlZeroOffsetFast { get => Settings[nameof(LoadControlZeroOffsetFast)].GetByte(Decoder); set { Settings[nameof(LoadControlZeroOffsetFast)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte LoadControlZeroOffsetSlow { get => Settings[nameof(LoadControlZeroOffsetSlow)].GetByte(Decoder); set { Settings[nameof(LoadControlZeroOffsetSlow)].SetByte(Decoder, value); OnPropertyChanged(); } }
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
        public bool IsRadioEnabled { get => Settings[nameof(IsRadioEnabled)].GetBool(Decoder); set { Settings[nameof(IsRadioEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel1AutoOffEnabled { get => Settings[nameof(IsRailcomChannel1AutoOffEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel1AutoOffEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel1Enabled { get => Settings[nameof(IsRailcomChannel1Enabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel1Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomChannel2Enabled { get => Settings[nameof(IsRailcomChannel2Enabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomChannel2Enabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomEnabled { get => Settings[nameof(IsRailcomEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsRailcomPlusEnabled { get => Settings[nameof(IsRailcomPlusEnabled)].GetBool(Decoder); set { Settings[nameof(IsRailcomPlusEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte RailComLocomotiveIcon { get => Settings[nameof(RailComLocomotiveIcon)].GetByte(Decoder); set { Settings[nameof(RailComLocomotiveIcon)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public string RailComLocomotiveName { get => Settings[nameof(RailComLocomotiveName)].GetText(Decoder); set { Settings[nameof(RailComLocomotiveName)].SetText(Decoder, value); OnPropertyChanged(); } }
        public eEsuLocoType RailComLocomotiveType { get => (eEsuLocoType)Settings[nameof(RailComLocomotiveType)].GetByte(Decoder); set { Settings[nameof(RailComLocomotiveType)].SetByte(Decoder, (byte)value); OnPropertyChanged(); } }
        public byte RailcomRealSpeedFactor { get => Settings[nameof(RailcomRealSpeedFactor)].GetByte(Decoder); set { Settings[nameof(RailcomRealSpeedFactor)].SetByte(Decoder, value); OnPropertyChanged(); } }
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
        public bool HasServo3MappedToConnector => true;
        public bool IsServo3PositionsSwapped { get => Settings[nameof(IsServo3PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo3PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo3ValueByConnectorStateEnabled { get => Settings[nameof(IsServo3ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo3ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo3ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo3ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo3ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo3ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo3ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo3ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo3MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo3MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo3MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo3MappedToFunctionKey { get => Settings[nameof(Servo3MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo3MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo3PositionA { get => Settings[nameof(Servo3PositionA)].GetByte(Decoder); set { Settings[nameof(Servo3PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo3PositionB { get => Settings[nameof(Servo3PositionB)].GetByte(Decoder); set { Settings[nameof(Servo3PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo3Speed { get => Settings[nameof(Servo3Speed)].GetByte(Decoder); set { Settings[nameof(Servo3Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo3ValueByDccAnalogChannel { get => Settings[nameof(Servo3ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo3ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo3ValueByRailComConsumption { get => Settings[nameof(Servo3ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo3ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasServo4MappedToConnector => true;
        public bool IsServo4PositionsSwapped { get => Settings[nameof(IsServo4PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo4PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo4ValueByConnectorStateEnabled { get => Settings[nameof(IsServo4ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo4ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo4ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo4ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo4ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo4ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo4ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo4ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo4MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo4MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo4MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo4MappedToFunctionKey { get => Settings[nameof(Servo4MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo4MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo4PositionA { get => Settings[nameof(Servo4PositionA)].GetByte(Decoder); set { Settings[nameof(Servo4PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo4PositionB { get => Settings[nameof(Servo4PositionB)].GetByte(Decoder); set { Settings[nameof(Servo4PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo4Speed { get => Settings[nameof(Servo4Speed)].GetByte(Decoder); set { Settings[nameof(Servo4Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo4ValueByDccAnalogChannel { get => Settings[nameof(Servo4ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo4ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo4ValueByRailComConsumption { get => Settings[nameof(Servo4ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo4ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasServo5MappedToConnector => true;
        public bool IsServo5PositionsSwapped { get => Settings[nameof(IsServo5PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo5PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo5ValueByConnectorStateEnabled { get => Settings[nameof(IsServo5ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo5ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo5ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo5ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo5ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo5ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo5ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo5ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo5MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo5MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo5MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo5MappedToFunctionKey { get => Settings[nameof(Servo5MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo5MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo5PositionA { get => Settings[nameof(Servo5PositionA)].GetByte(Decoder); set { Settings[nameof(Servo5PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo5PositionB { get => Settings[nameof(Servo5PositionB)].GetByte(Decoder); set { Settings[nameof(Servo5PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo5Speed { get => Settings[nameof(Servo5Speed)].GetByte(Decoder); set { Settings[nameof(Servo5Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo5ValueByDccAnalogChannel { get => Settings[nameof(Servo5ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo5ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo5ValueByRailComConsumption { get => Settings[nameof(Servo5ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo5ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasServo6MappedToConnector => true;
        public bool IsServo6PositionsSwapped { get => Settings[nameof(IsServo6PositionsSwapped)].GetBool(Decoder); set { Settings[nameof(IsServo6PositionsSwapped)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo6ValueByConnectorStateEnabled { get => Settings[nameof(IsServo6ValueByConnectorStateEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo6ValueByConnectorStateEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo6ValueByDccAnalogChannelEnabled { get => Settings[nameof(IsServo6ValueByDccAnalogChannelEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo6ValueByDccAnalogChannelEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsServo6ValueByRailComConsumptionEnabled { get => Settings[nameof(IsServo6ValueByRailComConsumptionEnabled)].GetBool(Decoder); set { Settings[nameof(IsServo6ValueByRailComConsumptionEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public eConnectorName Servo6MappedToConnector { get => (eConnectorPhysical)Settings[nameof(Servo6MappedToConnector)].GetByte(Decoder); set { Settings[nameof(Servo6MappedToConnector)].SetByte(Decoder, (byte)(value?.Value ?? 0)); OnPropertyChanged(); } }
        public byte Servo6MappedToFunctionKey { get => Settings[nameof(Servo6MappedToFunctionKey)].GetByte(Decoder); set { Settings[nameof(Servo6MappedToFunctionKey)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo6PositionA { get => Settings[nameof(Servo6PositionA)].GetByte(Decoder); set { Settings[nameof(Servo6PositionA)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo6PositionB { get => Settings[nameof(Servo6PositionB)].GetByte(Decoder); set { Settings[nameof(Servo6PositionB)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo6Speed { get => Settings[nameof(Servo6Speed)].GetByte(Decoder); set { Settings[nameof(Servo6Speed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo6ValueByDccAnalogChannel { get => Settings[nameof(Servo6ValueByDccAnalogChannel)].GetByte(Decoder); set { Settings[nameof(Servo6ValueByDccAnalogChannel)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte Servo6ValueByRailComConsumption { get => Settings[nameof(Servo6ValueByRailComConsumption)].GetByte(Decoder); set { Settings[nameof(Servo6ValueByRailComConsumption)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsShuntingTangoEnabled { get => Settings[nameof(IsShuntingTangoEnabled)].GetBool(Decoder); set { Settings[nameof(IsShuntingTangoEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoSpeed { get => Settings[nameof(ShuntingTangoSpeed)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePull { get => Settings[nameof(ShuntingTangoTimePull)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePull)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullConnect { get => Settings[nameof(ShuntingTangoTimePullConnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullConnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullDisconnect { get => Settings[nameof(ShuntingTangoTimePullDisconnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullDisconnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePush { get => Settings[nameof(ShuntingTangoTimePush)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePush)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundDuckingAttack { get => Settings[nameof(SoundDuckingAttack)].GetByte(Decoder); set { Settings[nameof(SoundDuckingAttack)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundDuckingRelease { get => Settings[nameof(SoundDuckingRelease)].GetByte(Decoder); set { Settings[nameof(SoundDuckingRelease)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundNoiseGateAttack { get => Settings[nameof(SoundNoiseGateAttack)].GetByte(Decoder); set { Settings[nameof(SoundNoiseGateAttack)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundNoiseGateRelease { get => Settings[nameof(SoundNoiseGateRelease)].GetByte(Decoder); set { Settings[nameof(SoundNoiseGateRelease)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundNoiseGateThresholdClose { get => Settings[nameof(SoundNoiseGateThresholdClose)].GetByte(Decoder); set { Settings[nameof(SoundNoiseGateThresholdClose)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundNoiseGateThresholdOpen { get => Settings[nameof(SoundNoiseGateThresholdOpen)].GetByte(Decoder); set { Settings[nameof(SoundNoiseGateThresholdOpen)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedBrakeNoise { get => Settings[nameof(SoundSpeedBrakeNoise)].GetByte(Decoder); set { Settings[nameof(SoundSpeedBrakeNoise)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedCurveSqueal { get => Settings[nameof(SoundSpeedCurveSqueal)].GetByte(Decoder); set { Settings[nameof(SoundSpeedCurveSqueal)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep1 { get => Settings[nameof(SoundSpeedStep1)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep1)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep10 { get => Settings[nameof(SoundSpeedStep10)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep10)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep11 { get => Settings[nameof(SoundSpeedStep11)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep11)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep12 { get => Settings[nameof(SoundSpeedStep12)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep12)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep13 { get => Settings[nameof(SoundSpeedStep13)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep13)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep14 { get => Settings[nameof(SoundSpeedStep14)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep14)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep15 { get => Settings[nameof(SoundSpeedStep15)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep15)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep16 { get => Settings[nameof(SoundSpeedStep16)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep16)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep17 { get => Settings[nameof(SoundSpeedStep17)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep17)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep18 { get => Settings[nameof(SoundSpeedStep18)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep18)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep19 { get => Settings[nameof(SoundSpeedStep19)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep19)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep2 { get => Settings[nameof(SoundSpeedStep2)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep20 { get => Settings[nameof(SoundSpeedStep20)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep20)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep21 { get => Settings[nameof(SoundSpeedStep21)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep21)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep22 { get => Settings[nameof(SoundSpeedStep22)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep22)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep23 { get => Settings[nameof(SoundSpeedStep23)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep23)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep24 { get => Settings[nameof(SoundSpeedStep24)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep24)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep25 { get => Settings[nameof(SoundSpeedStep25)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep25)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep26 { get => Settings[nameof(SoundSpeedStep26)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep26)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep27 { get => Settings[nameof(SoundSpeedStep27)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep27)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep28 { get => Settings[nameof(SoundSpeedStep28)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep28)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep29 { get => Settings[nameof(SoundSpeedStep29)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep29)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep3 { get => Settings[nameof(SoundSpeedStep3)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep30 { get => Settings[nameof(SoundSpeedStep30)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep30)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep31 { get => Settings[nameof(SoundSpeedStep31)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep31)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep32 { get => Settings[nameof(SoundSpeedStep32)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep32)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep33 { get => Settings[nameof(SoundSpeedStep33)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep33)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep34 { get => Settings[nameof(SoundSpeedStep34)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep34)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep35 { get => Settings[nameof(SoundSpeedStep35)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep35)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep36 { get => Settings[nameof(SoundSpeedStep36)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep36)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep37 { get => Settings[nameof(SoundSpeedStep37)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep37)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep38 { get => Settings[nameof(SoundSpeedStep38)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep38)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep39 { get => Settings[nameof(SoundSpeedStep39)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep39)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep4 { get => Settings[nameof(SoundSpeedStep4)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep4)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep40 { get => Settings[nameof(SoundSpeedStep40)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep40)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep5 { get => Settings[nameof(SoundSpeedStep5)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep5)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep6 { get => Settings[nameof(SoundSpeedStep6)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep6)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep7 { get => Settings[nameof(SoundSpeedStep7)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep7)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep8 { get => Settings[nameof(SoundSpeedStep8)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep8)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSpeedStep9 { get => Settings[nameof(SoundSpeedStep9)].GetByte(Decoder); set { Settings[nameof(SoundSpeedStep9)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing1 { get => Settings[nameof(SoundStageAlternativeProcessing1)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing1)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing2 { get => Settings[nameof(SoundStageAlternativeProcessing2)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing3 { get => Settings[nameof(SoundStageAlternativeProcessing3)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing4 { get => Settings[nameof(SoundStageAlternativeProcessing4)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing4)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing5 { get => Settings[nameof(SoundStageAlternativeProcessing5)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing5)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing6 { get => Settings[nameof(SoundStageAlternativeProcessing6)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing6)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing7 { get => Settings[nameof(SoundStageAlternativeProcessing7)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing7)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundStageAlternativeProcessing8 { get => Settings[nameof(SoundStageAlternativeProcessing8)].GetByte(Decoder); set { Settings[nameof(SoundStageAlternativeProcessing8)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public IFunctionKey FunctionKeyForVolumeControl { get => GetFunctionKey(Settings[nameof(FunctionKeyForVolumeControl)].GetByte(Decoder)); set { Settings[nameof(FunctionKeyForVolumeControl)].SetByte(Decoder, value?.Number ?? 255); OnPropertyChanged(); } }
        public bool HasVolumeControlByPotentiometer => true;
        public bool IsVolumeControlByPotentiometer { get => Settings[nameof(IsVolumeControlByPotentiometer)].GetBool(Decoder); set { Settings[nameof(IsVolumeControlByPotentiometer)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep1 { get => Settings[nameof(VolumeControlStep1)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep1)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep2 { get => Settings[nameof(VolumeControlStep2)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep3 { get => Settings[nameof(VolumeControlStep3)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasSound => true;
        public bool IsSoundSettingCouplingEnabled { get => Settings[nameof(IsSoundSettingCouplingEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingCouplingEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveHoldEnabled { get => Settings[nameof(IsSoundSettingDriveHoldEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveHoldEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Settings[nameof(IsSoundSettingDriveLockAnalogEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveLockAnalogEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockEnabled { get => Settings[nameof(IsSoundSettingDriveLockEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveLockEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveSlowEnabled { get => Settings[nameof(IsSoundSettingDriveSlowEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveSlowEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveStopEnabled { get => Settings[nameof(IsSoundSettingDriveStopEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveStopEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingUseWheelSensor { get => Settings[nameof(IsSoundSettingUseWheelSensor)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingUseWheelSensor)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte MaxVolumeDefault { get => Settings[nameof(MaxVolumeDefault)].GetByte(Decoder); set { Settings[nameof(MaxVolumeDefault)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSettingsCountCylinders { get => Settings[nameof(SoundSettingsCountCylinders)].GetByte(Decoder); set { Settings[nameof(SoundSettingsCountCylinders)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSettingsCountGears { get => Settings[nameof(SoundSettingsCountGears)].GetByte(Decoder); set { Settings[nameof(SoundSettingsCountGears)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeDefault { get => Settings[nameof(VolumeDefault)].GetByte(Decoder); set { Settings[nameof(VolumeDefault)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeMute { get => Settings[nameof(VolumeMute)].GetByte(Decoder); set { Settings[nameof(VolumeMute)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiEvaluateStateHold { get => Settings[nameof(IsSusiEvaluateStateHold)].GetBool(Decoder); set { Settings[nameof(IsSusiEvaluateStateHold)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiEvaluateStateSlow { get => Settings[nameof(IsSusiEvaluateStateSlow)].GetBool(Decoder); set { Settings[nameof(IsSusiEvaluateStateSlow)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiEvaluateStateStop { get => Settings[nameof(IsSusiEvaluateStateStop)].GetBool(Decoder); set { Settings[nameof(IsSusiEvaluateStateStop)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiEvaluateStateWait { get => Settings[nameof(IsSusiEvaluateStateWait)].GetBool(Decoder); set { Settings[nameof(IsSusiEvaluateStateWait)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup1 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup1)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup1)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup2 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup2)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup2)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup3 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup3)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup3)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup4 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup4)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup4)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup5 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup5)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup5)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup6 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup6)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup6)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup7 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup7)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup7)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup8 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup8)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup8)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendFunctionGroup9 { get => Settings[nameof(IsSusiProtocolSendFunctionGroup9)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendFunctionGroup9)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendLoad { get => Settings[nameof(IsSusiProtocolSendLoad)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendLoad)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendSpeedActual { get => Settings[nameof(IsSusiProtocolSendSpeedActual)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendSpeedActual)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSusiProtocolSendSpeedTarget { get => Settings[nameof(IsSusiProtocolSendSpeedTarget)].GetBool(Decoder); set { Settings[nameof(IsSusiProtocolSendSpeedTarget)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte SusiProtocolClockSpeed { get => Settings[nameof(SusiProtocolClockSpeed)].GetByte(Decoder); set { Settings[nameof(SusiProtocolClockSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SusiProtocolDelayPackets { get => Settings[nameof(SusiProtocolDelayPackets)].GetByte(Decoder); set { Settings[nameof(SusiProtocolDelayPackets)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SusiProtocolDelayTransmission { get => Settings[nameof(SusiProtocolDelayTransmission)].GetByte(Decoder); set { Settings[nameof(SusiProtocolDelayTransmission)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SusiProtocolTimeoutResponse { get => Settings[nameof(SusiProtocolTimeoutResponse)].GetByte(Decoder); set { Settings[nameof(SusiProtocolTimeoutResponse)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SusiStateReadInterval { get => Settings[nameof(SusiStateReadInterval)].GetByte(Decoder); set { Settings[nameof(SusiStateReadInterval)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SusiStopFunctionImplementation { get => Settings[nameof(SusiStopFunctionImplementation)].GetByte(Decoder); set { Settings[nameof(SusiStopFunctionImplementation)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasWatchdog => true;
        public byte WatchdogAuxiliaryCurrent { get => Settings[nameof(WatchdogAuxiliaryCurrent)].GetByte(Decoder); set { Settings[nameof(WatchdogAuxiliaryCurrent)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte WatchdogEngineCurrent { get => Settings[nameof(WatchdogEngineCurrent)].GetByte(Decoder); set { Settings[nameof(WatchdogEngineCurrent)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte WatchdogTemperature { get => Settings[nameof(WatchdogTemperature)].GetByte(Decoder); set { Settings[nameof(WatchdogTemperature)].SetByte(Decoder, value); OnPropertyChanged(); } }
    }
}
