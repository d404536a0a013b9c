/*
 * Binds the general sound settings to the open object. Every property reads straight from
 * CurrentObject viewed as ISounds and writes through the inherited Set, so the object stays the
 * only store and nothing is cached here.
 */
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The general sound settings: volumes, when the sound plays, gears and cylinders.
    /// </summary>
    public class GeneralViewModel : SoundSettingsViewModel
    {
        public GeneralViewModel(object currentObject) : base(currentObject, "menu.soundGeneral")
        {
        }

        /// <summary>
        /// The cast runs on every access. CurrentObject must implement ISounds, or each getter and
        /// setter throws InvalidCastException.
        /// </summary>
        private ISounds Sounds => (ISounds)CurrentObject;

        /// <summary>
        /// Each setter wraps its assignment in a lambda and hands it to Set, which decides how the
        /// value reaches the object. Each getter returns the object's current value, including
        /// changes made elsewhere.
        /// </summary>
        public byte VolumeDefault { get => Sounds.VolumeDefault; set => Set(() => Sounds.VolumeDefault = value); }
        public byte MaxVolumeDefault { get => Sounds.MaxVolumeDefault; set => Set(() => Sounds.MaxVolumeDefault = value); }
        public byte VolumeMute { get => Sounds.VolumeMute; set => Set(() => Sounds.VolumeMute = value); }
        public bool IsSoundSettingDriveLockEnabled { get => Sounds.IsSoundSettingDriveLockEnabled; set => Set(() => Sounds.IsSoundSettingDriveLockEnabled = value); }
        public bool IsSoundSettingDriveStopEnabled { get => Sounds.IsSoundSettingDriveStopEnabled; set => Set(() => Sounds.IsSoundSettingDriveStopEnabled = value); }
        public bool IsSoundSettingDriveHoldEnabled { get => Sounds.IsSoundSettingDriveHoldEnabled; set => Set(() => Sounds.IsSoundSettingDriveHoldEnabled = value); }
        public bool IsSoundSettingDriveSlowEnabled { get => Sounds.IsSoundSettingDriveSlowEnabled; set => Set(() => Sounds.IsSoundSettingDriveSlowEnabled = value); }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Sounds.IsSoundSettingDriveLockAnalogEnabled; set => Set(() => Sounds.IsSoundSettingDriveLockAnalogEnabled = value); }
        public bool IsSoundSettingCouplingEnabled { get => Sounds.IsSoundSettingCouplingEnabled; set => Set(() => Sounds.IsSoundSettingCouplingEnabled = value); }
        public bool IsSoundSettingUseWheelSensor { get => Sounds.IsSoundSettingUseWheelSensor; set => Set(() => Sounds.IsSoundSettingUseWheelSensor = value); }
        public byte SoundSettingsCountGears { get => Sounds.SoundSettingsCountGears; set => Set(() => Sounds.SoundSettingsCountGears = value); }
        public byte SoundSettingsCountCylinders { get => Sounds.SoundSettingsCountCylinders; set => Set(() => Sounds.SoundSettingsCountCylinders = value); }
    }
}
