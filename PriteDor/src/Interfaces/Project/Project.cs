/*
 * Declares the settings a decoder project exposes, split by feature so each decoder model
 * implements only the groups it supports. Most settings are plain byte or bool properties that a
 * view reads and writes. Where a feature may be absent, a read-only Has... flag comes with it, and
 * callers check that flag before using the paired value. Methods that work with the file, the
 * decoder or its firmware return Tasks and are meant to be awaited. Lists such as Intellimatic
 * programs and sound files are handed out as arrays.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using BrilaTor.Models.Abstracts;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Interfaces.Project
{
    /// <summary>
    /// HasFileSaveState is read-only and FileSaveState can be set. OnFileSaveCommand returns a
    /// Task, so a caller awaits the save before going on.
    /// </summary>
    public interface IProject
    {
        bool HasFileSaveState { get; }
        bool FileSaveState { get; set; }
        Task OnFileSaveCommand();
    }

    /// <summary>
    /// The article number is free text. The version is one byte, which limits it to 0 to 255.
    /// </summary>
    public interface IProjectInformation
    {
        string SolderaArticleNumber { get; set; }
        byte SolderaArticleVersion { get; set; }
    }

    /// <summary>
    /// A decoder being edited: changed settings are held until they are stored.
    /// </summary>
    public interface IDecoder : INotifyPropertyChanged
    {
        /// <summary>
        /// HasStoreChangesState can only be read, while StoreChangesState can also be assigned.
        /// </summary>
        bool HasStoreChangesState { get; }
        bool StoreChangesState { get; set; }
        Task OnStoreChangesCommand();
        /// <summary>
        /// A separate event besides the PropertyChanged the interface inherits, so a listener can
        /// follow the store state without filtering property names.
        /// </summary>
        event EventHandler StoreChangesStateChanged;
    }

    /// <summary>
    /// Marks an object that can be printed as a decoder sheet.
    /// </summary>
    public interface IPrint
    {
    }

    /// <summary>
    /// The CVs of a decoder: its own, a project's decoder's, or those of the decoder on a
    /// station's track.
    /// </summary>
    public interface IConfigurationVariables
    {
        /// <summary>
        /// Decoder exposes the library's iDecoder behind these CVs.
        /// </summary>
        iDecoder Decoder { get; }
        /// <summary>
        /// Takes no argument naming a CV, so it resets the changed state as a whole.
        /// </summary>
        void ResetChangedConfigurationVariablesState();
    }

    /// <summary>
    /// The value is read-only here, so nothing that holds an ISimulation can change the simulation
    /// speed through it.
    /// </summary>
    public interface ISimulation
    {
        byte SimulationSpeedCurrent { get; }
    }

    /// <summary>
    /// Every engine setting is one byte or one bit. The base decoder model maps them onto CVs, with
    /// SpeedStep1 to SpeedStep28 going to CV67 to CV94.
    /// </summary>
    public interface IEngineBase
    {
        bool IsEngineDirectionToggled { get; set; }
        byte EngineVoltageMinimum { get; set; }
        byte EngineVoltageMedium { get; set; }
        byte EngineVoltageMaximum { get; set; }
        byte SpeedRateAcceleration { get; set; }
        byte SpeedRateDeceleration { get; set; }
        byte SpeedAdjustAcceleration { get; set; }
        byte SpeedAdjustDeceleration { get; set; }
        byte SpeedTrimForward { get; set; }
        byte SpeedTrimReverse { get; set; }
        byte WaitTimeOnDirectionChange { get; set; }
        /// <summary>
        /// A byte selector, separate from the on/off flag below that the base decoder model keeps
        /// in CV29 bit 4.
        /// </summary>
        byte UsedInternalSpeedCharacteristics { get; set; }
        bool UseExtendedSpeedCharacteristics { get; set; }
        byte SpeedStep1 { get; set; }
        byte SpeedStep2 { get; set; }
        byte SpeedStep3 { get; set; }
        byte SpeedStep4 { get; set; }
        byte SpeedStep5 { get; set; }
        byte SpeedStep6 { get; set; }
        byte SpeedStep7 { get; set; }
        byte SpeedStep8 { get; set; }
        byte SpeedStep9 { get; set; }
        byte SpeedStep10 { get; set; }
        byte SpeedStep11 { get; set; }
        byte SpeedStep12 { get; set; }
        byte SpeedStep13 { get; set; }
        byte SpeedStep14 { get; set; }
        byte SpeedStep15 { get; set; }
        byte SpeedStep16 { get; set; }
        byte SpeedStep17 { get; set; }
        byte SpeedStep18 { get; set; }
        byte SpeedStep19 { get; set; }
        byte SpeedStep20 { get; set; }
        byte SpeedStep21 { get; set; }
        byte SpeedStep22 { get; set; }
        byte SpeedStep23 { get; set; }
        byte SpeedStep24 { get; set; }
        byte SpeedStep25 { get; set; }
        byte SpeedStep26 { get; set; }
        byte SpeedStep27 { get; set; }
        byte SpeedStep28 { get; set; }
    }

    public interface IIntellimatic
    {
        /// <summary>
        /// Read-only support flag; IsIntellimaticEnabled and the programs only matter when it is
        /// true.
        /// </summary>
        bool HasIntellimatic { get; }
        bool IsIntellimaticEnabled { get; set; }
        /// <summary>
        /// Returns a whole array at once rather than one program by index.
        /// </summary>
        IIntellimaticProgram[] GetIntellimaticPrograms();
    }

    /// <summary>
    /// One program of the Intellimatic: its lines in order.
    /// </summary>
    public interface IIntellimaticProgram
    {
        /// <summary>
        /// A byte number, so at most 256 programs can be told apart.
        /// </summary>
        byte Number { get; }
        /// <summary>
        /// The lines in order; each line carries its own Number as well.
        /// </summary>
        IIntellimaticProgramLine[] Lines { get; }
    }

    /// <summary>
    /// One line of an Intellimatic program: one instruction byte.
    /// </summary>
    public interface IIntellimaticProgramLine : INotifyPropertyChanged
    {
        byte Number { get; }
        /// <summary>
        /// The one settable member of a line. Through INotifyPropertyChanged an editor can see each
        /// edit of it.
        /// </summary>
        byte Value { get; set; }
    }

    /// <summary>
    /// Every power feature pairs a read-only Has... flag with its setting. A model without the
    /// feature reports false there, and the setting should then be left alone.
    /// </summary>
    public interface IPowerManagement
    {
        bool HasPowerLostSpeedRecover { get; }
        bool IsPowerLostSpeedRecoverEnabled { get; set; }
        bool HasPowerLostFunctionStateRecover { get; }
        bool IsPowerLostFunctionStateRecoverEnabled { get; set; }
        bool HasPowerLostDataTimeout { get; }
        byte PowerLostDataTimeout { get; set; }
        bool HasPowerLostBatteryTimeout { get; }
        byte PowerLostBatteryTimeout { get; set; }
        bool HasPowerBatteryChargingOffset { get; }
        byte PowerBatteryChargingOffset { get; set; }
        bool HasPowerBatteryChargingEnabled { get; }
        bool IsPowerBatteryChargingEnabled { get; set; }
        bool HasPowerBatteryFastChargingEnabled { get; }
        bool IsPowerBatteryFastChargingEnabled { get; set; }
    }

    public interface IFirmware
    {
        /// <summary>
        /// The bool result lets callers skip UpdateFirmware when the check returns false.
        /// </summary>
        Task<bool> FirmwareCheckUpdate();
        /// <summary>
        /// The progress state is optional and defaults to null, so an update can run without
        /// reporting progress.
        /// </summary>
        Task<bool> UpdateFirmware(IProgressState progressState = null);
    }

    public interface ISusi
    {
        /// <summary>
        /// Four byte timing values for the SUSI link, then one send flag per data kind and per
        /// function group 1 to 9.
        /// </summary>
        byte SusiProtocolDelayPackets { get; set; }
        byte SusiProtocolDelayTransmission { get; set; }
        byte SusiProtocolTimeoutResponse { get; set; }
        byte SusiProtocolClockSpeed { get; set; }
        bool IsSusiProtocolSendSpeedTarget { get; set; }
        bool IsSusiProtocolSendSpeedActual { get; set; }
        bool IsSusiProtocolSendLoad { get; set; }
        bool IsSusiProtocolSendFunctionGroup1 { get; set; }
        bool IsSusiProtocolSendFunctionGroup2 { get; set; }
        bool IsSusiProtocolSendFunctionGroup3 { get; set; }
        bool IsSusiProtocolSendFunctionGroup4 { get; set; }
        bool IsSusiProtocolSendFunctionGroup5 { get; set; }
        bool IsSusiProtocolSendFunctionGroup6 { get; set; }
        bool IsSusiProtocolSendFunctionGroup7 { get; set; }
        bool IsSusiProtocolSendFunctionGroup8 { get; set; }
        bool IsSusiProtocolSendFunctionGroup9 { get; set; }
        /// <summary>
        /// Four separate flags, one for each state the SUSI side evaluates: wait, slow, hold and
        /// stop.
        /// </summary>
        bool IsSusiEvaluateStateWait { get; set; }
        bool IsSusiEvaluateStateSlow { get; set; }
        bool IsSusiEvaluateStateHold { get; set; }
        bool IsSusiEvaluateStateStop { get; set; }
        byte SusiStopFunctionImplementation { get; set; }
        byte SusiStateReadInterval { get; set; }
    }

    public interface ISounds
    {
        /// <summary>
        /// The only support flag in the group; the volume, sound-setting and sound-file members
        /// assume it is true.
        /// </summary>
        bool HasSound { get; }
        byte VolumeDefault { get; set; }
        byte MaxVolumeDefault { get; set; }
        byte VolumeMute { get; set; }
        bool IsSoundSettingDriveLockEnabled { get; set; }
        bool IsSoundSettingDriveStopEnabled { get; set; }
        bool IsSoundSettingDriveHoldEnabled { get; set; }
        bool IsSoundSettingDriveSlowEnabled { get; set; }
        bool IsSoundSettingDriveLockAnalogEnabled { get; set; }
        bool IsSoundSettingCouplingEnabled { get; set; }
        bool IsSoundSettingUseWheelSensor { get; set; }
        byte SoundSettingsCountGears { get; set; }
        byte SoundSettingsCountCylinders { get; set; }
        ISoundfile[] GetSoundfiles();
        /// <summary>
        /// The caller supplies the byte id, and the new sound file comes back.
        /// </summary>
        ISoundfile AddSoundfile(byte id);
        /// <summary>
        /// Slots come back separately from files, each known only by its byte Id.
        /// </summary>
        ISoundslot[] GetSoundslots();
    }
}
