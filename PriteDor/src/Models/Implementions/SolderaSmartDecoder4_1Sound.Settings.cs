/*
 * Holds the sound settings of this decoder as typed properties, next to a static table built once
 * from the sound module's setting definitions. GetSetting looks a name up in that table first and
 * asks the base class only when the table lacks it. The properties read and write their values
 * through Get and Set, and two capability flags are fixed to true.
 */
using System.Collections.Generic;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoder4_1Sound
    {
        /// <summary>
        /// The CVs of the settings below: the sound module's, with the volume control steps from CV263 on.
        /// </summary>
        private static readonly Dictionary<string, DecoderSetting> Settings = DecoderSetting.Table(SolderaSoundModul4_1.SoundSettings(263));

        /// <summary>
        /// A name present in the table always wins, so a base setting with the same name is
        /// shadowed; any other name falls through to base.GetSetting unchanged.
        /// </summary>
        internal override DecoderSetting GetSetting(string name)
        {
            return Settings.TryGetValue(name, out var setting) ? setting : base.GetSetting(name);
        }

        /// <summary>
        /// Fixed to true, so any check against it always finds sound support here.
        /// </summary>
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
        /// <summary>
        /// The capability is fixed to true, while whether the potentiometer is actually used is the
        /// stored value on the next line.
        /// </summary>
        public bool HasVolumeControlByPotentiometer => true;
        public bool IsVolumeControlByPotentiometer { get => Get<bool>(); set => Set(value); }
    }
}
