/*
 * Maps the decoder's settings to configuration variables (CVs) and exposes each one as a typed
 * property. GetSetting answers a lookup by name from the Settings table first and falls back to
 * the base class. The properties read and write through the inherited Get and Set. The table
 * combines the shared NMRA entries with entries on page 8. On page 8, several booleans are packed
 * as single bits into one CV, and the two names each span sixteen consecutive CVs. The Has
 * properties are constants that tell callers this class offers sound, a watchdog and potentiometer
 * volume control.
 */
using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderEmergency
    {
        /// <summary>
        /// The CVs of the settings below: the NMRA ones the decoder classes share; the others on
        /// page 8 (CV31), one flag per bit.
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
            new DecoderSetting(nameof(CouplingCurrentHolding), 264, page: 8),
            new DecoderSetting(nameof(CouplingPwmActivating), 265, page: 8),
            new DecoderSetting(nameof(CouplingPwmHolding), 266, page: 8),
            new DecoderSetting(nameof(CouplingRepeat), 267, page: 8),
            new DecoderSetting(nameof(CouplingTimeActivating), 268, page: 8),
            new DecoderSetting(nameof(CouplingTimeBreak), 269, page: 8),
            new DecoderSetting(nameof(CouplingTimeHolding), 270, page: 8),
            new DecoderSetting(nameof(IsCouplingInterchanged), 261, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectBrightness), 271, page: 8),
            new DecoderSetting(nameof(EnergySavingLampEffectOnTime), 272, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration2), 273, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration2), 274, page: 8),
            new DecoderSetting(nameof(SpeedRateAcceleration3), 275, page: 8),
            new DecoderSetting(nameof(SpeedRateDeceleration3), 276, page: 8),
            new DecoderSetting(nameof(FadeEffectOutTime), 277, page: 8),
            new DecoderSetting(nameof(FadeEffectTime), 278, page: 8),
            new DecoderSetting(nameof(IsLoadControlEnabled), 261, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(LoadControlConfiguration), 279, page: 8),
            new DecoderSetting(nameof(LoadControlPeakLoadThreshold), 280, page: 8),
            new DecoderSetting(nameof(LoadControlPeakLoadTime), 281, page: 8),
            new DecoderSetting(nameof(LoadControlSensitivityGradient), 282, page: 8),
            new DecoderSetting(nameof(LoadControlZeroHysteresis), 283, page: 8),
            new DecoderSetting(nameof(LoadControlZeroOffsetFast), 284, page: 8),
            new DecoderSetting(nameof(LoadControlZeroOffsetSlow), 285, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress2Enabled), 261, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress3Enabled), 261, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsMotorolaAddress4Enabled), 261, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsMotorolaEnabled), 261, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(MotorolaAddress2), 286, page: 8),
            new DecoderSetting(nameof(MotorolaAddress3), 287, page: 8),
            new DecoderSetting(nameof(MotorolaAddress4), 288, page: 8),
            new DecoderSetting(nameof(IsMfxEnabled), 261, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveIcon), 289, page: 8),
            new DecoderSetting(nameof(MfxLocomotiveName), 290, page: 8, length: 16),
            new DecoderSetting(nameof(NeonLightFlashCount), 306, page: 8),
            new DecoderSetting(nameof(NeonLightFlashTime), 307, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveIcon), 308, page: 8),
            new DecoderSetting(nameof(RailComLocomotiveName), 309, page: 8, length: 16),
            new DecoderSetting(nameof(RailComLocomotiveType), 325, page: 8),
            new DecoderSetting(nameof(RailcomRealSpeedFactor), 326, page: 8),
            new DecoderSetting(nameof(IsSelectrixEnabled), 327, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsShuntingTangoEnabled), 327, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(ShuntingTangoSpeed), 328, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePull), 329, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullConnect), 330, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePullDisconnect), 331, page: 8),
            new DecoderSetting(nameof(ShuntingTangoTimePush), 332, page: 8),
            new DecoderSetting(nameof(SoundDuckingAttack), 333, page: 8),
            new DecoderSetting(nameof(SoundDuckingRelease), 334, page: 8),
            new DecoderSetting(nameof(FunctionKeyForVolumeControl), 335, defaultValue: 255, page: 8),
            new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 327, eConfigurationVariableType.Bit2, page: 8),
            new DecoderSetting(nameof(VolumeControlStep1), 336, page: 8),
            new DecoderSetting(nameof(VolumeControlStep2), 337, page: 8),
            new DecoderSetting(nameof(VolumeControlStep3), 338, page: 8),
            new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 327, eConfigurationVariableType.Bit3, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 327, eConfigurationVariableType.Bit4, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 327, eConfigurationVariableType.Bit5, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 327, eConfigurationVariableType.Bit6, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 327, eConfigurationVariableType.Bit7, page: 8),
            new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 339, eConfigurationVariableType.Bit0, page: 8),
            new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 339, eConfigurationVariableType.Bit1, page: 8),
            new DecoderSetting(nameof(MaxVolumeDefault), 340, page: 8),
            new DecoderSetting(nameof(SoundSettingsCountCylinders), 341, page: 8),
            new DecoderSetting(nameof(SoundSettingsCountGears), 342, page: 8),
            new DecoderSetting(nameof(VolumeDefault), 343, page: 8),
            new DecoderSetting(nameof(VolumeMute), 344, page: 8),
            new DecoderSetting(nameof(WatchdogAuxiliaryCurrent), 345, page: 8),
            new DecoderSetting(nameof(WatchdogEngineCurrent), 346, page: 8),
            new DecoderSetting(nameof(WatchdogTemperature), 347, page: 8));

        /// <summary>
        /// Looks the name up in this class's table and asks the base class only when the table has
        /// no entry for it. An entry here therefore wins over a base entry of the same name:
        /// "AbcBrakeSpeed" resolves to CV 257 on page 8 whatever the base class holds.
        /// </summary>
        internal override DecoderSetting GetSetting(string name)
        {
            // TryGetValue avoids an exception for names outside the table, so any name can be
            // passed on to the base lookup.
            return Settings.TryGetValue(name, out var setting) ? setting : base.GetSetting(name);
        }

        /// <summary>
        /// Byte settings like this one map to a whole CV of page 8, here CV 257. The same applies
        /// to the next entry, at CV 258.
        /// </summary>
        public byte AbcBrakeSpeed { get => Get<byte>(); set => Set(value); }
        public byte AbcBrakeVoltageDifference { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// First of the packed flags: CV 259 holds this flag in bit 0 and the ABC flags below in
        /// bits 1 to 7. This bool therefore stands for one bit, and seven other settings live in
        /// the same CV.
        /// </summary>
        public bool AbcUseAbv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// A whole byte again (CV 260), placed between the flags of CV 259 in the table.
        /// </summary>
        public byte AbcWaitTimeOnDirectionChange { get => Get<byte>(); set => Set(value); }
        public bool IsAbcBrakeControlInDirectionEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDisabledAgainstDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDisabledInDirectionOfTravel { get => Get<bool>(); set => Set(value); }
        public bool IsAbcDriveSlowAtStopTrack { get => Get<bool>(); set => Set(value); }
        public bool IsAbcEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// Unlike the slow-speed flags below, these two are not among the page-8 entries, so
        /// GetSetting resolves their names through the shared entries or the base class.
        /// </summary>
        public bool IsAbcLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        public bool IsAbcRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        public bool IsAbcShuttleTrainControlEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsAbcSlowSpeedLeftTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The ABC flags overflow CV 259 here, so this flag is bit 0 of CV 261. CV 261 goes on to
        /// hold the coupling, load-control, Motorola and mfx enable flags in bits 1 to 7.
        /// </summary>
        public bool IsAbcSlowSpeedRightTrackPositiv { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The auto-off effect pair uses CVs 262 and 263.
        /// </summary>
        public byte AutoOffEffectSpeed { get => Get<byte>(); set => Set(value); }
        public byte AutoOffEffectTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The coupling values take one byte each, CVs 264 to 270, in the same order as these
        /// properties.
        /// </summary>
        public byte CouplingCurrentHolding { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingPwmHolding { get => Get<byte>(); set => Set(value); }
        public byte CouplingRepeat { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeActivating { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeBreak { get => Get<byte>(); set => Set(value); }
        public byte CouplingTimeHolding { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 1 of CV 261, a separate setting from the coupling bytes above.
        /// </summary>
        public bool IsCouplingInterchanged { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The energy-saving lamp pair uses CVs 271 and 272.
        /// </summary>
        public byte EnergySavingLampEffectBrightness { get => Get<byte>(); set => Set(value); }
        public byte EnergySavingLampEffectOnTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The second and third speed-rate pairs sit in CVs 273 to 276, acceleration before
        /// deceleration in each pair.
        /// </summary>
        public byte SpeedRateAcceleration2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration2 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateAcceleration3 { get => Get<byte>(); set => Set(value); }
        public byte SpeedRateDeceleration3 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The fade pair uses CVs 277 and 278, with the out time first.
        /// </summary>
        public byte FadeEffectOutTime { get => Get<byte>(); set => Set(value); }
        public byte FadeEffectTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 2 of CV 261, while the load-control byte parameters below take CVs 279 to 285.
        /// </summary>
        public bool IsLoadControlEnabled { get => Get<bool>(); set => Set(value); }
        public byte LoadControlConfiguration { get => Get<byte>(); set => Set(value); }
        public byte LoadControlPeakLoadThreshold { get => Get<byte>(); set => Set(value); }
        public byte LoadControlPeakLoadTime { get => Get<byte>(); set => Set(value); }
        public byte LoadControlSensitivityGradient { get => Get<byte>(); set => Set(value); }
        public byte LoadControlZeroHysteresis { get => Get<byte>(); set => Set(value); }
        public byte LoadControlZeroOffsetFast { get => Get<byte>(); set => Set(value); }
        public byte LoadControlZeroOffsetSlow { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The Motorola enable flags use bits 3 to 6 of CV 261, and the three addresses use CVs 286
        /// to 288.
        /// </summary>
        public bool IsMotorolaAddress2Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaAddress3Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaAddress4Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsMotorolaEnabled { get => Get<bool>(); set => Set(value); }
        public byte MotorolaAddress2 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress3 { get => Get<byte>(); set => Set(value); }
        public byte MotorolaAddress4 { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Bit 7 of CV 261, the last bit that CV offers.
        /// </summary>
        public bool IsMfxEnabled { get => Get<bool>(); set => Set(value); }
        public byte MfxLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A string setting of length 16: it covers CVs 290 to 305, which is why the next entry,
        /// NeonLightFlashCount, starts at 306.
        /// </summary>
        public string MfxLocomotiveName { get => Get<string>(); set => Set(value); }
        public byte NeonLightFlashCount { get => Get<byte>(); set => Set(value); }
        public byte NeonLightFlashTime { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// These five flags are not among the page-8 entries either, so GetSetting resolves their
        /// names through the shared entries or base.GetSetting.
        /// </summary>
        public bool IsRailcomChannel1AutoOffEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel1Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomChannel2Enabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsRailcomPlusEnabled { get => Get<bool>(); set => Set(value); }
        public byte RailComLocomotiveIcon { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Also sixteen CVs long: CVs 309 to 324, so RailComLocomotiveType follows at 325.
        /// </summary>
        public string RailComLocomotiveName { get => Get<string>(); set => Set(value); }
        /// <summary>
        /// Stored as a plain byte in CV 325. The getter casts the byte to eEsuLocoType and the
        /// setter casts it back. A byte that names no member of the enum still passes through
        /// unchanged, since a C# enum cast does not check the value.
        /// </summary>
        public eEsuLocoType RailComLocomotiveType { get => (eEsuLocoType)Get<byte>(); set => Set((byte)value); }
        public byte RailcomRealSpeedFactor { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// CV 327 is the third packed CV: Selectrix in bit 0, shunting tango in bit 1,
        /// potentiometer volume in bit 2, and the first five sound-setting flags in bits 3 to 7.
        /// </summary>
        public bool IsSelectrixEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsShuntingTangoEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The shunting tango bytes take CVs 328 to 332.
        /// </summary>
        public byte ShuntingTangoSpeed { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePull { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullConnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePullDisconnect { get => Get<byte>(); set => Set(value); }
        public byte ShuntingTangoTimePush { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// The ducking pair uses CVs 333 and 334.
        /// </summary>
        public byte SoundDuckingAttack { get => Get<byte>(); set => Set(value); }
        public byte SoundDuckingRelease { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Stored as the key number in CV 335. A null key writes 255, which is also this entry's
        /// table default, so an untouched setting and a cleared one hold the same byte. The getter
        /// hands the stored byte, including 255, to GetFunctionKey.
        /// </summary>
        public IFunctionKey FunctionKeyForVolumeControl { get => GetFunctionKey(Get<byte>()); set => Set(value?.Number ?? 255); }
        /// <summary>
        /// A constant, so callers can always show the potentiometer flag below for this class.
        /// </summary>
        public bool HasVolumeControlByPotentiometer => true;
        public bool IsVolumeControlByPotentiometer { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The three volume steps use CVs 336 to 338.
        /// </summary>
        public byte VolumeControlStep1 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep2 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep3 { get => Get<byte>(); set => Set(value); }
        public bool HasSound => true;
        public bool IsSoundSettingCouplingEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveHoldEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveLockEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveSlowEnabled { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The sound-setting flags run past CV 327 into bits 0 and 1 of CV 339. No entry in this
        /// table uses bits 2 to 7 of CV 339.
        /// </summary>
        public bool IsSoundSettingDriveStopEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingUseWheelSensor { get => Get<bool>(); set => Set(value); }
        /// <summary>
        /// The plain sound bytes follow in CVs 340 to 344: maximum volume, cylinder count, gear
        /// count, default volume and mute.
        /// </summary>
        public byte MaxVolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte SoundSettingsCountCylinders { get => Get<byte>(); set => Set(value); }
        public byte SoundSettingsCountGears { get => Get<byte>(); set => Set(value); }
        public byte VolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte VolumeMute { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// A constant; the three watchdog bytes below are the last table entries, CVs 345 to 347.
        /// </summary>
        public bool HasWatchdog => true;
        public byte WatchdogAuxiliaryCurrent { get => Get<byte>(); set => Set(value); }
        public byte WatchdogEngineCurrent { get => Get<byte>(); set => Set(value); }
        public byte WatchdogTemperature { get => Get<byte>(); set => Set(value); }
    }
}
