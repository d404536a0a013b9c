using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderEmergency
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
            new DecoderSetting(nameof(CouplingCurrentHolding), 264, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmActivating), 265, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingPwmHolding), 266, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingRepeat), 267, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeActivating), 268, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeBreak), 269, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(CouplingTimeHolding), 270, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsCouplingInterchanged), 261, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 271, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 272, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 273, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 274, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 275, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 276, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectOutTime), 277, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FadeEffectTime), 278, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsLoadControlEnabled), 261, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlConfiguration), 279, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlPeakLoadThreshold), 280, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlPeakLoadTime), 281, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlSensitivityGradient), 282, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroHysteresis), 283, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroOffsetFast), 284, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(LoadControlZeroOffsetSlow), 285, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 261, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 261, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 261, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMotorolaEnabled), 261, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress2), 286, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress3), 287, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MotorolaAddress4), 288, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsMfxEnabled), 261, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 289, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(MfxLocomotiveName), 290, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 306, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(NeonLightFlashTime), 307, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsRailcomChannel1AutoOffEnabled), 28, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(IsRailcomChannel1Enabled), 28, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IsRailcomChannel2Enabled), 28, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IsRailcomEnabled), 29, eConfigurationVariableType.Bit3),
            new DecoderSetting(nameof(IsRailcomPlusEnabled), 28, eConfigurationVariableType.Bit7),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 308, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailComLocomotiveName), 309, eConfigurationVariableType.Byte, page: 8, bank: 0, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 325, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 326, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSelectrixEnabled), 327, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 327, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 328, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 329, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 330, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 331, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 332, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundDuckingAttack), 333, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundDuckingRelease), 334, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(FunctionKeyForVolumeControl), 335, eConfigurationVariableType.Byte, defaultValue: 255, page: 8, bank: 0),
            new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 327, eConfigurationVariableType.Bit2, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep1), 336, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep2), 337, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep3), 338, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 327, eConfigurationVariableType.Bit3, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 327, eConfigurationVariableType.Bit4, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 327, eConfigurationVariableType.Bit5, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 327, eConfigurationVariableType.Bit6, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 327, eConfigurationVariableType.Bit7, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 339, eConfigurationVariableType.Bit0, page: 8, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 339, eConfigurationVariableType.Bit1, page: 8, bank: 0),
            new DecoderSetting(nameof(MaxVolumeDefault), 340, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountCylinders), 341, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountGears), 342, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeDefault), 343, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(VolumeMute), 344, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogAuxiliaryCurrent), 345, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogEngineCurrent), 346, eConfigurationVariableType.Byte, page: 8, bank: 0),
            new DecoderSetting(nameof(WatchdogTemperature), 347, eConfigurationVariableType.Byte, page: 8, bank: 0));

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
        public byte CouplingCurrentHolding { get => Settings[nameof(CouplingCurrentHolding)].GetByte(Decoder); set { Settings[nameof(CouplingCurrentHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingPwmActivating { get => Settings[nameof(CouplingPwmActivating)].GetByte(Decoder); set { Settings[nameof(CouplingPwmActivating)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingPwmHolding { get => Settings[nameof(CouplingPwmHolding)].GetByte(Decoder); set { Settings[nameof(CouplingPwmHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingRepeat { get => Settings[nameof(CouplingRepeat)].GetByte(Decoder); set { Settings[nameof(CouplingRepeat)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeActivating { get => Settings[nameof(CouplingTimeActivating)].GetByte(Decoder); set { Settings[nameof(CouplingTimeActivating)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeBreak { get => Settings[nameof(CouplingTimeBreak)].GetByte(Decoder); set { Settings[nameof(CouplingTimeBreak)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte CouplingTimeHolding { get => Settings[nameof(CouplingTimeHolding)].GetByte(Decoder); set { Settings[nameof(CouplingTimeHolding)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsCouplingInterchanged { get => Settings[nameof(IsCouplingInterchanged)].GetBool(Decoder); set { Settings[nameof(IsCouplingInterchanged)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte EnergySavingLampEffectBrightness { get => Settings[nameof(EnergySavingLampEffectBrightness)].GetByte(Decoder); set { Settings[nameof(EnergySavingLampEffectBrightness)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte EnergySavingLampEffectOnTime { get => Settings[nameof(EnergySavingLampEffectOnTime)].GetByte(Decoder); set { Settings[nameof(EnergySavingLampEffectOnTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateAcceleration2 { get => Settings[nameof(SpeedRateAcceleration2)].GetByte(Decoder); set { Settings[nameof(SpeedRateAcceleration2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateDeceleration2 { get => Settings[nameof(SpeedRateDeceleration2)].GetByte(Decoder); set { Settings[nameof(SpeedRateDeceleration2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateAcceleration3 { get => Settings[nameof(SpeedRateAcceleration3)].GetByte(Decoder); set { Settings[nameof(SpeedRateAcceleration3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SpeedRateDeceleration3 { get => Settings[nameof(SpeedRateDeceleration3)].GetByte(Decoder); set { Settings[nameof(SpeedRateDeceleration3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FadeEffectOutTime { get => Settings[nameof(FadeEffectOutTime)].GetByte(Decoder); set { Settings[nameof(FadeEffectOutTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte FadeEffectTime { get => Settings[nameof(FadeEffectTime)].GetByte(Decoder); set { Settings[nameof(FadeEffectTime)].SetByte(Decoder, value); OnPropertyChanged(); } }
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
        public bool IsShuntingTangoEnabled { get => Settings[nameof(IsShuntingTangoEnabled)].GetBool(Decoder); set { Settings[nameof(IsShuntingTangoEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoSpeed { get => Settings[nameof(ShuntingTangoSpeed)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoSpeed)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePull { get => Settings[nameof(ShuntingTangoTimePull)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePull)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullConnect { get => Settings[nameof(ShuntingTangoTimePullConnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullConnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePullDisconnect { get => Settings[nameof(ShuntingTangoTimePullDisconnect)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePullDisconnect)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte ShuntingTangoTimePush { get => Settings[nameof(ShuntingTangoTimePush)].GetByte(Decoder); set { Settings[nameof(ShuntingTangoTimePush)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundDuckingAttack { get => Settings[nameof(SoundDuckingAttack)].GetByte(Decoder); set { Settings[nameof(SoundDuckingAttack)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundDuckingRelease { get => Settings[nameof(SoundDuckingRelease)].GetByte(Decoder); set { Settings[nameof(SoundDuckingRelease)].SetByte(Decoder, value); OnPropertyChanged(); } }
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
        public bool HasWatchdog => true;
        public byte WatchdogAuxiliaryCurrent { get => Settings[nameof(WatchdogAuxiliaryCurrent)].GetByte(Decoder); set { Settings[nameof(WatchdogAuxiliaryCurrent)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte WatchdogEngineCurrent { get => Settings[nameof(WatchdogEngineCurrent)].GetByte(Decoder); set { Settings[nameof(WatchdogEngineCurrent)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte WatchdogTemperature { get => Settings[nameof(WatchdogTemperature)].GetByte(Decoder); set { Settings[nameof(WatchdogTemperature)].SetByte(Decoder, value); OnPropertyChanged(); } }
    }
}
