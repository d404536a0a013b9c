/*
 * Maps each sound setting of the module to its CV, bit, page and default, and exposes the settings
 * as typed properties. The static Settings table holds the shared sound entries plus the module's
 * two function-key CVs. GetSetting looks a name up there first and falls back to the base class
 * for any name it does not hold. SoundSettings builds the shared entries, so another decoder can
 * reuse them with its volume steps at other CVs.
 */
using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSoundModul4_1
    {
        /// <summary>
        /// The CVs of the settings below, on page 9 (CV31), one flag per bit.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(SoundSettings(265),
            new DecoderSetting(nameof(FunctionKeyForSoundFader), 263, defaultValue: 255, page: 9),
            new DecoderSetting(nameof(FunctionKeyForVolumeControl), 264, defaultValue: 255, page: 9));

        /// <summary>
        /// The sound settings the module shares with the SmartDecoder 4.1 Sound, whose volume
        /// control steps start at another CV.
        /// </summary>
        internal static DecoderSetting[] SoundSettings(ushort volumeControlStep1)
        {
            // The eight flags share CV 260, one per bit from Bit0 to Bit7; the three volume steps
            // take consecutive CVs from the argument, so 265 gives 265, 266 and 267.
            return new[]
            {
                new DecoderSetting(nameof(VolumeDefault), 257, page: 9),
                new DecoderSetting(nameof(MaxVolumeDefault), 258, page: 9),
                new DecoderSetting(nameof(VolumeMute), 259, page: 9),
                new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 260, eConfigurationVariableType.Bit0, page: 9),
                new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 260, eConfigurationVariableType.Bit1, page: 9),
                new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 260, eConfigurationVariableType.Bit2, page: 9),
                new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 260, eConfigurationVariableType.Bit3, page: 9),
                new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 260, eConfigurationVariableType.Bit4, page: 9),
                new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 260, eConfigurationVariableType.Bit5, page: 9),
                new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 260, eConfigurationVariableType.Bit6, page: 9),
                new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 260, eConfigurationVariableType.Bit7, page: 9),
                new DecoderSetting(nameof(SoundSettingsCountGears), 261, page: 9),
                new DecoderSetting(nameof(SoundSettingsCountCylinders), 262, page: 9),
                new DecoderSetting(nameof(VolumeControlStep1), volumeControlStep1, page: 9),
                new DecoderSetting(nameof(VolumeControlStep2), (ushort)(volumeControlStep1 + 1), page: 9),
                new DecoderSetting(nameof(VolumeControlStep3), (ushort)(volumeControlStep1 + 2), page: 9),
            };
        }

        internal override DecoderSetting GetSetting(string name)
        {
            // Names missing from this table go to the base class, so only the sound and
            // function-key entries are resolved here.
            return Settings.TryGetValue(name, out var setting) ? setting : base.GetSetting(name);
        }

        public bool HasSound => true;
        public byte VolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte MaxVolumeDefault { get => Get<byte>(); set => Set(value); }
        public byte VolumeMute { get => Get<byte>(); set => Set(value); }
        public bool IsSoundSettingDriveLockEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveStopEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveHoldEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveSlowEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingCouplingEnabled { get => Get<bool>(); set => Set(value); }
        public bool IsSoundSettingUseWheelSensor { get => Get<bool>(); set => Set(value); }
        public byte SoundSettingsCountGears { get => Get<byte>(); set => Set(value); }
        public byte SoundSettingsCountCylinders { get => Get<byte>(); set => Set(value); }
        /// <summary>
        /// Setting null writes 255, the table's default for both key CVs; reading passes the stored
        /// byte to GetFunctionKey.
        /// </summary>
        public IFunctionKey FunctionKeyForSoundFader { get => GetFunctionKey(Get<byte>()); set => Set(value?.Number ?? 255); }
        public IFunctionKey FunctionKeyForVolumeControl { get => GetFunctionKey(Get<byte>()); set => Set(value?.Number ?? 255); }
        public byte VolumeControlStep1 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep2 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep3 { get => Get<byte>(); set => Set(value); }
        public bool HasVolumeControlByPotentiometer => true;
        /// <summary>
        /// Backed by Bit7 of CV 260, so it shares one CV with the seven drive and sensor flags
        /// above.
        /// </summary>
        public bool IsVolumeControlByPotentiometer { get => Get<bool>(); set => Set(value); }
    }
}
