using System.Collections.Generic;
using BrilaTor.Enums;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoder4_1Sound
    {
        /// <summary>
        /// The CVs of the settings below, on page 9 (CV31), one flag per bit.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(
            new DecoderSetting(nameof(VolumeDefault), 257, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(MaxVolumeDefault), 258, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(VolumeMute), 259, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockEnabled), 260, eConfigurationVariableType.Bit0, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveStopEnabled), 260, eConfigurationVariableType.Bit1, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveHoldEnabled), 260, eConfigurationVariableType.Bit2, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveSlowEnabled), 260, eConfigurationVariableType.Bit3, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingDriveLockAnalogEnabled), 260, eConfigurationVariableType.Bit4, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingCouplingEnabled), 260, eConfigurationVariableType.Bit5, page: 9, bank: 0),
            new DecoderSetting(nameof(IsSoundSettingUseWheelSensor), 260, eConfigurationVariableType.Bit6, page: 9, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountGears), 261, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(SoundSettingsCountCylinders), 262, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep1), 263, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep2), 264, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(VolumeControlStep3), 265, eConfigurationVariableType.Byte, page: 9, bank: 0),
            new DecoderSetting(nameof(IsVolumeControlByPotentiometer), 260, eConfigurationVariableType.Bit7, page: 9, bank: 0));

        internal override DecoderSetting GetSetting(string name)
        {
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
        public byte VolumeControlStep1 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep2 { get => Get<byte>(); set => Set(value); }
        public byte VolumeControlStep3 { get => Get<byte>(); set => Set(value); }
        public bool HasVolumeControlByPotentiometer => true;
        public bool IsVolumeControlByPotentiometer { get => Get<bool>(); set => Set(value); }
    }
}
