/*
 * Reads and writes the decoder's complex function mapping, which lives in 64 slots of eight CVs
 * each on page 7. GetFunctionMappings scans the slots once, walking from slot 0 and stepping over
 * the second slot of each long block. It wraps every block found in a
 * SmartDecoderXP5_1FunctionMappingComplexBlock and appends the mappings that the base class holds.
 * Each block decodes its slot CVs through the per-type Layouts table, and once its collections
 * report a change it lays itself out again through Validate. IsFunctionMappingSlotUsed and
 * GetUnusedFunctionMappingSlot share the same slot walk, so a slot counts as used when a block
 * starts there or a long block spans it.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using SolderaLocoProcessor;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderXP5_1
    {
        /// <summary>
        /// The decoder holds its complex mapping in 64 slots of eight CVs.
        /// </summary>
        private const byte FunctionMappingSlotCount = 64;

        /// <summary>
        /// Blocks found in the slots on the first GetFunctionMappings call. They are kept apart
        /// from the base list and leave it only through RemoveFunctionMapping.
        /// </summary>
        private readonly List<IFunctionMapping> functionMappingsRead = new List<IFunctionMapping>();
        /// <summary>
        /// Guards the one-time scan in GetFunctionMappings. It is set before the scan runs, so a
        /// scan that throws partway through is not repeated.
        /// </summary>
        private bool isFunctionMappingRead;

        public SolderaSmartDecoderXP5_1(BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1 decoder) : base(decoder)
        {
        }

        /// <summary>
        /// The layout of a block; the high nibble of its first CV.
        /// </summary>
        public enum eFunctionMappingComplexBlockType : byte
        {
            /// <summary>
            /// The values already sit in the high nibble, so they can be or-ed with the direction
            /// bits and compared with CV0 masked by 0xF0. A nibble with no member here casts to an
            /// unnamed value, which IsLongBlock treats as a one-slot block.
            /// </summary>
            None = 0, AuxShort = 0x10, AuxLong = 0x20, ExtendedAux = 0x30, SoundShort = 0x40, SoundLong = 0x50, AuxSound = 0x80,
        }

        #region IFunctionMappings

        public override bool HasFunctionMapping => true;

        public override bool IsComplexMappingSupported => true;

        /// <summary>
        /// Complex mapping is always on for this decoder: the getter is constant and the setter
        /// discards the value.
        /// </summary>
        public override bool IsComplexMappingEnabled
        {
            get => true;
            set
            {
            }
        }

        /// <summary>
        /// The blocks in the slots, read once, and the mappings added since.
        /// </summary>
        public override IFunctionMapping[] GetFunctionMappings()
        {
            // Mappings held by the base class. Only those of this block type are checked against
            // the slots below.
            var added = base.GetFunctionMappings();
            if (!isFunctionMappingRead)
            {
                isFunctionMappingRead = true;
                // Start slots of the held blocks, so a slot that one of them already owns is not
                // wrapped a second time. A block without a slot has Index -1 and matches no slot.
                var held = added.OfType<SmartDecoderXP5_1FunctionMappingComplexBlock>().Select(block => block.Index).ToArray();
                // Walk example: slot 0 holds AuxLong, slot 2 holds AuxShort and slot 3 is empty.
                // Index 0 yields a block over slots 0 and 1, the extra increment skips slot 1,
                // index 2 yields a block, and index 3 is passed over.
                for (int index = 0; index < FunctionMappingSlotCount; index++)
                {
                    var slot = GetFunctionMappingSlot((byte)index);
                    if (slot.BlockType != eFunctionMappingComplexBlockType.None && !held.Contains(index))
                        functionMappingsRead.Add(new SmartDecoderXP5_1FunctionMappingComplexBlock(this, slot));
                    // The second slot of a long block holds a key in its first CV, not a block
                    // type. It must be skipped even when its block was skipped as held, or that
                    // key would be read as a block type.
                    if (IsLongBlock(slot.BlockType))
                        index++;
                }
            }

            // Read blocks come first, then the base ones. Each call returns a new array, so
            // changing the array leaves both lists as they are.
            return functionMappingsRead.Concat(added).ToArray();
        }

        public override void RemoveFunctionMapping(IFunctionMapping functionMapping)
        {
            // A read block is dropped from the local list and clears its own slots. Any other
            // mapping is left to the base class.
            if (functionMappingsRead.Remove(functionMapping))
                functionMapping.Remove();
            else
                base.RemoveFunctionMapping(functionMapping);
        }

        protected override IFunctionMapping CreateFunctionMapping()
        {
            // A new block has no slot yet, so its Index is -1 until slots are assigned to it.
            return new SmartDecoderXP5_1FunctionMappingComplexBlock(this);
        }

        public SmartDecoderXP5_1FunctionMappingSlot GetFunctionMappingSlot(byte index)
        {
            // Each call builds a new slot object that holds only the decoder and the index.
            // Indexes 64 and above give null.
            return index < FunctionMappingSlotCount ? new SmartDecoderXP5_1FunctionMappingSlot(this, index) : null;
        }

        /// <summary>
        /// The first free slot (with twoSlots the first of two free slots in a row); null when full.
        /// </summary>
        public SmartDecoderXP5_1FunctionMappingSlot GetUnusedFunctionMappingSlot(bool twoSlots)
        {
            // With twoSlots the last start tried is 62, so index + 1 never passes 63.
            for (byte index = 0; index < FunctionMappingSlotCount - (twoSlots ? 1 : 0); index++)
            {
                // Each check walks from slot 0, so a call can cost up to 64 walks. An index inside
                // a long block counts as used.
                if (!IsFunctionMappingSlotUsed(index) && (!twoSlots || !IsFunctionMappingSlotUsed((byte)(index + 1))))
                    return GetFunctionMappingSlot(index);
            }
            // Null when no slot, or no pair of adjacent slots, is free.
            return null;
        }

        /// <summary>
        /// Blocks are read from slot 0 on: a long block (AuxLong, SoundLong, AuxSound) also takes
        /// the slot after it, whose first CV then holds a key rather than a block type.
        /// </summary>
        internal bool IsFunctionMappingSlotUsed(byte index)
        {
            int slot = 0;
            // The walk steps from block start to block start: a long block moves it two slots on,
            // anything else, empty slots included, one slot.
            while (slot < index)
                slot += IsLongBlock(GetFunctionMappingSlot((byte)slot).BlockType) ? 2 : 1;
            // slot > index means the walk jumped over index, so index is the second half of a long
            // block; otherwise a block starts at index when its type is not None. Example: with
            // AuxLong at slot 4 and index 5, the walk reaches 4 and then 6, so slot 5 is used.
            return slot > index || GetFunctionMappingSlot(index).BlockType != eFunctionMappingComplexBlockType.None;
        }

        private static bool IsLongBlock(eFunctionMappingComplexBlockType blockType)
        {
            // AuxShort, ExtendedAux and SoundShort fit in one slot; the three types named here
            // take two.
            return blockType == eFunctionMappingComplexBlockType.AuxLong || blockType == eFunctionMappingComplexBlockType.SoundLong || blockType == eFunctionMappingComplexBlockType.AuxSound;
        }

        #endregion

        #region IFirmware

        /// <summary>
        /// True when the server offers a firmware for the model.
        /// </summary>
        public async Task<bool> FirmwareCheckUpdate()
        {
            try
            {
                // A null model gives false without asking the server.
                return Decoder.Model != null && await SoftwareVersion.GetSoftwareVersion(Decoder.Model.FirmwareId) != null;
            }
            catch (Exception)
            {
                // Any exception also gives false, so to the caller a failed check looks the same
                // as having no update.
                return false;
            }
        }

        /// <summary>
        /// The library offers the update over the track for the Emergency decoder only.
        /// </summary>
        public Task<bool> UpdateFirmware(IProgressState progressState = null)
        {
            return Task.FromResult(false);
        }

        #endregion

        /// <summary>
        /// Eight CVs of the mapping: slot n lies on page 7 (CV31), bank n / 32 (CV32), from
        /// CV 257 + 8 * (n mod 32).
        /// </summary>
        public class SmartDecoderXP5_1FunctionMappingSlot
        {
            public SmartDecoderXP5_1FunctionMappingSlot(SolderaSmartDecoderXP5_1 decoder, byte index)
            {
                Decoder = decoder;
                Index = index;
            }

            public SolderaSmartDecoderXP5_1 Decoder { get; private set; }

            public byte Index { get; private set; }

            /// <summary>
            /// Asks the decoder rather than reading this slot's CV0, so the second slot of a long
            /// block also reports as used.
            /// </summary>
            public bool IsUsed => Decoder.IsFunctionMappingSlotUsed(Index);

            /// <summary>
            /// Keeps only the high nibble, because the low bits hold the direction. A CV without a
            /// value counts as 0, which is None.
            /// </summary>
            public eFunctionMappingComplexBlockType BlockType => (eFunctionMappingComplexBlockType)((ConfigurationVariable0.Value ?? 0) & 0xF0);

            /// <summary>
            /// Offsets 0 to 7 in slot order; GetValue maps layout positions onto these.
            /// </summary>
            public BrilaTorConfigurationVariable ConfigurationVariable0 => Get(0);
            public BrilaTorConfigurationVariable ConfigurationVariable1 => Get(1);
            public BrilaTorConfigurationVariable ConfigurationVariable2 => Get(2);
            public BrilaTorConfigurationVariable ConfigurationVariable3 => Get(3);
            public BrilaTorConfigurationVariable ConfigurationVariable4 => Get(4);
            public BrilaTorConfigurationVariable ConfigurationVariable5 => Get(5);
            public BrilaTorConfigurationVariable ConfigurationVariable6 => Get(6);
            public BrilaTorConfigurationVariable ConfigurationVariable7 => Get(7);

            internal void Clear()
            {
                // All eight CVs go to 0, so CV0's high nibble becomes None and no block starts at
                // this slot any more.
                for (int i = 0; i < 8; i++)
                    Get(i).Value = 0;
            }

            private BrilaTorConfigurationVariable Get(int offset)
            {
                // Example: for slot 37 the bank is 37 / 32 = 1 and the first CV is 257 + (37 mod
                // 32) * 8 = 297, so offsets 0 to 7 give CVs 297 to 304. Slot 31 ends at 257 + 248
                // + 7 = 512.
                return Decoder.Decoder.GetConfigurationVariable(7, (byte)(Index / 32), (ushort)(257 + (Index % 32) * 8 + offset), eConfigurationVariableType.Byte, $"Function mapping slot {Index}");
            }
        }

        /// <summary>
        /// One complex mapping. Every change of its keys, outputs or direction lays it out anew
        /// (Validate) in one or two slots: the first CV holds the block type and the direction
        /// (bit 0 forwards, bit 1 backwards), then come the keys (off keys with bit 7 set, 255 for
        /// none), the outputs (one bit each) and the sound slots (255 for none).
        /// </summary>
        public partial class SmartDecoderXP5_1FunctionMappingComplexBlock : INotifyPropertyChanged, IComparable<IFunctionMapping>
        {
            /// <summary>
            /// The position in this array is the bit number across the output CVs. AUX2 at index 3
            /// is bit 3 of the first CV, SUSIDATA at 10 is bit 2 of the second, and Servo2 at 17 is
            /// bit 1 of the third. The 18 outputs need three CVs, so SetFlags writes 0 into a
            /// fourth output CV.
            /// </summary>
            private static readonly eConnectorName[] AuxOutputs =
            {
                eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX0_REAR, eConnectorPhysical.AUX1, eConnectorPhysical.AUX2, eConnectorPhysical.AUX3,
                eConnectorPhysical.AUX4, eConnectorPhysical.AUX5, eConnectorPhysical.AUX6, eConnectorPhysical.AUX7, eConnectorPhysical.SUSICLK,
                eConnectorPhysical.SUSIDATA, eConnectorLogical.ABV1, eConnectorLogical.ABV2, eConnectorLogical.ABV3, eConnectorLogical.Mute,
                eConnectorLogical.VolumeControl, eConnectorServo.Servo1, eConnectorServo.Servo2
            };

            /// <summary>
            /// Eight outputs fill exactly one CV of bits, with ExtendedIO1 as bit 0.
            /// </summary>
            private static readonly eConnectorName[] ExtendedAuxOutputs =
            {
                eConnectorPhysical.ExtendedIO1, eConnectorPhysical.ExtendedIO2, eConnectorPhysical.ExtendedIO3, eConnectorPhysical.ExtendedAUX1,
                eConnectorPhysical.ExtendedAUX2, eConnectorPhysical.ExtendedAUX3, eConnectorPhysical.ExtendedAUX4, eConnectorPhysical.ExtendedAUX5
            };

            /// <summary>
            /// Where Validate puts each part of a block, by type: the keys, the output bits, the
            /// extended output bits, the sound slots and the sound flags. Positions 0 to 7 are the
            /// CVs of the first slot, 8 to 15 those of the second.
            /// </summary>
            private static readonly Dictionary<eFunctionMappingComplexBlockType, int[][]> Layouts = new Dictionary<eFunctionMappingComplexBlockType, int[][]>
            {
                { eFunctionMappingComplexBlockType.ExtendedAux, new[] { new[] { 1, 2, 3 }, new[] { 5, 6, 7 }, new[] { 4 }, new int[0], new int[0] } },
                { eFunctionMappingComplexBlockType.AuxShort, new[] { new[] { 1, 2, 3 }, new[] { 4, 5, 6, 7 }, new int[0], new int[0], new int[0] } },
                { eFunctionMappingComplexBlockType.AuxLong, new[] { new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11 }, new[] { 12, 13, 14, 15 }, new int[0], new int[0], new int[0] } },
                { eFunctionMappingComplexBlockType.SoundShort, new[] { new[] { 1, 2 }, new int[0], new int[0], new[] { 3, 4, 5, 6 }, new[] { 7 } } },
                { eFunctionMappingComplexBlockType.SoundLong, new[] { new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, new int[0], new int[0], new[] { 11, 12, 13, 14 }, new[] { 15 } } },
                { eFunctionMappingComplexBlockType.AuxSound, new[] { new[] { 1, 2, 3, 4, 5, 6 }, new[] { 7, 8, 9, 10 }, new int[0], new[] { 11, 12, 13, 14 }, new[] { 15 } } },
            };

            /// <summary>
            /// Null means Name is derived from the on keys.
            /// </summary>
            private string name;
            /// <summary>
            /// Null means the block acts in both directions, with neither bit 0 nor bit 1 of CV0
            /// set.
            /// </summary>
            private eDirections? direction;

            public SmartDecoderXP5_1FunctionMappingComplexBlock(SolderaSmartDecoderXP5_1 decoder) : this(decoder, null)
            {
            }

            /// <summary>
            /// A block read from the slot where it starts.
            /// </summary>
            internal SmartDecoderXP5_1FunctionMappingComplexBlock(SolderaSmartDecoderXP5_1 decoder, SmartDecoderXP5_1FunctionMappingSlot slot)
            {
                Decoder = decoder;
                PossibleSwitchingFunctions = decoder.GetFunctionKeys();
                // Read runs before the handlers below are attached, so filling the collections
                // from the slots does not trigger Validate and rewrite the CVs just read.
                if (slot != null)
                    Read(slot);
                Ons.CollectionChanged += Mapping_CollectionChanged;
                Offs.CollectionChanged += Mapping_CollectionChanged;
                OutsPhysical.CollectionChanged += Mapping_CollectionChanged;
                OutsLogical.CollectionChanged += Mapping_CollectionChanged;
                OutsSound.CollectionChanged += Mapping_CollectionChanged;
            }

            public SolderaSmartDecoderXP5_1 Decoder { get; private set; }

            public SmartDecoderXP5_1FunctionMappingSlot FunctionMappingSlot1 { get; set; }

            /// <summary>
            /// Set only for long blocks, where GetValue reads positions 8 to 15 from it.
            /// </summary>
            public SmartDecoderXP5_1FunctionMappingSlot FunctionMappingSlot2 { get; set; }

            public List<SolderaLocoProcessorFunctionMapping> LocoMappingLines { get; } = new List<SolderaLocoProcessorFunctionMapping>();

            /// <summary>
            /// Read takes the type from the first slot's CV0; SetInformationConfigurationVariable
            /// writes it back.
            /// </summary>
            public eFunctionMappingComplexBlockType BlockType { get; set; }

            /// <summary>
            /// The sound memory flags written beside the sound slots.
            /// </summary>
            public byte OutSoundFlags { get; set; }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            /// <summary>
            /// The first slot's index, or -1 while the block has no slot. GetFunctionMappings and
            /// CompareTo rely on this value.
            /// </summary>
            public int Index => FunctionMappingSlot1?.Index ?? -1;

            public string Name
            {
                // Without an explicit name, the on keys' names joined by ", ". Setting null brings
                // this derived name back.
                get => name ?? string.Join(", ", Ons.Select(key => key.Name));
                set
                {
                    name = value;
                    OnPropertyChanged();
                }
            }

            public bool HasDirection => true;

            public eDirections? Direction
            {
                get => direction;
                set
                {
                    direction = value;
                    // Every change rewrites the block's CVs at once. Read assigns the field
                    // instead, so loading causes no writes.
                    Validate();
                    OnPropertyChanged();
                }
            }

            public ConfigurationVariable[] DirectionCv { get; set; }

            public bool HasDriving => false;

            /// <summary>
            /// Not offered by this block: it always reads null, and setting it does nothing.
            /// </summary>
            public bool? Driving
            {
                get => null;
                set
                {
                }
            }

            public ConfigurationVariable[] DrivingCv => null;

            /// <summary>
            /// These collection types are reused from the Emergency decoder. Their change events
            /// drive Validate through Mapping_CollectionChanged.
            /// </summary>
            public IFunctionMappingOns Ons { get; } = new SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionMappingComplexBlock.SmartDecoderEmergencyFunctionComplexMappingOns();

            public ConfigurationVariable[] OnsCv { get; set; }

            public bool IsOnsMultiSelect => true;

            public bool HasOffs => true;

            public IFunctionMappingOffs Offs { get; } = new SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionMappingComplexBlock.SmartDecoderEmergencyFunctionComplexMappingOffs();

            /// <summary>
            /// Off keys are kept among the keys (OnsCv).
            /// </summary>
            public ConfigurationVariable[] OffsCv => null;

            public IFunctionMappingOutsPhysical OutsPhysical { get; } = new SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionMappingComplexBlock.SmartDecoderEmergencyFunctionComplexMappingOutsPhysical();

            /// <summary>
            /// Connectors that are not eConnectorLogical. The same test splits outputs between the
            /// two lists in ReadFlags.
            /// </summary>
            public eConnectorName[] PossibleOutsPhysical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => !(connector is eConnectorLogical)).ToArray();

            public IFunctionMappingOutsLogical OutsLogical { get; } = new SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionMappingComplexBlock.SmartDecoderEmergencyFunctionComplexMappingOutsLogical();

            public eConnectorName[] PossibleOutsLogical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => connector is eConnectorLogical).ToArray();

            public IFunctionMappingOutsSound OutsSound { get; } = new SolderaSmartDecoderEmergency.SmartDecoderEmergencyFunctionMappingComplexBlock.SmartDecoderEmergencyFunctionComplexMappingOutsSound();

            public ISoundslot[] PossibleOutsSound => Decoder.GetSoundslots();

            public ConfigurationVariable[] OutsCv { get; set; }

            public IFunctionKey[] PossibleSwitchingFunctions { get; private set; }

            public bool HasFunctionMappingInfo => false;

            public string FunctionMappingInfo => string.Empty;

            public int CompareTo(IFunctionMapping other)
            {
                // Unplaced blocks (-1) compare lower than placed ones, which are ordered by start
                // slot. A null other counts as -1.
                return Index.CompareTo(other?.Index ?? -1);
            }

            /// <summary>
            /// A block holds eleven keys at most.
            /// </summary>
            public void Truncate()
            {
                // Eleven is the most keys any layout holds (AuxLong). Off keys are dropped from
                // the end first, then on keys: 9 on keys and 4 off keys lose two off keys, leaving
                // 9 and 2.
                while (Ons.Count + Offs.Count > 11)
                {
                    if (Offs.Count > 0)
                        Offs.RemoveAt(Offs.Count - 1);
                    else
                        Ons.RemoveAt(Ons.Count - 1);
                }
            }

            public void Remove()
            {
                // Clearing zeroes each slot's CV0, so no block starts there any more. The
                // references are dropped only afterwards, and Index then turns -1.
                FunctionMappingSlot1?.Clear();
                FunctionMappingSlot2?.Clear();
                FunctionMappingSlot1 = null;
                FunctionMappingSlot2 = null;
                // Each line is removed before the list is emptied, so the loco processor lines go
                // with the block.
                foreach (var line in LocoMappingLines)
                    line.Remove();
                LocoMappingLines.Clear();
            }

            /// <summary>
            /// True while an output of the loco processor is switched.
            /// </summary>
            public bool UseLocoMappingLines()
            {
                // Only physical outputs are checked against the loco processor.
                return OutsPhysical.Any(connector => Decoder.LocoProcessor.GetFunctionMappingForConnector(connector) != null);
            }

            private void Read(SmartDecoderXP5_1FunctionMappingSlot slot)
            {
                FunctionMappingSlot1 = slot;
                BlockType = slot.BlockType;
                if (IsLongBlock(BlockType))
                    FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(slot.Index + 1));
                var information = slot.ConfigurationVariable0.Value ?? 0;
                // Bit 0 wins, so with both bits set the block reads as Forwards. Example: CV0 =
                // 0x52 gives type SoundLong, and bit 1 is set, so the direction is Backwards.
                direction = (information & 1) != 0 ? eDirections.Forwards : (information & 2) != 0 ? eDirections.Backwards : (eDirections?)null;

                // Only types that have a layout can be read. GetFunctionMappings never passes a
                // slot whose type is None.
                var layout = Layouts[BlockType];
                // 0xFF marks an empty key CV. Bit 7 marks an off key and the rest is the key
                // number: 0x83 becomes off key 3 and 0x05 on key 5. Numbers with no known key are
                // dropped.
                foreach (var value in layout[0].Select(GetValue).Where(value => value != 0xFF))
                {
                    var functionKey = Decoder.GetFunctionKey((byte)(value & 0x7F));
                    if (functionKey != null)
                        ((value & 0x80) == 0 ? (IList<IFunctionKey>)Ons : Offs).Add(functionKey);
                }
                // Aux bits first, then extended bits; types without extended positions add nothing
                // there.
                ReadFlags(AuxOutputs, layout[1]);
                ReadFlags(ExtendedAuxOutputs, layout[2]);
                // Each value other than 0xFF becomes a sound slot entry.
                foreach (var value in layout[3].Select(GetValue).Where(value => value != 0xFF))
                    OutsSound.Add(new DecoderSoundslot(value));
                // Types without a flag position (the aux-only ones) read the flags as 0.
                OutSoundFlags = layout[4].Select(GetValue).FirstOrDefault();
            }

            private void ReadFlags(eConnectorName[] outputs, int[] positions)
            {
                var flags = positions.Select(GetValue).ToArray();
                // The loop stops at whichever runs out first, outputs or CVs. AuxShort's four CVs
                // cover all 18 outputs, so bits of its fourth CV are never used.
                for (int i = 0; i < outputs.Length && i / 8 < flags.Length; i++)
                {
                    // Logical connectors go to OutsLogical and all others to OutsPhysical.
                    if ((flags[i / 8] & (1 << (i % 8))) != 0)
                        (outputs[i] is eConnectorLogical ? (IList<eConnectorName>)OutsLogical : OutsPhysical).Add(outputs[i]);
                }
            }

            private byte GetValue(int position)
            {
                // Positions 0 to 7 come from the first slot and 8 to 15 from the second, so a long
                // layout needs FunctionMappingSlot2 to be set.
                var slot = position < 8 ? FunctionMappingSlot1 : FunctionMappingSlot2;
                // position % 8 picks the CV within the slot, so position 12 is CV4 of the second
                // slot.
                var configurationVariable = new[] { slot.ConfigurationVariable0, slot.ConfigurationVariable1, slot.ConfigurationVariable2, slot.ConfigurationVariable3, slot.ConfigurationVariable4, slot.ConfigurationVariable5, slot.ConfigurationVariable6, slot.ConfigurationVariable7 }[position % 8];
                return configurationVariable.Value ?? 0;
            }

            private void Mapping_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // Every add or removal lays the block out again, then tells listeners that the CV
                // lists may have changed.
                Validate();
                OnPropertyChanged(nameof(OnsCv));
                OnPropertyChanged(nameof(OutsCv));
            }

            private void SetInformationConfigurationVariable(BrilaTorConfigurationVariable configurationVariable)
            {
                // A block for both directions (null) writes neither bit. Example: SoundShort going
                // Backwards gives 0x40 | 2 = 0x42.
                var directionFlags = Direction == eDirections.Forwards ? 1 : Direction == eDirections.Backwards ? 2 : 0;
                configurationVariable.Value = (byte)((byte)BlockType | directionFlags);
            }

            private void SetFunctionKeysConfigurationVariables(params BrilaTorConfigurationVariable[] configurationVariables)
            {
                // On keys come first, then off keys with bit 7 set. Example: on keys 1 and 5 with
                // off key 2 written into four CVs give 1, 5, 0x82 and 0xFF.
                var keys = Ons.Select(key => key.Number).Concat(Offs.Select(key => (byte)(key.Number | 0x80))).ToArray();
                for (int i = 0; i < configurationVariables.Length; i++)
                {
                    // A null CV is skipped but still uses up its key, so key i always goes to CV
                    // i. Keys beyond the last CV are not written.
                    if (configurationVariables[i] != null)
                        configurationVariables[i].Value = i < keys.Length ? keys[i] : (byte)0xFF;
                }
            }

            private void SetAuxConfigurationVariables(params BrilaTorConfigurationVariable[] configurationVariables)
            {
                // Every CV passed takes eight aux output bits in array order.
                SetFlags(AuxOutputs, configurationVariables);
            }

            private void SetExtendedAuxConfigurationVariables(params BrilaTorConfigurationVariable[] configurationVariables)
            {
                // The first CV takes the eight extended outputs and the remaining CVs the aux
                // outputs. This matches the ExtendedAux layout (position 4 extended, 5 to 7 aux)
                // when the CVs are passed in that order.
                SetFlags(ExtendedAuxOutputs, configurationVariables.Take(1).ToArray());
                SetFlags(AuxOutputs, configurationVariables.Skip(1).ToArray());
            }

            private void SetSoundConfigurationVariables(params BrilaTorConfigurationVariable[] configurationVariables)
            {
                var soundslots = OutsSound.GetList();
                // Each CV passed must be non-null. CVs beyond the selected sound slots get 0xFF.
                for (int i = 0; i < configurationVariables.Length; i++)
                    configurationVariables[i].Value = i < soundslots.Length ? soundslots[i] : (byte)0xFF;
            }

            /// <summary>
            /// Output n of the list is bit n mod 8 of CV n / 8.
            /// </summary>
            private void SetFlags(eConnectorName[] outputs, BrilaTorConfigurationVariable[] configurationVariables)
            {
                // The flags are built from zero, so outputs no longer selected lose their bit, and
                // CVs past the last output are written as 0.
                var flags = new byte[configurationVariables.Length];
                for (int i = 0; i < outputs.Length && i / 8 < flags.Length; i++)
                {
                    // An output counts when it is in either list, so its split between physical
                    // and logical does not change the bits.
                    if (OutsPhysical.Contains(outputs[i]) || OutsLogical.Contains(outputs[i]))
                        flags[i / 8] |= (byte)(1 << (i % 8));
                }
                for (int i = 0; i < flags.Length; i++)
                    configurationVariables[i].Value = flags[i];
            }
        }
    }
}
