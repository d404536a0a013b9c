/*
 * Each interface is one track protocol a decoder model can speak, and almost every one starts with
 * an enable flag. DCC and the Motorola format also carry the addresses the decoder answers to.
 */
using BrilaTor.Enums;

namespace PriteDor.Interfaces.Project.Protocol
{
    public interface IDcc
    {
        bool IsDccEnabled { get; set; }
        /// <summary>
        /// This flag chooses between the byte short address and the ushort long address. The base
        /// decoder model keeps it in CV29 bit 5.
        /// </summary>
        bool HasLongDccAddress { get; set; }
        byte ShortDccAddress { get; set; }
        /// <summary>
        /// Handled as a single number here, although the base decoder model stores it as CV17 and
        /// CV18.
        /// </summary>
        ushort LongDccAddress { get; set; }
        byte ConsistAddress { get; set; }
        bool IsConsistDirectionToggled { get; set; }
        byte ProgramingLock { get; set; }
        bool IsSpeedSteps28Enabled { get; set; }
        byte DccAckPulseLength { get; set; }
        bool UseDccProgAddress3 { get; set; }
        bool DccAcceptProgramingCommandWithoutRepeat { get; set; }
    }

    /// <summary>
    /// Two extra bool flags, kept apart from IDcc, that only decoder models with these
    /// command-station options implement.
    /// </summary>
    public interface IDccCommandStationImprovments
    {
        bool NceAcceptDcc28StopAtDcc128Mode { get; set; }
        bool NceDccLegacyCommandRegistrymodeAndPagedMode { get; set; }
    }

    public interface IDirectCurrent
    {
        /// <summary>
        /// Three independent bools, so one model can enable several current modes at once.
        /// </summary>
        bool IsAlternatingCurrentEnabled { get; set; }
        bool IsDirectCurrentAutomaticSwitchEnabled { get; set; }
        bool IsDirectCurrentEnabled { get; set; }
    }

    public interface IRailcom
    {
        bool IsRailcomEnabled { get; set; }
        string RailComLocomotiveName { get; set; }
        /// <summary>
        /// The type uses the library's enum, while the icon is a plain byte.
        /// </summary>
        eEsuLocoType RailComLocomotiveType { get; set; }
        byte RailComLocomotiveIcon { get; set; }
        bool IsRailcomChannel1Enabled { get; set; }
        bool IsRailcomChannel1AutoOffEnabled { get; set; }
        bool IsRailcomChannel2Enabled { get; set; }
        bool IsRailcomPlusEnabled { get; set; }
        byte RailcomRealSpeedFactor { get; set; }
    }

    public interface IMM
    {
        bool IsMotorolaEnabled { get; set; }
        /// <summary>
        /// Three extra addresses, each paired with its own enable flag.
        /// </summary>
        byte MotorolaAddress2 { get; set; }
        bool IsMotorolaAddress2Enabled { get; set; }
        byte MotorolaAddress3 { get; set; }
        bool IsMotorolaAddress3Enabled { get; set; }
        byte MotorolaAddress4 { get; set; }
        bool IsMotorolaAddress4Enabled { get; set; }
    }

    public interface IRadio
    {
        bool IsRadioEnabled { get; set; }
    }

    public interface ISelectrix
    {
        bool IsSelectrixEnabled { get; set; }
    }

    /// <summary>
    /// Like RailCom, the mfx group carries its own locomotive name and icon byte.
    /// </summary>
    public interface IMfx
    {
        bool IsMfxEnabled { get; set; }
        string MfxLocomotiveName { get; set; }
        byte MfxLocomotiveIcon { get; set; }
    }
}
