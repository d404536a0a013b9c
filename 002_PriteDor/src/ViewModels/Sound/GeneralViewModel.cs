using BrilaTor.Translation;
using PriteDor.Interfaces.Project;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// The general sound settings: volumes, when the sound plays, gears and cylinders.
    /// </summary>
    public class GeneralViewModel : BaseViewModel
    {
        public GeneralViewModel(object currentObject)
        {
            Sounds = (ISounds)currentObject;
            Title = Translation.GetTranslation("menu.soundGeneral");
        }

        public ISounds Sounds { get; }

        public byte VolumeDefault { get => Sounds.VolumeDefault; set { Sounds.VolumeDefault = value; OnPropertyChanged(); } }
        public byte MaxVolumeDefault { get => Sounds.MaxVolumeDefault; set { Sounds.MaxVolumeDefault = value; OnPropertyChanged(); } }
        public byte VolumeMute { get => Sounds.VolumeMute; set { Sounds.VolumeMute = value; OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockEnabled { get => Sounds.IsSoundSettingDriveLockEnabled; set { Sounds.IsSoundSettingDriveLockEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingDriveStopEnabled { get => Sounds.IsSoundSettingDriveStopEnabled; set { Sounds.IsSoundSettingDriveStopEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingDriveHoldEnabled { get => Sounds.IsSoundSettingDriveHoldEnabled; set { Sounds.IsSoundSettingDriveHoldEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingDriveSlowEnabled { get => Sounds.IsSoundSettingDriveSlowEnabled; set { Sounds.IsSoundSettingDriveSlowEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingDriveLockAnalogEnabled { get => Sounds.IsSoundSettingDriveLockAnalogEnabled; set { Sounds.IsSoundSettingDriveLockAnalogEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingCouplingEnabled { get => Sounds.IsSoundSettingCouplingEnabled; set { Sounds.IsSoundSettingCouplingEnabled = value; OnPropertyChanged(); } }
        public bool IsSoundSettingUseWheelSensor { get => Sounds.IsSoundSettingUseWheelSensor; set { Sounds.IsSoundSettingUseWheelSensor = value; OnPropertyChanged(); } }
        public byte SoundSettingsCountGears { get => Sounds.SoundSettingsCountGears; set { Sounds.SoundSettingsCountGears = value; OnPropertyChanged(); } }
        public byte SoundSettingsCountCylinders { get => Sounds.SoundSettingsCountCylinders; set { Sounds.SoundSettingsCountCylinders = value; OnPropertyChanged(); } }
    }
}
