/*
 * Binds each configuration property of SolderaSmartDecoderXP5_1 to a CV slot through the static
 * Settings table, whose keys are the property names taken with nameof, plus one "ErrorLog" entry
 * that has no property. Every stored property hands its value to the inherited Get and Set without
 * passing a name. The table entry that shares the property's name records its CV number, bit
 * position, page, byte length and default. GetSetting answers from this table first and falls back
 * to the base class for any other name, while GetSettings exposes only this table. The Has and Can
 * properties are fixed capability answers that read and write no CV.
 */
using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderXP5_1
    {
        /// <summary>
        /// The CVs of the settings below: the NMRA ones the decoder classes share, CV27 for the DC
        /// brake; the others on page 8 (CV31), one flag per bit.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(DecoderSetting.Nmra,
            new DecoderSetting(nameof(AbcBrakeSpeed), 257, page: 8),
            new DecoderSetting(nameof(AbcBrakeVoltageDifference), 258, page: 8),
            new DecoderSetting(nameof(AbcUseAbv), 259, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(AbcWaitTimeOnDirectionChange), 260, page: 8),
            new DecoderSetting(nameof(IsAbcBrakeControlInDirectionEnabled), 259, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsAbcDisabledAgainstDirectionOfTravel), 259, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsAbcDisabledInDirectionOfTravel), 259, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsAbcDriveSlowAtStopTrack), 259, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsAbcEnabled), 259, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsAbcShuttleTrainControlEnabled), 259, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsAbcSlowSpeedLeftTrackPositiv), 259, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsAbcSlowSpeedRightTrackPositiv), 261, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(AutoOffEffectSpeed), 262, page: 8),
            new DecoderSetting(nameof(AutoOffEffectTime), 263, page: 8),
            new DecoderSetting(nameof(BlinkGenerator1OffTime), 264, page: 8),
            new DecoderSetting(nameof(BlinkGenerator1OnTime), 265, page: 8),
            new DecoderSetting(nameof(BlinkGenerator2OffTime), 266, page: 8),
            new DecoderSetting(nameof(BlinkGenerator2OnTime), 267, page: 8),
            new DecoderSetting(nameof(BlinkGenerator3OffTime), 268, page: 8),
            new DecoderSetting(nameof(BlinkGenerator3OnTime), 269, page: 8),
            new DecoderSetting(nameof(BlinkGenerator4OffTime), 270, page: 8),
            new DecoderSetting(nameof(BlinkGenerator4OnTime), 271, page: 8),
            new DecoderSetting(nameof(ConstantBrakingDistanceAlternativeStoppingDistance), 272, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceMaxSpeedDistance), 274, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSlowSpeedDistance), 276, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceSpeedThreshold), 278, page: 8),
            new DecoderSetting(nameof(ConstantBrakingDistanceStoppingDistance), 279, page: 8, length: 2),
            new DecoderSetting(nameof(ConstantBrakingDistanceTestFunctionKey), 281, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingAbc), 261, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDc), 261, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDcc), 261, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingDccAddress), 261, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceActivatingSpeed0), 261, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsConstantBrakingDistanceEnabled), 261, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(ControlTheoryDampingWhenSlipping), 282, page: 8),
            new DecoderSetting(nameof(ControlTheoryMeasurementOffsetMotorBEMF), 283, page: 8),
            new DecoderSetting(nameof(ControlTheoryMinimumPwmPacketLength), 284, page: 8),
            new DecoderSetting(nameof(ControlTheoryMotorType), 285, page: 8),
            new DecoderSetting(nameof(ControlTheoryOffsetFastPushDown), 286, page: 8),
            new DecoderSetting(nameof(ControlTheoryProportionalFallingLimitAnalog), 287, page: 8),
            new DecoderSetting(nameof(ControlTheoryProportionalFallingLimitDigital), 288, page: 8),
            new DecoderSetting(nameof(ControlTheoryProportionalRisingLimitAnalog), 289, page: 8),
            new DecoderSetting(nameof(ControlTheoryProportionalRisingLimitDigital), 290, page: 8),
            new DecoderSetting(nameof(IsControlTheoryControlPackageWidth), 261, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsControlTheoryDisableMotor), 291, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsControlTheoryIsMinMaxAdaptivEnabled), 291, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsControlTheoryKPeriod), 291, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(CouplingCurrentHolding), 292, page: 8),
            new DecoderSetting(nameof(CouplingPwmActivating), 293, page: 8),
            new DecoderSetting(nameof(CouplingPwmHolding), 294, page: 8),
            new DecoderSetting(nameof(CouplingRepeat), 295, page: 8),
            new DecoderSetting(nameof(CouplingTimeActivating), 296, page: 8),
            new DecoderSetting(nameof(CouplingTimeBreak), 297, page: 8),
            new DecoderSetting(nameof(CouplingTimeHolding), 298, page: 8),
            new DecoderSetting(nameof(IsCouplingInterchanged), 291, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsDcBrakeContrariwiseDirection), 27, eConfigurationVariableType.Bit4),
            new DecoderSetting(nameof(IsDcBrakeEnabled), 291, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsDcBrakeInDirection), 27, eConfigurationVariableType.Bit5),
            new DecoderSetting(nameof(NceAcceptDcc28StopAtDcc128Mode), 291, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(NceDccLegacyCommandRegistrymodeAndPagedMode), 291, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 299, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 300, page: 8),
            new DecoderSetting(nameof(DirectCurrentDirectVoltageSpeedAdjust), 291, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(DirectCurrentHysterese), 301, page: 8),
            new DecoderSetting(nameof(DirectCurrentMaximumSpeed), 302, page: 8),
            new DecoderSetting(nameof(DirectCurrentMaximumVoltage), 303, page: 8),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltage), 304, page: 8),
            new DecoderSetting(nameof(DirectCurrentMinimumVoltageSound), 305, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheck), 306, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogMaxSpeedCheckVoltage), 306, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(UseMotorControlTheoryAnalogNoSpeedCheck), 306, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 307, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 308, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 309, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 310, page: 8),
            new DecoderSetting(nameof(BlinkGeneratorSpeed), 311, page: 8),
            new DecoderSetting(nameof(FadeEffectOutTime), 312, page: 8),
            new DecoderSetting(nameof(FadeEffectTime), 313, page: 8),
            new DecoderSetting(nameof(FunctionKeyEventTrigger1FunctionKey), 314, defaultValue: 255, page: 8),
            new DecoderSetting(nameof(IsFunctionKeyEventTrigger1Enabled), 306, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsHluBrakeEnabled), 306, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsLoadControlEnabled), 306, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(LoadControlConfiguration), 315, page: 8),
            new DecoderSetting(nameof(LoadControlPeakLoadThreshold), 316, page: 8),
            new DecoderSetting(nameof(LoadControlPeakLoadTime), 317, page: 8),
            new DecoderSetting(nameof(LoadControlSensitivityGradient), 318, page: 8),
            new DecoderSetting(nameof(LoadControlZeroHysteresis), 319, page: 8),
            new DecoderSetting(nameof(LoadControlZeroOffsetFast), 320, page: 8),
            new DecoderSetting(nameof(LoadControlZeroOffsetSlow), 321, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 306, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 306, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 322, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsMotorolaEnabled), 322, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(MotorolaAddress2), 323, page: 8),
            new DecoderSetting(nameof(MotorolaAddress3), 324, page: 8),
            new DecoderSetting(nameof(MotorolaAddress4), 325, page: 8),
            new DecoderSetting(nameof(IsMfxEnabled), 322, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 326, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveName), 327, page: 8, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 343, page: 8),
            new DecoderSetting(nameof(NeonLightFlashTime), 344, page: 8),
            new DecoderSetting(nameof(IsPowerBatteryChargingEnabled), 322, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsPowerBatteryFastChargingEnabled), 322, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsPowerLostFunctionStateRecoverEnabled), 322, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsPowerLostSpeedRecoverEnabled), 322, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(PowerBatteryChargingOffset), 345, page: 8),
            new DecoderSetting(nameof(PowerLostBatteryTimeout), 346, page: 8),
            new DecoderSetting(nameof(PowerLostDataTimeout), 347, page: 8),
            new DecoderSetting(nameof(IsRadioEnabled), 322, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 348, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveName), 349, page: 8, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 365, page: 8),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 366, page: 8),
            new DecoderSetting(nameof(IsSelectrixEnabled), 367, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsServo1PositionsSwapped), 367, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByConnectorStateEnabled), 367, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByDccAnalogChannelEnabled), 367, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsServo1ValueByRailComConsumptionEnabled), 367, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(Servo1MappedToConnector), 368, page: 8),
            new DecoderSetting(nameof(Servo1MappedToFunctionKey), 369, page: 8),
            new DecoderSetting(nameof(Servo1PositionA), 370, page: 8),
            new DecoderSetting(nameof(Servo1PositionB), 371, page: 8),
            new DecoderSetting(nameof(Servo1Speed), 372, page: 8),
            new DecoderSetting(nameof(Servo1ValueByDccAnalogChannel), 373, page: 8),
            new DecoderSetting(nameof(Servo1ValueByRailComConsumption), 374, page: 8),
            new DecoderSetting(nameof(IsServo2PositionsSwapped), 367, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByConnectorStateEnabled), 367, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByDccAnalogChannelEnabled), 367, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsServo2ValueByRailComConsumptionEnabled), 375, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(Servo2MappedToConnector), 376, page: 8),
            new DecoderSetting(nameof(Servo2MappedToFunctionKey), 377, page: 8),
            new DecoderSetting(nameof(Servo2PositionA), 378, page: 8),
            new DecoderSetting(nameof(Servo2PositionB), 379, page: 8),
            new DecoderSetting(nameof(Servo2Speed), 380, page: 8),
            new DecoderSetting(nameof(Servo2ValueByDccAnalogChannel), 381, page: 8),
            new DecoderSetting(nameof(Servo2ValueByRailComConsumption), 382, page: 8),
            new DecoderSetting(nameof(IsServo3PositionsSwapped), 375, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsServo3ValueByConnectorStateEnabled), 375, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsServo3ValueByDccAnalogChannelEnabled), 375, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsServo3ValueByRailComConsumptionEnabled), 375, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(Servo3MappedToConnector), 383, page: 8),
            new DecoderSetting(nameof(Servo3MappedToFunctionKey), 384, page: 8),
            new DecoderSetting(nameof(Servo3PositionA), 385, page: 8),
            new DecoderSetting(nameof(Servo3PositionB), 386, page: 8),
            new DecoderSetting(nameof(Servo3Speed), 387, page: 8),
            new DecoderSetting(nameof(Servo3ValueByDccAnalogChannel), 388, page: 8),
            new DecoderSetting(nameof(Servo3ValueByRailComConsumption), 389, page: 8),
            new DecoderSetting(nameof(IsServo4PositionsSwapped), 375, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsServo4ValueByConnectorStateEnabled), 375, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsServo4ValueByDccAnalogChannelEnabled), 375, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsServo4ValueByRailComConsumptionEnabled), 390, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(Servo4MappedToConnector), 391, page: 8),
            new DecoderSetting(nameof(Servo4MappedToFunctionKey), 392, page: 8),
            new DecoderSetting(nameof(Servo4PositionA), 393, page: 8),
            new DecoderSetting(nameof(Servo4PositionB), 394, page: 8),
            new DecoderSetting(nameof(Servo4Speed), 395, page: 8),
            new DecoderSetting(nameof(Servo4ValueByDccAnalogChannel), 396, page: 8),
            new DecoderSetting(nameof(Servo4ValueByRailComConsumption), 397, page: 8),
            new DecoderSetting(nameof(IsServo5PositionsSwapped), 390, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsServo5ValueByConnectorStateEnabled), 390, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsServo5ValueByDccAnalogChannelEnabled), 390, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsServo5ValueByRailComConsumptionEnabled), 390, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(Servo5MappedToConnector), 398, page: 8),
            new DecoderSetting(nameof(Servo5MappedToFunctionKey), 399, page: 8),
            new DecoderSetting(nameof(Servo5PositionA), 400, page: 8),
            new DecoderSetting(nameof(Servo5PositionB), 401, page: 8),
            new DecoderSetting(nameof(Servo5Speed), 402, page: 8),
            new DecoderSetting(nameof(Servo5ValueByDccAnalogChannel), 403, page: 8),
            new DecoderSetting(nameof(Servo5ValueByRailComConsumption), 404, page: 8),
            new DecoderSetting(nameof(IsServo6PositionsSwapped), 390, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsServo6ValueByConnectorStateEnabled), 390, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsServo6ValueByDccAnalogChannelEnabled), 390, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsServo6ValueByRailComConsumptionEnabled), 405, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(Servo6MappedToConnector), 406, page: 8),
            new DecoderSetting(nameof(Servo6MappedToFunctionKey), 407, page: 8),
            new DecoderSetting(nameof(Servo6PositionA), 408, page: 8),
            new DecoderSetting(nameof(Servo6PositionB), 409, page: 8),
            new DecoderSetting(nameof(Servo6Speed), 410, page: 8),
            new DecoderSetting(nameof(Servo6ValueByDccAnalogChannel), 411, page: 8),
            new DecoderSetting(nameof(Servo6ValueByRailComConsumption), 412, page: 8),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 405, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 413, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 414, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 415, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 416, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 417, page: 8),
            new DecoderSetting(nameof(SoundDuckingAttack), 418, page: 8),
            new DecoderSetting(nameof(SoundDuckingRelease), 419, page: 8),
            new DecoderSetting(nameof(SoundNoiseGateAttack), 420, page: 8),
            new DecoderSetting(nameof(SoundNoiseGateRelease), 421, page: 8),
            new DecoderSetting(nameof(SoundNoiseGateThresholdClose), 422, page: 8),
            new DecoderSetting(nameof(SoundNoiseGateThresholdOpen), 423, page: 8),
            new DecoderSetting(nameof(SoundSpeedBrakeNoise), 424, page: 8),
            new DecoderSetting(nameof(SoundSpeedCurveSqueal), 425, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep1), 426, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep10), 427, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep11), 428, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep12), 429, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep13), 430, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep14), 431, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep15), 432, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep16), 433, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep17), 434, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep18), 435, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep19), 436, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep2), 437, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep20), 438, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep21), 439, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep22), 440, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep23), 441, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep24), 442, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep25), 443, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep26), 444, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep27), 445, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep28), 446, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep29), 447, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep3), 448, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep30), 449, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep31), 450, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep32), 451, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep33), 452, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep34), 453, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep35), 454, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep36), 455, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep37), 456, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep38), 457, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep39), 458, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep4), 459, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep40), 460, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep5), 461, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep6), 462, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep7), 463, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep8), 464, page: 8),
            new DecoderSetting(nameof(SoundSpeedStep9), 465, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing1), 466, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing2), 467, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing3), 468, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing4), 469, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing5), 470, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing6), 471, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing7), 472, page: 8),
            new DecoderSetting(nameof(SoundStageAlternativeProcessing8), 473, page: 8),
            new DecoderSetting(nameof(FunctionKeyForVolumeControl), 474, defaultValue: 255, page: 8),
            new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 405, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(VolumeControlStep1), 475, page: 8),
            new DecoderSetting(nameof(VolumeControlStep2), 476, page: 8),
            new DecoderSetting(nameof(VolumeControlStep3), 477, page: 8),
            new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 405, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 405, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 405, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 405, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 405, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 478, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 478, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(MaxVolumeDefault), 479, page: 8),
            new DecoderSetting(nameof(SoundSettingsCountCylinders), 480, page: 8),
            new DecoderSetting(nameof(SoundSettingsCountGears), 481, page: 8),
            new DecoderSetting(nameof(VolumeDefault), 482, page: 8),
            new DecoderSetting(nameof(VolumeMute), 483, page: 8),
            new DecoderSetting(nameof(IsSusiEvaluateStateHold), 478, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsSusiEvaluateStateSlow), 478, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsSusiEvaluateStateStop), 478, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsSusiEvaluateStateWait), 478, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup1), 478, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup2), 478, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup3), 484, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup4), 484, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup5), 484, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup6), 484, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup7), 484, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup8), 484, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendFunctionGroup9), 484, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendLoad), 484, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendSpeedActual), 485, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsSusiProtocolSendSpeedTarget), 485, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(SusiProtocolClockSpeed), 486, page: 8),
            new DecoderSetting(nameof(SusiProtocolDelayPackets), 487, page: 8),
            new DecoderSetting(nameof(SusiProtocolDelayTransmission), 488, page: 8),
            new DecoderSetting(nameof(SusiProtocolTimeoutResponse), 489, page: 8),
            new DecoderSetting(nameof(SusiStateReadInterval), 490, page: 8),
            new DecoderSetting(nameof(SusiStopFunctionImplementation), 491, page: 8),
            new DecoderSetting(nameof(WatchdogAuxiliaryCurrent), 492, page: 8),
            new DecoderSetting(nameof(WatchdogEngineCurrent), 493, page: 8),
            new DecoderSetting(nameof(WatchdogTemperature), 494, page: 8),
            new DecoderSetting("ErrorLog", 495, page: 8));

        /// <summary>
        /// Resolves a setting by name with this class's table taking priority: an entry here hides
        /// any base entry of the same name, and only a miss goes on to base.GetSetting. For
        /// example, IsAbcEnabled resolves here to CV 259 bit 5. IsAbcLeftTrackPositiv has no entry
        /// in the list here, so it is answered from the DecoderSetting.Nmra part of the table or
        /// else by the base.
        /// </summary>
        internal override DecoderSetting GetSetting(string name)
        {
            // Dictionary.TryGetValue throws ArgumentNullException for a null key, so a null name
            // fails here and never reaches the base lookup.
            return Settings.TryGetValue(name, out var setting) ? setting : base.GetSetting(name);
        }

        /// <summary>
        /// Enumerates only this class's table. Settings that GetSetting can reach only through
        /// base.GetSetting are not included, so iterating this yields a subset of the names
        /// GetSetting can resolve.
        /// </summary>
        internal override IEnumerable<DecoderSetting> GetSettings()
        {
            // Values is a live view over the static dictionary, not a copy, and a Dictionary
            // promises no enumeration order. Callers must not rely on the order in which the table
            // lists its entries.
            return Settings.Values;
        }

        /// <summary>
        /// A byte held in CV 257 on page 8. Like every byte property here, its range is 0 to 255,
        /// and the accessor neither clamps nor checks the value.
        /// </summary>
        public byte AbcBrakeSpeed { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 258, a separate byte from the brake speed before it.
        /// </summary>
        public byte AbcBrakeVoltageDifference { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 259, worth 1 in that byte. The next seven flags in the table fill bits 1 to
        /// 7 of the same CV, so these eight flags together make up one byte.
        /// </summary>
        public bool AbcUseAbv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 260 sits between the two bit-packed CVs 259 and 261, so the ABC flag bytes are not
        /// contiguous.
        /// </summary>
        public byte AbcWaitTimeOnDirectionChange { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 259, worth 2.
        /// </summary>
        public bool IsAbcBrakeControlInDirectionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 259, worth 4.
        /// </summary>
        public bool IsAbcDisabledAgainstDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 3 of CV 259, worth 8.
        /// </summary>
        public bool IsAbcDisabledInDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 259, worth 16.
        /// </summary>
        public bool IsAbcDriveSlowAtStopTrack { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 259. The enable flag is not bit 0, so turning it on adds 32 (0x20) to that
        /// byte: with only AbcUseAbv also set, the byte reads 33.
        /// </summary>
        public bool IsAbcEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// No entry with this name appears in the list here. GetSetting therefore resolves it from
        /// the DecoderSetting.Nmra part of the table or else from base.GetSetting, not from CV 259
        /// or 261.
        /// </summary>
        public bool IsAbcLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Like its left-track counterpart, this name has no entry in the list here and is resolved
        /// through the Nmra part or the base.
        /// </summary>
        public bool IsAbcRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV 259, worth 64.
        /// </summary>
        public bool IsAbcShuttleTrainControlEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 259, worth 128 and the last bit of that byte. Because CV 259 is full, the
        /// right-track counterpart moves on to CV 261.
        /// </summary>
        public bool IsAbcSlowSpeedLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 261. That byte also carries the six constant-braking-distance flags at bits
        /// 1 to 6 and IsControlTheoryControlPackageWidth at bit 7.
        /// </summary>
        public bool IsAbcSlowSpeedRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The auto-off speed and time are independent bytes in CVs 262 and 263.
        /// </summary>
        public byte AutoOffEffectSpeed { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 263.
        /// </summary>
        public byte AutoOffEffectTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Blink generators 1 to 4 take CVs 264 to 271, with each generator's off time first and
        /// its on time second. Generator n's off time is therefore CV 262 + 2n: for n = 3 that is
        /// CV 268, and its on time is CV 269.
        /// </summary>
        public byte BlinkGenerator1OffTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator1OnTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator2OffTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator2OnTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator3OffTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator3OnTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator4OffTime { get => Get<byte>(); set => Set(value); }
        public byte BlinkGenerator4OnTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The table gives this entry length 2, so it occupies CVs 272 and 273, and the next
        /// setting starts at 274. The ushort type allows values from 0 to 65535.
        /// </summary>
        public ushort ConstantBrakingDistanceAlternativeStoppingDistance { get => Get<ushort>(); set => Set(value); }
        /// <summary>
        /// Two bytes at CVs 274 and 275.
        /// </summary>
        public ushort ConstantBrakingDistanceMaxSpeedDistance { get => Get<ushort>(); set => Set(value); }
        /// <summary>
        /// Spans CVs 276 and 277. The single-byte speed threshold follows at 278, so the stopping
        /// distance after it starts at an odd CV, 279.
        /// </summary>
        public ushort ConstantBrakingDistanceSlowSpeedDistance { get => Get<ushort>(); set => Set(value); }
        /// <summary>
        /// A single byte at CV 278, placed between two-byte entries. Its range is 0 to 255, not the
        /// 0 to 65535 of its neighbours.
        /// </summary>
        public byte ConstantBrakingDistanceSpeedThreshold { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Two bytes at CVs 279 and 280. The test function key then takes the next free CV, 281.
        /// </summary>
        public ushort ConstantBrakingDistanceStoppingDistance { get => Get<ushort>(); set => Set(value); }
        /// <summary>
        /// Held as a raw byte in CV 281 with no default in the table. This differs from
        /// FunctionKeyEventTrigger1FunctionKey and FunctionKeyForVolumeControl, which wrap their
        /// byte in an IFunctionKey and map null to 255.
        /// </summary>
        public byte ConstantBrakingDistanceTestFunctionKey { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 1 to 5 of CV 261 hold the five activation flags in the order Abc, Dc, Dcc,
        /// DccAddress, Speed0. The enable flag follows at bit 6 of the same byte.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingAbc { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 261, worth 4.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingDc { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 3 of CV 261, worth 8.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingDcc { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 261, worth 16.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingDccAddress { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 261, worth 32. If the Abc, Dc and Speed0 activation flags are set and
        /// nothing else in CV 261 is, the byte is 2 + 4 + 32 = 38.
        /// </summary>
        public bool IsConstantBrakingDistanceActivatingSpeed0 { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV 261, worth 64. Setting it alone, with every other bit of that CV clear,
        /// gives the byte value 64.
        /// </summary>
        public bool IsConstantBrakingDistanceEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The control theory byte values run from CV 282 to CV 290 in the order the table lists
        /// them, one CV each.
        /// </summary>
        public byte ControlTheoryDampingWhenSlipping { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 283.
        /// </summary>
        public byte ControlTheoryMeasurementOffsetMotorBEMF { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryMinimumPwmPacketLength { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 285. The accessor stores the byte exactly as given, with no mapping to or from named
        /// motor types.
        /// </summary>
        public byte ControlTheoryMotorType { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryOffsetFastPushDown { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CVs 287 to 290 hold the falling and rising limits, the analog value before the digital
        /// one in each pair.
        /// </summary>
        public byte ControlTheoryProportionalFallingLimitAnalog { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryProportionalFallingLimitDigital { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryProportionalRisingLimitAnalog { get => Get<byte>(); set => Set(value); }
        public byte ControlTheoryProportionalRisingLimitDigital { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 261, the only control theory flag kept outside CV 291.
        /// </summary>
        public bool IsControlTheoryControlPackageWidth { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 291. That byte packs three control theory flags (bits 0 to 2), the coupling
        /// swap flag (bit 3), the DC brake enable (bit 4), two NCE flags (bits 5 and 6) and the
        /// direct voltage speed flag (bit 7).
        /// </summary>
        public bool IsControlTheoryDisableMotor { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 291, worth 2.
        /// </summary>
        public bool IsControlTheoryIsMinMaxAdaptivEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 291, worth 4.
        /// </summary>
        public bool IsControlTheoryKPeriod { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The coupling bytes take CVs 292 to 298 in table order: holding current, activating PWM,
        /// holding PWM, repeat, activating time, break time and holding time.
        /// </summary>
        public byte CouplingCurrentHolding { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmHolding { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 295.
        /// </summary>
        public byte CouplingRepeat { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeBreak { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 298, the last coupling byte. The energy saving lamp values continue at 299.
        /// </summary>
        public byte CouplingTimeHolding { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 3 of CV 291, worth 8. It is stored apart from the coupling byte values in CVs 292 to
        /// 298.
        /// </summary>
        public bool IsCouplingInterchanged { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 27. This is one of only two entries in the table without a page argument, so
        /// it uses whatever page DecoderSetting applies when none is given. Its enable flag lives
        /// on page 8 instead.
        /// </summary>
        public bool IsDcBrakeContrariwiseDirection { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 291 on page 8, while both DC brake direction flags sit in CV 27. One brake
        /// feature therefore spans two CVs on different pages.
        /// </summary>
        public bool IsDcBrakeEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 27, next to IsDcBrakeContrariwiseDirection at bit 4.
        /// </summary>
        public bool IsDcBrakeInDirection { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 291. NceDccLegacyCommandRegistrymodeAndPagedMode takes bit 6 beside it.
        /// </summary>
        public bool NceAcceptDcc28StopAtDcc128Mode { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV 291, worth 64.
        /// </summary>
        public bool NceDccLegacyCommandRegistrymodeAndPagedMode { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CVs 299 and 300, one byte each.
        /// </summary>
        public byte EnergySavingLampEffectBrightness { get => Get<byte>(); set => Set(value); }
        public byte EnergySavingLampEffectOnTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 291, the last bit of that byte. The direct current byte values that follow
        /// take CVs 301 to 305.
        /// </summary>
        public bool DirectCurrentDirectVoltageSpeedAdjust { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 301. DirectCurrentMaximumSpeed through DirectCurrentMinimumVoltageSound continue at
        /// CVs 302 to 305 in table order.
        /// </summary>
        public byte DirectCurrentHysterese { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMaximumSpeed { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMaximumVoltage { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 304. It is a separate byte from the sound variant at 305, so the two minimum voltages
        /// can be set independently.
        /// </summary>
        public byte DirectCurrentMinimumVoltage { get => Get<byte>(); set => Set(value); }
        public byte DirectCurrentMinimumVoltageSound { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 0 to 2 of CV 306 hold the three analog speed check flags. The same CV continues
        /// with the event trigger, HLU brake, load control and two Motorola address flags up to bit
        /// 7.
        /// </summary>
        public bool UseMotorControlTheoryAnalogMaxSpeedCheck { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 306, worth 2.
        /// </summary>
        public bool UseMotorControlTheoryAnalogMaxSpeedCheckVoltage { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 306, worth 4.
        /// </summary>
        public bool UseMotorControlTheoryAnalogNoSpeedCheck { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The second and third speed rate pairs take CVs 307 to 310, alternating acceleration and
        /// deceleration: 307 and 308 for set 2, and 309 and 310 for set 3.
        /// </summary>
        public byte SpeedRateAcceleration2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration2 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 309.
        /// </summary>
        public byte SpeedRateAcceleration3 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration3 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 311. The fade effect out time and fade effect time follow at 312 and 313.
        /// </summary>
        public byte BlinkGeneratorSpeed { get => Get<byte>(); set => Set(value); }
        public byte FadeEffectOutTime { get => Get<byte>(); set => Set(value); }
        public byte FadeEffectTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A constant capability answer with no CV behind it. It always reports true and has no
        /// setter.
        /// </summary>
        public bool CanFunctionKeyEventTrigger1Enabled => true;
        /// <summary>
        /// Backed by CV 314, whose table default is 255. The getter passes the raw byte to
        /// GetFunctionKey. The setter writes the key's Number, and a null key writes 255, the same
        /// byte as the default, so a cleared key and a never-set key store identical values.
        /// </summary>
        public IFunctionKey FunctionKeyEventTrigger1FunctionKey { get => GetFunctionKey(Get<byte>()); set => Set(value?.Number ?? 255); }
        /// <summary>
        /// Always true and read from no CV.
        /// </summary>
        public bool HasFunctionKeyEventTrigger1 => true;
        /// <summary>
        /// Bit 3 of CV 306, worth 8. It is kept apart from the key number held in CV 314.
        /// </summary>
        public bool IsFunctionKeyEventTrigger1Enabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 306, worth 16.
        /// </summary>
        public bool IsHluBrakeEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 306, worth 32. The load control byte values follow at CVs 315 to 321.
        /// </summary>
        public bool IsLoadControlEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 315, read and written as a whole raw byte. The accessor does no bit unpacking.
        /// </summary>
        public byte LoadControlConfiguration { get => Get<byte>(); set => Set(value); }
        public byte LoadControlPeakLoadThreshold { get => Get<byte>(); set => Set(value); }
        public byte LoadControlPeakLoadTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 318.
        /// </summary>
        public byte LoadControlSensitivityGradient { get => Get<byte>(); set => Set(value); }
        public byte LoadControlZeroHysteresis { get => Get<byte>(); set => Set(value); }
        public byte LoadControlZeroOffsetFast { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 321, the last load control byte. The Motorola flag CV 322 comes next.
        /// </summary>
        public byte LoadControlZeroOffsetSlow { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 6 and 7 of CV 306 hold the enables for Motorola addresses 2 and 3. The address 4
        /// enable moves on to CV 322 bit 0, and the protocol enable follows at bit 1.
        /// </summary>
        public bool IsMotorolaAddress2Enabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 306, worth 128.
        /// </summary>
        public bool IsMotorolaAddress3Enabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 322. That byte also carries IsMotorolaEnabled (bit 1), IsMfxEnabled (bit 2),
        /// four power flags (bits 3 to 6) and IsRadioEnabled (bit 7).
        /// </summary>
        public bool IsMotorolaAddress4Enabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 322, worth 2.
        /// </summary>
        public bool IsMotorolaEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Addresses 2 to 4 take CVs 323 to 325, one byte each, so each address is limited to 0 to
        /// 255.
        /// </summary>
        public byte MotorolaAddress2 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress3 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress4 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 322, worth 4.
        /// </summary>
        public bool IsMfxEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 326, directly before the name block.
        /// </summary>
        public byte MfxLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A 16-byte entry covering CVs 327 to 342, which is why NeonLightFlashCount starts at 343.
        /// The accessor itself does no encoding, padding or trimming of the string.
        /// </summary>
        public string MfxLocomotiveName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// CVs 343 and 344, directly after the locomotive name block.
        /// </summary>
        public byte NeonLightFlashCount { get => Get<byte>(); set => Set(value); }
        public byte NeonLightFlashTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The Has properties for the power features are constants with no CV and no setter. They
        /// report support even when the matching Is flags read false.
        /// </summary>
        public bool HasPowerBatteryChargingEnabled => true;
        public bool HasPowerBatteryChargingOffset => true;
        public bool HasPowerBatteryFastChargingEnabled => true;
        public bool HasPowerLostBatteryTimeout => true;
        public bool HasPowerLostDataTimeout => true;
        public bool HasPowerLostFunctionStateRecover => true;
        public bool HasPowerLostSpeedRecover => true;
        /// <summary>
        /// Bit 3 of CV 322. Fast charging is bit 4, and the two power-lost recover flags are bits 5
        /// and 6.
        /// </summary>
        public bool IsPowerBatteryChargingEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 322, worth 16.
        /// </summary>
        public bool IsPowerBatteryFastChargingEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 5 of CV 322, worth 32.
        /// </summary>
        public bool IsPowerLostFunctionStateRecoverEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV 322, worth 64.
        /// </summary>
        public bool IsPowerLostSpeedRecoverEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The three power byte values take CVs 345 to 347 in table order: charging offset, battery
        /// timeout and data timeout.
        /// </summary>
        public byte PowerBatteryChargingOffset { get => Get<byte>(); set => Set(value); }
        public byte PowerLostBatteryTimeout { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 347, the last of the power bytes.
        /// </summary>
        public byte PowerLostDataTimeout { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 322, worth 128, which fills that byte.
        /// </summary>
        public bool IsRadioEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// No entry with this name is in the list here. Like the other Railcom enable flags below,
        /// it is resolved from the DecoderSetting.Nmra part of the table or through
        /// base.GetSetting.
        /// </summary>
        public bool IsRailcomChannel1AutoOffEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel1Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel2Enabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Resolved the same way as the Railcom channel flags above, since none of the five has an
        /// entry of its own in the list here.
        /// </summary>
        public bool IsRailcomEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomPlusEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 348. The RailCom name block then fills CVs 349 to 364.
        /// </summary>
        public byte RailComLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Sixteen bytes at CVs 349 to 364, which places RailComLocomotiveType at CV 365. The
        /// accessor does no encoding or trimming of its own.
        /// </summary>
        public string RailComLocomotiveName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Converts between the enum and the byte in CV 365 with plain casts. The getter turns any
        /// stored byte into an eEsuLocoType even when no named member has that value, so an unknown
        /// type reads back as a bare number rather than failing.
        /// </summary>
        public eEsuLocoType RailComLocomotiveType { get => (eEsuLocoType)Get<byte>(); set => Set((byte)value); }
        /// <summary>
        /// CV 366.
        /// </summary>
        public byte RailcomRealSpeedFactor { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 367. Servo 1's four flags take bits 1 to 4 of the same byte, and servo 2's
        /// first three take bits 5 to 7.
        /// </summary>
        public bool IsSelectrixEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// One constant true per servo, with no backing CV and no setter.
        /// </summary>
        public bool HasServo1MappedToConnector => true;
        /// <summary>
        /// Each servo has four flags, packed in order after IsSelectrixEnabled across CVs 367, 375,
        /// 390 and 405 as if they formed one long bit run. Servo n's flags start at overall bit 1 +
        /// 4(n - 1). For servo 3 that is bit 9, which is CV 375 bit 1.
        /// </summary>
        public bool IsServo1PositionsSwapped { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 367, worth 4.
        /// </summary>
        public bool IsServo1ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 3 of CV 367, worth 8.
        /// </summary>
        public bool IsServo1ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 367, worth 16.
        /// </summary>
        public bool IsServo1ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The getter casts the byte in CV 369's neighbour CV 368 to eConnectorPhysical and returns
        /// it as eConnectorName, relying on a conversion between those two types. The setter writes
        /// the Value of the given name cast to byte, and a null name writes 0.
        /// </summary>
        public eConnectorName Servo1MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        /// <summary>
        /// CV 369, a raw function key number. Unlike the IFunctionKey properties, it has no null
        /// case and no 255 default in the table.
        /// </summary>
        public byte Servo1MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Positions A and B are separate bytes in CVs 370 and 371. They are stored apart from the
        /// swap flag at CV 367 bit 1.
        /// </summary>
        public byte Servo1PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo1PositionB { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 372.
        /// </summary>
        public byte Servo1Speed { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CVs 373 and 374 hold the analog channel value and the RailCom consumption value. Servo
        /// 1's byte values thus fill CVs 368 to 374.
        /// </summary>
        public byte Servo1ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo1ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Each later servo repeats servo 1's layout: seven byte values in consecutive CVs,
        /// starting at 368, 376, 383, 391, 398 and 406 for servos 1 to 6. Each run skips the flag
        /// CV inserted just before it.
        /// </summary>
        public bool HasServo2MappedToConnector => true;
        /// <summary>
        /// Bit 5 of CV 367, worth 32.
        /// </summary>
        public bool IsServo2PositionsSwapped { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 6 of CV 367, worth 64.
        /// </summary>
        public bool IsServo2ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 367, worth 128.
        /// </summary>
        public bool IsServo2ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 375, the one servo 2 flag that does not fit into CV 367.
        /// </summary>
        public bool IsServo2ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Uses the same cast pair as Servo1MappedToConnector, backed by CV 376. A null name stores
        /// 0.
        /// </summary>
        public eConnectorName Servo2MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        public byte Servo2MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo2PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo2PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo2Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo2ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo2ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Servo 3's flags are bits 1 to 4 of CV 375, and its bytes take CVs 383 to 389.
        /// </summary>
        public bool HasServo3MappedToConnector => true;
        /// <summary>
        /// Bit 1 of CV 375, worth 2.
        /// </summary>
        public bool IsServo3PositionsSwapped { get => Get<bool>(); set => Set(value); }
        public bool IsServo3ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo3ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 4 of CV 375, worth 16.
        /// </summary>
        public bool IsServo3ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 383, with the same cast pair as the other servo connector properties.
        /// </summary>
        public eConnectorName Servo3MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        public byte Servo3MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo3PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo3PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo3Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo3ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo3ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Servo 4's flags are split across CV 375 bits 5 to 7 and CV 390 bit 0. Its bytes are CVs
        /// 391 to 397.
        /// </summary>
        public bool HasServo4MappedToConnector => true;
        public bool IsServo4PositionsSwapped { get => Get<bool>(); set => Set(value); }
        public bool IsServo4ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo4ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 390, the first of the servo flags in that CV.
        /// </summary>
        public bool IsServo4ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 391, with a null name stored as 0.
        /// </summary>
        public eConnectorName Servo4MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        public byte Servo4MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo4PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo4PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo4Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo4ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo4ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Servo 5 uses CV 390 bits 1 to 4 for its flags and CVs 398 to 404 for its bytes.
        /// </summary>
        public bool HasServo5MappedToConnector => true;
        public bool IsServo5PositionsSwapped { get => Get<bool>(); set => Set(value); }
        public bool IsServo5ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo5ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo5ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 398.
        /// </summary>
        public eConnectorName Servo5MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        public byte Servo5MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo5PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo5PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo5Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo5ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        public byte Servo5ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Servo 6 uses CV 390 bits 5 to 7 plus CV 405 bit 0 for its flags, and CVs 406 to 412 for
        /// its bytes.
        /// </summary>
        public bool HasServo6MappedToConnector => true;
        public bool IsServo6PositionsSwapped { get => Get<bool>(); set => Set(value); }
        public bool IsServo6ValueByConnectorStateEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsServo6ValueByDccAnalogChannelEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 405, which the shunting, volume and sound flags fill out to bit 7.
        /// </summary>
        public bool IsServo6ValueByRailComConsumptionEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// CV 406.
        /// </summary>
        public eConnectorName Servo6MappedToConnector { get => (eConnectorPhysical)Get<byte>(); set => Set((byte)(value?.Value ?? 0)); }
        public byte Servo6MappedToFunctionKey { get => Get<byte>(); set => Set(value); }
        public byte Servo6PositionA { get => Get<byte>(); set => Set(value); }
        public byte Servo6PositionB { get => Get<byte>(); set => Set(value); }
        public byte Servo6Speed { get => Get<byte>(); set => Set(value); }
        public byte Servo6ValueByDccAnalogChannel { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 412, the last servo byte. The shunting tango values start at 413.
        /// </summary>
        public byte Servo6ValueByRailComConsumption { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 405, worth 2, directly after servo 6's last flag at bit 0.
        /// </summary>
        public bool IsShuntingTangoEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The shunting tango bytes take CVs 413 to 417: speed, pull time, pull connect time, pull
        /// disconnect time and push time.
        /// </summary>
        public byte ShuntingTangoSpeed { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePull { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullConnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullDisconnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePush { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The ducking and noise gate settings take CVs 418 to 423, one byte each, in table order.
        /// </summary>
        public byte SoundDuckingAttack { get => Get<byte>(); set => Set(value); }
        public byte SoundDuckingRelease { get => Get<byte>(); set => Set(value); }
        public byte SoundNoiseGateAttack { get => Get<byte>(); set => Set(value); }
        public byte SoundNoiseGateRelease { get => Get<byte>(); set => Set(value); }
        public byte SoundNoiseGateThresholdClose { get => Get<byte>(); set => Set(value); }
        public byte SoundNoiseGateThresholdOpen { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CVs 424 and 425 hold the brake noise and curve squeal speeds.
        /// </summary>
        public byte SoundSpeedBrakeNoise { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedCurveSqueal { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The sound speed steps get their CVs in the order the table lists them, and that listing
        /// is sorted as text, not by step number. Step1 is CV 426, Step10 is 427, Step19 is 436 and
        /// Step2 is 437, so a step's CV cannot be computed as 425 plus its number.
        /// </summary>
        public byte SoundSpeedStep1 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep10 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep11 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep12 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep13 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep14 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep15 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep16 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep17 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep18 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep19 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 437. The text ordering places it after Step19, and Step20 follows at 438.
        /// </summary>
        public byte SoundSpeedStep2 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep20 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep21 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep22 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep23 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep24 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep25 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep26 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep27 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep28 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep29 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 448, following Step29 at 447.
        /// </summary>
        public byte SoundSpeedStep3 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep30 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep31 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep32 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep33 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep34 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep35 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep36 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep37 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep38 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep39 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 459. Step40 at 460 comes before Step5 at 461.
        /// </summary>
        public byte SoundSpeedStep4 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep40 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep5 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep6 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep7 { get => Get<byte>(); set => Set(value); }
        public byte SoundSpeedStep8 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 465, the last speed step. The forty steps fill CVs 426 to 465 with no gaps.
        /// </summary>
        public byte SoundSpeedStep9 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The eight alternative processing stages take CVs 466 to 473 in numeric order, so stage n
        /// is CV 465 + n; stage 8, for example, is CV 473.
        /// </summary>
        public byte SoundStageAlternativeProcessing1 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing2 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing3 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing4 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing5 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing6 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing7 { get => Get<byte>(); set => Set(value); }
        public byte SoundStageAlternativeProcessing8 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Follows the same IFunctionKey pattern as FunctionKeyEventTrigger1FunctionKey, backed by
        /// CV 474 with a table default of 255. A null key writes 255.
        /// </summary>
        public IFunctionKey FunctionKeyForVolumeControl { get => GetFunctionKey(Get<byte>()); set => Set(value?.Number ?? 255); }
        /// <summary>
        /// A constant true with no backing CV.
        /// </summary>
        public bool HasVolumeControlByPotentiometer => true;
        /// <summary>
        /// Bit 2 of CV 405, worth 4.
        /// </summary>
        public bool IsVolumeControlByPotentiometer { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Volume control steps 1 to 3 take CVs 475 to 477.
        /// </summary>
        public byte VolumeControlStep1 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep2 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep3 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A constant true with no backing CV and no setter.
        /// </summary>
        public bool HasSound => true;
        /// <summary>
        /// Bits 3 to 7 of CV 405 hold the coupling, drive hold, drive lock analog, drive lock and
        /// drive slow sound flags. The drive stop flag and the wheel sensor flag move on to CV 478,
        /// bits 0 and 1.
        /// </summary>
        public bool IsSoundSettingCouplingEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveHoldEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveLockEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveSlowEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 0 of CV 478, worth 1.
        /// </summary>
        public bool IsSoundSettingDriveStopEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 478, worth 2.
        /// </summary>
        public bool IsSoundSettingUseWheelSensor { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The byte values from MaxVolumeDefault to VolumeMute take CVs 479 to 483 in table order.
        /// </summary>
        public byte MaxVolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte SoundSettingsCountCylinders { get => Get<byte>(); set => Set(value); }
        public byte SoundSettingsCountGears { get => Get<byte>(); set => Set(value); }
        public byte VolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte VolumeMute { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bits 2 to 5 of CV 478 hold the four SUSI evaluate state flags in the order Hold, Slow,
        /// Stop, Wait.
        /// </summary>
        public bool IsSusiEvaluateStateHold { get => Get<bool>(); set => Set(value); }
        public bool IsSusiEvaluateStateSlow { get => Get<bool>(); set => Set(value); }
        public bool IsSusiEvaluateStateStop { get => Get<bool>(); set => Set(value); }
        public bool IsSusiEvaluateStateWait { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Function groups 1 and 2 are bits 6 and 7 of CV 478. Groups 3 to 9 are bits 0 to 6 of CV
        /// 484, so group n for n of 3 or more is bit n - 3 of CV 484; group 7, for example, is bit
        /// 4.
        /// </summary>
        public bool IsSusiProtocolSendFunctionGroup1 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup2 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup3 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup4 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup5 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup6 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup7 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup8 { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendFunctionGroup9 { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 484, worth 128, which fills that byte.
        /// </summary>
        public bool IsSusiProtocolSendLoad { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Bits 0 and 1 of CV 485 hold the actual and target speed flags. No other bit of that CV
        /// has an entry in this table.
        /// </summary>
        public bool IsSusiProtocolSendSpeedActual { get => Get<bool>(); set => Set(value); }
        public bool IsSusiProtocolSendSpeedTarget { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The SUSI byte values take CVs 486 to 491 in table order.
        /// </summary>
        public byte SusiProtocolClockSpeed { get => Get<byte>(); set => Set(value); }
        public byte SusiProtocolDelayPackets { get => Get<byte>(); set => Set(value); }
        public byte SusiProtocolDelayTransmission { get => Get<byte>(); set => Set(value); }
        public byte SusiProtocolTimeoutResponse { get => Get<byte>(); set => Set(value); }
        public byte SusiStateReadInterval { get => Get<byte>(); set => Set(value); }
        public byte SusiStopFunctionImplementation { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A constant true with no backing CV.
        /// </summary>
        public bool HasWatchdog => true;
        /// <summary>
        /// The watchdog values take CVs 492 to 494. The table's last entry, "ErrorLog" at CV 495,
        /// has no property here and can only be reached by name through GetSetting or by
        /// enumerating GetSettings.
        /// </summary>
        public byte WatchdogAuxiliaryCurrent { get => Get<byte>(); set => Set(value); }
        public byte WatchdogEngineCurrent { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 494, the last CV tied to a property in this table.
        /// </summary>
        public byte WatchdogTemperature { get => Get<byte>(); set => Set(value); }
    }
}
