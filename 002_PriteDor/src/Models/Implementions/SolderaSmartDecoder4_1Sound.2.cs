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

        public bool HasSound => true;
        public byte VolumeDefault { get => Settings[nameof(VolumeDefault)].GetByte(Decoder); set { Settings[nameof(VolumeDefault)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte MaxVolumeDefault { get => Settings[nameof(MaxVolumeDefault)].GetByte(Decoder); set { Settings[nameof(MaxVolumeDefault)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeMute { get => Settings[nameof(VolumeMute)].GetByte(Decoder); set { Settings[nameof(VolumeMute)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockEnabled { get => Settings[nameof(IsSoundSettingDriveLockEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveLockEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveStopEnabled { get => Settings[nameof(IsSoundSettingDriveStopEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveStopEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveHoldEnabled { get => Settings[nameof(IsSoundSettingDriveHoldEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveHoldEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveSlowEnabled { get => Settings[nameof(IsSoundSettingDriveSlowEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveSlowEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Settings[nameof(IsSoundSettingDriveLockAnalogEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingDriveLockAnalogEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingCouplingEnabled { get => Settings[nameof(IsSoundSettingCouplingEnabled)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingCouplingEnabled)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public bool IsSoundSettingUseWheelSensor { get => Settings[nameof(IsSoundSettingUseWheelSensor)].GetBool(Decoder); set { Settings[nameof(IsSoundSettingUseWheelSensor)].SetBool(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSettingsCountGears { get => Settings[nameof(SoundSettingsCountGears)].GetByte(Decoder); set { Settings[nameof(SoundSettingsCountGears)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte SoundSettingsCountCylinders { get => Settings[nameof(SoundSettingsCountCylinders)].GetByte(Decoder); set { Settings[nameof(SoundSettingsCountCylinders)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep1 { get => Settings[nameof(VolumeControlStep1)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep1)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep2 { get => Settings[nameof(VolumeControlStep2)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep2)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public byte VolumeControlStep3 { get => Settings[nameof(VolumeControlStep3)].GetByte(Decoder); set { Settings[nameof(VolumeControlStep3)].SetByte(Decoder, value); OnPropertyChanged(); } }
        public bool HasVolumeControlByPotentiometer => true;
        public bool IsVolumeControlByPotentiometer { get => Settings[nameof(IsVolumeControlByPotentiometer)].GetBool(Decoder); set { Settings[nameof(IsVolumeControlByPotentiometer)].SetBool(Decoder, value); OnPropertyChanged(); } }
    }
}
