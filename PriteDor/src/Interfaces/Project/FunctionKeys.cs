/*
 * Declares the contracts for a decoder's function keys and their mappings. They cover keys with
 * per-key options, RailCom and mfx variants, a collection with lookup and creation on demand, and
 * mappings that tie switching keys, conditions and outputs together. Each mapping holds observable
 * lists for its keys and outputs, the configuration variables behind each part, and the candidates
 * a caller may choose from.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using PriteDor.Interfaces.Project.Sound;

namespace PriteDor.Interfaces.Project
{
    public interface IFunctionKey : INotifyPropertyChanged
    {
        /// <summary>
        /// Number is a read-only byte, and GetFunctionKey and AddFunctionKey take the same byte to
        /// find a key.
        /// </summary>
        byte Number { get; }
        string Name { get; set; }
        bool CanEnabledAtDirectCurrent { get; }
        bool EnabledAtDirectCurrent { get; set; }
        /// <summary>
        /// Forward and backward consist-address control are separate flags, so both, one or neither
        /// can be set.
        /// </summary>
        bool IsControlledByConsistAddress { get; set; }
        bool IsControlledByConsistAddressBackwards { get; set; }
    }

    public interface IFunctionKeys
    {
        IFunctionKey[] GetFunctionKeys();
        IFunctionKey GetFunctionKey(byte number);

        /// <summary>
        /// Returns the key with this number, creating it when the decoder supports it; null otherwise.
        /// </summary>
        IFunctionKey AddFunctionKey(byte number);
    }

    /// <summary>
    /// Marks a decoder whose function keys can be manipulated (inverted, toggled).
    /// </summary>
    public interface IFunctionKeyManipulation
    {
    }

    /// <summary>
    /// IRailcomFunction and IMfxFunction both extend IFunctionKey and each declares
    /// IsFunctionMoment, so a class implementing both with one such property serves both.
    /// </summary>
    public interface IRailcomFunction : IFunctionKey
    {
        bool HasRailcomFunction { get; }
        eFunctionType FunctionRailComType { get; set; }
        bool IsFunctionInverse { get; set; }
        bool IsFunctionMoment { get; set; }
        eFunctionIcon FunctionRailComIcon { get; set; }
    }

    public interface IMfxFunction : IFunctionKey
    {
        bool HasMfxFunction { get; }
        byte FunctionMfxIcon { get; set; }
        bool IsFunctionMoment { get; set; }
    }

    public interface IFunctionMappings
    {
        bool HasFunctionMapping { get; }
        /// <summary>
        /// IsComplexMappingSupported is read-only, while IsComplexMappingEnabled can be set.
        /// </summary>
        bool IsComplexMappingSupported { get; }
        bool IsComplexMappingEnabled { get; set; }
        IFunctionMapping[] GetFunctionMappings();
        IFunctionMapping AddFunctionMapping();
        void RemoveFunctionMapping(IFunctionMapping functionMapping);
        /// <summary>
        /// The conversion returns its bool result through a Task, so callers await it.
        /// </summary>
        Task<bool> ConvertSimpleMappingToComplexMapping();
    }

    /// <summary>
    /// One function mapping: the keys that switch it (Ons, Offs), its conditions (Driving,
    /// Direction) and the outputs it switches.
    /// </summary>
    public interface IFunctionMapping : INotifyPropertyChanged, System.IComparable<IFunctionMapping>
    {
        /// <summary>
        /// Index is read-only, and IComparable lets a list of mappings be ordered by List.Sort or
        /// similar.
        /// </summary>
        int Index { get; }
        string Name { get; set; }

        bool HasDirection { get; }
        /// <summary>
        /// Direction and Driving are nullable, so each can also hold no value besides its enum or
        /// bool values; each has a Has flag and configuration variables.
        /// </summary>
        eDirections? Direction { get; set; }
        Models.ConfigurationVariable[] DirectionCv { get; }

        bool HasDriving { get; }
        bool? Driving { get; set; }
        Models.ConfigurationVariable[] DrivingCv { get; }

        IFunctionMappingOns Ons { get; }
        Models.ConfigurationVariable[] OnsCv { get; }
        /// <summary>
        /// IsOnsMultiSelect is read-only and sits with the switching keys; Offs is gated by
        /// HasOffs, while Ons has no such flag.
        /// </summary>
        bool IsOnsMultiSelect { get; }

        bool HasOffs { get; }
        IFunctionMappingOffs Offs { get; }
        Models.ConfigurationVariable[] OffsCv { get; }

        IFunctionMappingOutsPhysical OutsPhysical { get; }
        /// <summary>
        /// Each output list has a Possible... array of candidates: connector names for physical and
        /// logical outputs, and sound slots for sound. All three share OutsCv.
        /// </summary>
        eConnectorName[] PossibleOutsPhysical { get; }
        IFunctionMappingOutsLogical OutsLogical { get; }
        eConnectorName[] PossibleOutsLogical { get; }
        IFunctionMappingOutsSound OutsSound { get; }
        ISoundslot[] PossibleOutsSound { get; }
        Models.ConfigurationVariable[] OutsCv { get; }

        IFunctionKey[] PossibleSwitchingFunctions { get; }

        /// <summary>
        /// FunctionMappingInfo is a read-only string offered only when HasFunctionMappingInfo is
        /// true.
        /// </summary>
        bool HasFunctionMappingInfo { get; }
        string FunctionMappingInfo { get; }

        /// <summary>
        /// Drops what the decoder cannot hold once all lists are filled.
        /// </summary>
        void Truncate();

        /// <summary>
        /// Clears the mapping in the decoder.
        /// </summary>
        void Remove();
    }

    /// <summary>
    /// The list interfaces combine IList with INotifyCollectionChanged so views can follow edits.
    /// GetList returns a plain array: bytes for keys and sound slots, connector names for outputs.
    /// </summary>
    public interface IFunctionMappingOns : IList<IFunctionKey>, INotifyCollectionChanged
    {
        byte[] GetList();
    }

    public interface IFunctionMappingOffs : IList<IFunctionKey>, INotifyCollectionChanged
    {
        byte[] GetList();
    }

    public interface IFunctionMappingOutsPhysical : IList<eConnectorName>, INotifyCollectionChanged
    {
        eConnectorName[] GetList();
    }

    public interface IFunctionMappingOutsLogical : IList<eConnectorName>, INotifyCollectionChanged
    {
        eConnectorName[] GetList();
    }

    public interface IFunctionMappingOutsSound : IList<ISoundslot>, INotifyCollectionChanged
    {
        byte[] GetList();
    }
}
