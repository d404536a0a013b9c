/*
 * Describes the sound side of a decoder project: the sound files and slots it holds, and the
 * groups of byte settings that shape playback. Several groups are minimum/maximum or
 * attack/release pairs that a view edits together. Two groups tie a feature to a function key
 * through IFunctionKey. Only a sound file does work of its own: Play is asynchronous and can be
 * cancelled. Everything else is data that a decoder model implements.
 */
using System.Threading;
using System.Threading.Tasks;

namespace PriteDor.Interfaces.Project.Sound
{
    public interface ISoundslot
    {
        /// <summary>
        /// A slot exposes nothing beyond its byte id.
        /// </summary>
        byte Id { get; }
    }

    public interface ISoundfile
    {
        /// <summary>
        /// The Id can only be read, while Name and the raw Data bytes can be replaced.
        /// </summary>
        byte Id { get; }
        string Name { get; set; }
        byte[] Data { get; set; }
        /// <summary>
        /// The token lets a caller stop playback; the Task completes when Play ends.
        /// </summary>
        Task Play(CancellationToken cancellationToken);
    }

    public interface ISoundFader
    {
        /// <summary>
        /// Assigns the function key that works the sound fader.
        /// </summary>
        IFunctionKey FunctionKeyForSoundFader { get; set; }
    }

    public interface ISoundVolumeControl
    {
        /// <summary>
        /// Besides the function key there are three byte volume steps. A potentiometer can be used
        /// only when the read-only Has... flag is true.
        /// </summary>
        IFunctionKey FunctionKeyForVolumeControl { get; set; }
        byte VolumeControlStep1 { get; set; }
        byte VolumeControlStep2 { get; set; }
        byte VolumeControlStep3 { get; set; }
        bool HasVolumeControlByPotentiometer { get; }
        bool IsVolumeControlByPotentiometer { get; set; }
    }

    public interface ISoundPitch
    {
        /// <summary>
        /// Like the other minimum/maximum pairs below, the two bytes are set separately.
        /// </summary>
        byte SoundPitchMinimum { get; set; }
        byte SoundPitchMaximum { get; set; }
    }

    public interface ISoundRandomizer
    {
        byte SoundRandomizerMinimum { get; set; }
        byte SoundRandomizerMaximum { get; set; }
    }

    public interface ISoundTrigger
    {
        /// <summary>
        /// Offset and gain are separate byte values for the sound trigger.
        /// </summary>
        byte SoundTriggerOffset { get; set; }
        byte SoundTriggerGain { get; set; }
    }

    public interface ISoundVolume
    {
        byte SoundVolumeMinimum { get; set; }
        byte SoundVolumeMaximum { get; set; }
    }

    public interface ISoundStageAlternativeProcessing
    {
        /// <summary>
        /// Eight numbered byte settings for alternative processing of sound stages.
        /// </summary>
        byte SoundStageAlternativeProcessing1 { get; set; }
        byte SoundStageAlternativeProcessing2 { get; set; }
        byte SoundStageAlternativeProcessing3 { get; set; }
        byte SoundStageAlternativeProcessing4 { get; set; }
        byte SoundStageAlternativeProcessing5 { get; set; }
        byte SoundStageAlternativeProcessing6 { get; set; }
        byte SoundStageAlternativeProcessing7 { get; set; }
        byte SoundStageAlternativeProcessing8 { get; set; }
    }

    public interface ISoundNoiseGate
    {
        /// <summary>
        /// Attack and release times, then separate thresholds for closing and opening the gate.
        /// </summary>
        byte SoundNoiseGateAttack { get; set; }
        byte SoundNoiseGateRelease { get; set; }
        byte SoundNoiseGateThresholdClose { get; set; }
        byte SoundNoiseGateThresholdOpen { get; set; }
    }

    public interface ISoundDucking
    {
        /// <summary>
        /// Only attack and release; ducking has no thresholds of its own.
        /// </summary>
        byte SoundDuckingAttack { get; set; }
        byte SoundDuckingRelease { get; set; }
    }

    public interface ISoundSpeedStep
    {
        /// <summary>
        /// Forty sound speed steps. They are separate from the 28 engine speed steps in
        /// IEngineBase.
        /// </summary>
        byte SoundSpeedStep1 { get; set; }
        byte SoundSpeedStep2 { get; set; }
        byte SoundSpeedStep3 { get; set; }
        byte SoundSpeedStep4 { get; set; }
        byte SoundSpeedStep5 { get; set; }
        byte SoundSpeedStep6 { get; set; }
        byte SoundSpeedStep7 { get; set; }
        byte SoundSpeedStep8 { get; set; }
        byte SoundSpeedStep9 { get; set; }
        byte SoundSpeedStep10 { get; set; }
        byte SoundSpeedStep11 { get; set; }
        byte SoundSpeedStep12 { get; set; }
        byte SoundSpeedStep13 { get; set; }
        byte SoundSpeedStep14 { get; set; }
        byte SoundSpeedStep15 { get; set; }
        byte SoundSpeedStep16 { get; set; }
        byte SoundSpeedStep17 { get; set; }
        byte SoundSpeedStep18 { get; set; }
        byte SoundSpeedStep19 { get; set; }
        byte SoundSpeedStep20 { get; set; }
        byte SoundSpeedStep21 { get; set; }
        byte SoundSpeedStep22 { get; set; }
        byte SoundSpeedStep23 { get; set; }
        byte SoundSpeedStep24 { get; set; }
        byte SoundSpeedStep25 { get; set; }
        byte SoundSpeedStep26 { get; set; }
        byte SoundSpeedStep27 { get; set; }
        byte SoundSpeedStep28 { get; set; }
        byte SoundSpeedStep29 { get; set; }
        byte SoundSpeedStep30 { get; set; }
        byte SoundSpeedStep31 { get; set; }
        byte SoundSpeedStep32 { get; set; }
        byte SoundSpeedStep33 { get; set; }
        byte SoundSpeedStep34 { get; set; }
        byte SoundSpeedStep35 { get; set; }
        byte SoundSpeedStep36 { get; set; }
        byte SoundSpeedStep37 { get; set; }
        byte SoundSpeedStep38 { get; set; }
        byte SoundSpeedStep39 { get; set; }
        byte SoundSpeedStep40 { get; set; }
        /// <summary>
        /// The curve squeal and brake noise settings follow the speed steps in the same group.
        /// </summary>
        byte SoundSpeedCurveSqueal { get; set; }
        byte SoundSpeedBrakeNoise { get; set; }
    }

    public interface ILoadControl
    {
        /// <summary>
        /// An enable flag, then byte values for offsets, hysteresis, sensitivity, peak-load
        /// threshold and time, and a configuration byte.
        /// </summary>
        bool IsLoadControlEnabled { get; set; }
        byte LoadControlZeroOffsetSlow { get; set; }
        byte LoadControlZeroOffsetFast { get; set; }
        byte LoadControlZeroHysteresis { get; set; }
        byte LoadControlSensitivityGradient { get; set; }
        byte LoadControlPeakLoadThreshold { get; set; }
        byte LoadControlPeakLoadTime { get; set; }
        byte LoadControlConfiguration { get; set; }
    }
}
