/*
 * Holds nested types of the function mapping block that keep a mapping's parts as observable
 * collections and flatten them into arrays. The input keys switching a mapping on or off become
 * their key numbers, physical and logical outputs become connector-name arrays, and sound outputs
 * become slot ids. A private latch lets a write step be skipped once and then allowed until it is
 * reset. Mappings sort by name. A byte enum lists the block types.
 */
using BrilaTor.Enums;
using PriteDor.Interfaces;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Sound;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;


namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderEmergency :
        BaseDecoder,
        IRailcom,
        IMfx,
        ISelectrix,
        IMM,
        ISoundDucking,
        IFirmware,
        IEngineSpeedRate2,
        IEngineSpeedRate3,
        ICoupling,
        IEnergySavingLamp,
        INeonLight,
        IFade,
        IAutoOff,
        IShuntingTango,
        IABC,
        IWatchdog,
        ISounds,
        ISoundVolumeControl,
        ILoadControl

    {
        public partial class SmartDecoderEmergencyFunctionMappingComplexBlock : IFunctionMapping
        {
            public class SmartDecoderEmergencyFunctionComplexMappingOns : ObservableCollection<IFunctionKey>, IFunctionMappingOns
            {
                /// <summary>
                /// Walks the collection in insertion order and copies each key's Number. Duplicates
                /// are kept and an empty collection yields an empty array. The array is a snapshot,
                /// so later edits to the collection do not change it.
                /// </summary>
                public byte[] GetList()
                {
                    List<byte> l = new List<byte>();
                    foreach (IFunctionKey f in this)
                    {
                        l.Add(f.Number);
                    }
                    return l.ToArray();
                }
            }
            public class SmartDecoderEmergencyFunctionComplexMappingOffs : ObservableCollection<IFunctionKey>, IFunctionMappingOffs
            {
                /// <summary>
                /// Same flattening as the on list, applied to the keys that switch the mapping off.
                /// </summary>
                public byte[] GetList()
                {
                    List<byte> l = new List<byte>();
                    foreach (IFunctionKey f in this)
                    {
                        l.Add(f.Number);
                    }
                    return l.ToArray();
                }
            }
            public class SmartDecoderEmergencyFunctionComplexMappingOutsPhysical : ObservableCollection<eConnectorName>, IFunctionMappingOutsPhysical
            {
                /// <summary>
                /// Copies the connector names as they stand, in order, into a new array detached
                /// from the collection.
                /// </summary>
                public eConnectorName[] GetList()
                {
                    List<eConnectorName> l = new List<eConnectorName>();
                    foreach (eConnectorName f in this)
                    {
                        l.Add(f);
                    }
                    return l.ToArray();
                }
            }
            public class SmartDecoderEmergencyFunctionComplexMappingOutsLogical : ObservableCollection<eConnectorName>, IFunctionMappingOutsLogical
            {
                public eConnectorName[] GetList()
                {
                    List<eConnectorName> l = new List<eConnectorName>();
                    foreach (eConnectorName f in this)
                    {
                        l.Add(f);
                    }
                    return l.ToArray();
                }
            }
            public class SmartDecoderEmergencyFunctionComplexMappingOutsSound : ObservableCollection<ISoundslot>, IFunctionMappingOutsSound
            {
                /// <summary>
                /// Sound outputs are reduced to each slot's Id byte. For example, slots with ids 3
                /// and 7 yield the array {3, 7}.
                /// </summary>
                public byte[] GetList()
                {
                    List<byte> l = new List<byte>();
                    foreach (ISoundslot f in this)
                    {
                        l.Add(f.Id);
                    }
                    return l.ToArray();
                }
            }

            /// <summary>
            /// One-shot latch: the first read of WriteNext after construction or Reset returns
            /// false and arms it, and every later read returns true until Reset is called again.
            /// </summary>
            private class ValidateTimerStatus
            {
                bool writeNext;
                internal void Reset() { writeNext = false; }
                /// <summary>
                /// Reading this property changes state, so even a read used only for inspection
                /// uses up the first false.
                /// </summary>
                internal bool WriteNext
                {
                    get
                    {
                        if (writeNext)
                            return true;
                        writeNext = true;
                        return false;
                    }
                }
            }

            /// <summary>
            /// Orders mappings by the string comparison of their names. A null other throws
            /// NullReferenceException when its Name is read.
            /// </summary>
            public int CompareTo(IFunctionMapping other)
            {
                return Name.CompareTo(other.Name);
            }
        }
        /// <summary>
        /// Backed by a byte, so each value fits in a single byte. None is zero.
        /// </summary>
        public enum eFunctionMappingComplexBlockType : byte
        {
            None = 0, AuxShort = 0x10, AuxLong = 0x20, SoundShort = 0x40, SoundLong = 0x50, AuxSound = 0x80,
        }
    }
}
