using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        /// <summary>
        /// This holds the mappings built from the stored lines and sound keys on the first complex
        /// read. RemoveFunctionMapping takes entries out of here before falling back to the base
        /// list.
        /// </summary>
        private readonly List<IFunctionMapping> complexMappingsRead = new List<IFunctionMapping>();
        /// <summary>
        /// This is set at the start of the first complex read and never reset, so later calls
        /// return the same read mappings even after the CVs change.
        /// </summary>
        private bool isComplexMappingRead;
        /// <summary>
        /// This is built on the first simple-mode call and reused; switching
        /// IsComplexMappingEnabled does not clear it.
        /// </summary>
        private IFunctionMapping[] simpleMappings;
        private IConnector[] connectors;

        public ZendalixIntelliDrive(iDecoder decoder) : base(decoder)
        {
        }

        #region IFunctionMappings

        public override bool HasFunctionMapping => true;

        public override bool IsComplexMappingSupported => true;

        /// <summary>
        /// Kept in the decoder, so that a decoder read again knows which mapping it uses.
        /// </summary>
        public override bool IsComplexMappingEnabled { get => Get<bool>(); set => Set(value); }

        /// <summary>
        /// Simple mapping: one entry for each of CV33 to CV46 (F0 forwards and backwards, F1 to F12).
        /// Complex mapping: the lines and sound keys in use, read once, and the mappings added since.
        /// </summary>
        public override IFunctionMapping[] GetFunctionMappings()
        {
            if (!IsComplexMappingEnabled)
            {
                // Range(33, 14) gives 33 to 46, one mapping per CV. CV33 and CV34 both use F0,
                // CV35 gives F1 and CV46 gives F12.
                if (simpleMappings == null)
                    simpleMappings = Enumerable.Range(33, 14).Select(index => (IFunctionMapping)new ZendalixIntelliDriveFunctionSimpleMapping(this, (byte)index)).ToArray();
                return simpleMappings;
            }

            // The base list is scanned below, so a line already owned by one of its mappings is
            // not read a second time.
            var added = base.GetFunctionMappings();
            if (!isComplexMappingRead)
            {
                // The flag is set before the scan, so the scan runs at most once per decoder
                // object.
                isComplexMappingRead = true;
                var held = added.OfType<ZendalixIntelliDriveFunctionComplexMapping>().ToArray();
                // soundKeys starts with the keys whose sound lines the base-list mappings already
                // hold, so neither step below builds a second sound mapping for those keys.
                var soundKeys = new List<byte>(held.Where(mapping => mapping.FunctionSoundMappingLine?.FunctionKey != null).Select(mapping => mapping.FunctionSoundMappingLine.FunctionKey.Number));
                // Lines are numbered from 1, and the loop ends once i passes 32.
                for (byte i = 1; i <= 32; i++)
                {
                    var line = new ZendalixIntelliDriveFunctionComplexMappingLine(this, i);
                    if (!line.IsUsed || held.Any(mapping => mapping.FunctionComplexMappingLine?.Index == i))
                        continue;

                    // A line of one key alone also takes that key's sounds, mute and volume control.
                    var mapping = new ZendalixIntelliDriveFunctionComplexMapping(this, line, null, null);
                    // Example: a line whose only flag is OnF5, with no driving or direction flag,
                    // qualifies as long as F5 is not yet in soundKeys. A line with OnF5 and OffF6
                    // does not, because Offs is not empty.
                    if (this is ISounds && mapping.Ons.Count == 1 && mapping.Offs.Count == 0 && mapping.Driving == null && mapping.Direction == null && !soundKeys.Contains(mapping.Ons[0].Number))
                    {
                        var soundMapping = new SolderaSmartDecoder4_1SoundFunctionMapping(this, mapping.Ons[0]);
                        if (soundMapping.IsUsed)
                        {
                            // The key is recorded so the free-key pass below does not add a
                            // sound-only mapping for the same key again.
                            soundKeys.Add(mapping.Ons[0].Number);
                            // The first mapping is dropped, and a new one is built with both the
                            // line and the sound mapping.
                            mapping = new ZendalixIntelliDriveFunctionComplexMapping(this, line, soundMapping, null);
                        }
                    }
                    complexMappingsRead.Add(mapping);
                }

                // A sound decoder also switches sound slots, mute and volume control by keys of no line.
                if (this is ISounds)
                {
                    // Only F0 to F28 are checked, and keys already claimed by a line or by the
                    // base list are skipped.
                    foreach (var functionKey in GetFunctionKeys().Where(key => key.Number <= 28 && !soundKeys.Contains(key.Number)))
                    {
                        var soundMapping = new SolderaSmartDecoder4_1SoundFunctionMapping(this, functionKey);
                        // A key whose sound mapping is in use gets a mapping with no line. Such a
                        // mapping has null DirectionCv, DrivingCv and OffsCv, and HasOffs is true
                        // for it only when FunctionSoundMappingLine is null.
                        if (soundMapping.IsUsed)
                            complexMappingsRead.Add(new ZendalixIntelliDriveFunctionComplexMapping(this, null, soundMapping, null));
                    }
                }
            }

            // Read mappings come first and the base list follows, and a new array is returned on
            // every call.
            return complexMappingsRead.Concat(added).ToArray();
        }

        public override void RemoveFunctionMapping(IFunctionMapping functionMapping)
        {
            // Only a mapping that was in the read list has its Remove called here, which clears
            // its CVs. Any other mapping goes to the base implementation.
            if (complexMappingsRead.Remove(functionMapping))
                functionMapping.Remove();
            else
                base.RemoveFunctionMapping(functionMapping);
        }

        protected override IFunctionMapping CreateFunctionMapping()
        {
            // Only complex mode can add mappings. Simple mode returns null, since its fourteen CV
            // entries are fixed.
            return IsComplexMappingEnabled ? new ZendalixIntelliDriveFunctionComplexMapping(this, null, null, null) : null;
        }

        /// <summary>
        /// CV113 and CV114 switch AUX1 to AUX7 off when driving forwards and backwards (bit n for
        /// AUXn). True when the output is off forwards only, false when off backwards only, null
        /// otherwise.
        /// </summary>
        public bool? IsConnectorDisabledInDirection(eConnectorName connector)
        {
            // Anything that is not physical or lies outside AUX1 to AUX7 has no direction CV and
            // gives null.
            if (!(connector is eConnectorPhysical) || connector.Value < eConnectorPhysical.AUX1.Value || connector.Value > eConnectorPhysical.AUX7.Value)
                return null;

            // The shift is the connector's Value minus AUX1's Value plus one. AUX1 gives mask 2,
            // which is bit 1, and bit 0 is never tested.
            var mask = 1 << (connector.Value - eConnectorPhysical.AUX1.Value + 1);
            // An unread CV counts as 0, so the output counts as not switched off in that
            // direction.
            var forwardsOff = ((Decoder.GetConfigurationVariable(0, 0, 113, eConfigurationVariableType.eZahl1Byte).Value ?? 0) & mask) != 0;
            var backwardsOff = ((Decoder.GetConfigurationVariable(0, 0, 114, eConfigurationVariableType.eZahl1Byte).Value ?? 0) & mask) != 0;
            // Example: CV113 = 0x02 and CV114 = 0 give true for AUX1. Both at 0x02, or both at 0,
            // give null.
            if (forwardsOff == backwardsOff)
                return null;
            return forwardsOff;
        }

        #endregion

        #region IConnectors

        public IConnector[] GetConnectors()
        {
            // Connectors are built once from Decoder.Connectors: outputs that IsOutput accepts get
            // ZendalixIntelliDriveConnector and the rest get BaseDecoderConnector. Later changes
            // to the decoder's list are not picked up.
            if (connectors == null)
                connectors = Decoder.Connectors.Select(connector => ZendalixIntelliDriveConnector.IsOutput(connector.Name) ? new ZendalixIntelliDriveConnector(this, connector.Name) : (IConnector)new BaseDecoderConnector(this, connector.Name)).ToArray();
            return connectors;
        }

        #endregion

        #region ISimulation

        /// <summary>
        /// This is 0 when the car is not a Locomotive or has no speed.
        /// </summary>
        public byte SimulationSpeedCurrent => (Decoder.Car as Locomotive)?.Speed?.Step ?? 0;

        #endregion

        #region IDecoderDetail

        public bool HasDecoderDetail => true;

        public string DecoderAddress => Decoder.Address.ToString();

        public string Model => Decoder.Model?.Model ?? string.Empty;

        /// <summary>
        /// This falls back from the model name to the decoder name, and then to an empty string.
        /// </summary>
        public string Product => Decoder.Model?.Name ?? Decoder.Name ?? string.Empty;

        /// <summary>
        /// CV268 to CV265 (page 0, bank 255) as hex, as the SmartProgrammer reads it.
        /// </summary>
        public string Serial => string.Concat(new ushort[] { 268, 267, 266, 265 }.Select(index => GetIdentityByte(index).ToString("X2")));

        /// <summary>
        /// Seconds since 1 January 2000 in CV272 to CV269.
        /// </summary>
        public string AssembledDate => new DateTime(2000, 1, 1).AddSeconds(uint.Parse(string.Concat(new ushort[] { 272, 271, 270, 269 }.Select(index => GetIdentityByte(index).ToString("X2"))), NumberStyles.HexNumber)).ToLongDateString();

        /// <summary>
        /// FirmwareVersion wins when it is set. Otherwise CV7's value is printed as a decimal
        /// number, or 0 when CV7 is unread.
        /// </summary>
        public string Firmware => Decoder.FirmwareVersion ?? (Decoder.GetConfigurationVariable(0, 0, 7, eConfigurationVariableType.Byte).Value ?? 0).ToString();

        /// <summary>
        /// Each of CV315 to CV318 prints as at least two decimal digits, and leading zeros are then
        /// trimmed. Bytes 0, 12, 34, 5 give 00123405 and then 123405, and a byte above 99 prints
        /// three digits.
        /// </summary>
        public string SolderaArticleNumber => string.Concat(new ushort[] { 315, 316, 317, 318 }.Select(index => GetIdentityByte(index).ToString("D2"))).TrimStart('0');

        public bool IsFirmwareUpdateAvailable => false;

        public string FirmwareUpdateInformation => string.Empty;

        /// <summary>
        /// This checks the wrapped decoder for ISoundDecoder, while the mapping code checks this
        /// object for ISounds.
        /// </summary>
        public bool IsSound => Decoder is ISoundDecoder;

        public DecoderModel DatabaseEntry => Decoder.Model;

        /// <summary>
        /// Socket must parse as an integer. A missing or non-numeric Socket gives Unknown, and a
        /// parsed number is cast to eConnectorPlug without a range check.
        /// </summary>
        public eConnectorPlug ConnectorPlug => int.TryParse(Decoder.Model?.Socket, out int socket) ? (eConnectorPlug)socket : eConnectorPlug.Unknown;

        /// <summary>
        /// No update route reaches this decoder family.
        /// </summary>
        public Task<bool> InstallFirmwareUpdate(IProgressState progressStateInfo, byte[] data = null)
        {
            return Task.FromResult(false);
        }

        private byte GetIdentityByte(ushort index)
        {
            // Serial and AssembledDate join these bytes as two hex digits each, highest CV first.
            // Bytes 0x00, 0x00, 0x01, 0x00 read from CV272 down to CV269 give 00000100, which is
            // 256 seconds, and an unread byte counts as 0.
            return Decoder.GetConfigurationVariable(0, 0xFF, index, eConfigurationVariableType.Byte).Value ?? 0;
        }

        #endregion

        /// <summary>
        /// The outputs and off keys one function key collects while the simple mapping is read.
        /// </summary>
        private class ConvertSimpleMappingToComplexMappingDummy
        {
            public List<eConnectorPhysical> ForwardsConnectorsPhysical { get; } = new List<eConnectorPhysical>();
            public List<eConnectorLogical> ForwardsConnectorsLogical { get; } = new List<eConnectorLogical>();
            public List<eConnectorPhysical> BackwardsConnectorsPhysical { get; } = new List<eConnectorPhysical>();
            public List<eConnectorLogical> BackwardsConnectorsLogical { get; } = new List<eConnectorLogical>();
            public List<byte> FunctionKeysOff { get; } = new List<byte>();
        }

        public partial class ZendalixIntelliDriveFunctionSimpleMapping
        {
            private readonly byte index;

            /// <summary>
            /// The mapping in one of CV33 (F0 forwards), CV34 (F0 backwards) and CV35 to CV46 (F1
            /// to F12): bit 0 AUX0_FRONT, bit 1 AUX0_REAR, bits 2 to 5 AUX1 to AUX4, bit 6 Staging,
            /// bit 7 ABV1.
            /// </summary>
            public ZendalixIntelliDriveFunctionSimpleMapping(ZendalixIntelliDrive decoder, byte index)
            {
                this.index = index;
                Decoder = decoder;
                // CV33 and CV34 both map to F0. From CV35 on, the key number is the index minus
                // 34, so CV40 is F6.
                Key = decoder.GetFunctionKey((byte)(index <= 34 ? 0 : index - 34));
                Ons = new ZendalixIntelliDriveFunctionSimpleMappingOns { Key };
                PossibleSwitchingFunctions = new[] { Key };
                OutsPhysical = new ZendalixIntelliDriveFunctionMappingOutsPhysical(this);
                OutsLogical = new ZendalixIntelliDriveFunctionComplexMapping.ZendalixIntelliDriveFunctionComplexMappingOutsLogical();
                // CV33 is the forward entry, set to eDirections.Up, and CV34 the backward one, set
                // to Down. CV35 to CV46 leave Direction unset.
                if (index == 33)
                    Direction = eDirections.Up;
                else if (index == 34)
                    Direction = eDirections.Down;
                // InitializeOuts runs last, after Decoder, Key and both output lists exist.
                InitializeOuts();
            }

            public ZendalixIntelliDrive Decoder { get; private set; }

            public IFunctionMappingOns Ons { get; private set; }

            /// <summary>
            /// These are bits 0 to 7 of this entry's own CV; GetBit passes the bit number in the
            /// type argument.
            /// </summary>
            public BrilaTorConfigurationVariable AUX0_FRONTConfigurationVariable => GetBit(0);
            public BrilaTorConfigurationVariable AUX0_REARConfigurationVariable => GetBit(1);
            public BrilaTorConfigurationVariable AUX1ConfigurationVariable => GetBit(2);
            public BrilaTorConfigurationVariable AUX2ConfigurationVariable => GetBit(3);
            public BrilaTorConfigurationVariable AUX3ConfigurationVariable => GetBit(4);
            public BrilaTorConfigurationVariable AUX4ConfigurationVariable => GetBit(5);
            public BrilaTorConfigurationVariable StagingConfigurationVariable => GetBit(6);
            public BrilaTorConfigurationVariable ABV1ConfigurationVariable => GetBit(7);

            /// <summary>
            /// CV148/CV149 (ABV2/ABV3) and CV167/CV168 (servos on SUSI) hold a key number, 255 for none.
            /// </summary>
            public BrilaTorConfigurationVariable ABV2ConfigurationVariable => Decoder.Decoder.GetConfigurationVariable(0, 0, 148, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für ABV 2", "255 = aus", 255);
            public BrilaTorConfigurationVariable ABV3ConfigurationVariable => Decoder.Decoder.GetConfigurationVariable(0, 0, 149, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für ABV 3", "255 = aus", 255);
            public BrilaTorConfigurationVariable Servo1ConfigurationVariable => Decoder.Decoder.GetConfigurationVariable(0, 0, 167, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für Servo 1", "An SUSI-CLK", 255);
            public BrilaTorConfigurationVariable Servo2ConfigurationVariable => Decoder.Decoder.GetConfigurationVariable(0, 0, 168, eConfigurationVariableType.eZahl1Byte, "Funktionstastennummer für Servo 2", "An SUSI-Data", 255);

            /// <summary>
            /// CV100 bits 4 and 5 shift CV33 and CV34, bits 0 to 3 CV35 to CV38; CV101 bits 0 to 7
            /// shift CV39 to CV46.
            /// </summary>
            public BrilaTorConfigurationVariable IsShiftModeConfigurationVariable
            {
                get
                {
                    // Example: CV33 gives bit 4 and CV34 bit 5 of CV100, and CV36 gives bit 1 of
                    // CV100. CV39 gives bit 0 and CV46 bit 7 of CV101.
                    var bit = index <= 34 ? index - 29 : index <= 38 ? index - 35 : index - 39;
                    return Decoder.Decoder.GetConfigurationVariable(0, 0, (ushort)(index <= 38 ? 100 : 101), (eConfigurationVariableType)bit, "Function Mapping Shift");
                }
            }

            private BrilaTorConfigurationVariable GetBit(int bit)
            {
                // The CV number is the entry's index itself, 33 to 46.
                return Decoder.Decoder.GetConfigurationVariable(0, 0, index, (eConfigurationVariableType)bit, "Einfaches Function Mapping");
            }

            /// <summary>
            /// All outputs fit the CV, so nothing is dropped.
            /// </summary>
            public void Truncate()
            {
            }

            /// <summary>
            /// Switches every output of this key off.
            /// </summary>
            public void Remove()
            {
                OutsPhysical.Clear();
                OutsLogical.Clear();
                // This clears all eight bits of this entry's CV, Staging and ABV1 included.
                for (int bit = 0; bit < 8; bit++)
                    GetBit(bit).Value = 0;
                foreach (var configurationVariable in new[] { ABV2ConfigurationVariable, ABV3ConfigurationVariable, Servo1ConfigurationVariable, Servo2ConfigurationVariable })
                {
                    // An unread CV has a null Value and never matches. These CVs hold key numbers,
                    // so removing the CV33 entry also frees an ABV or servo set to F0, a key CV34
                    // shares.
                    if (configurationVariable.Value == Key.Number)
                        configurationVariable.Value = 0xFF;
                }
            }
        }

        public partial class ZendalixIntelliDriveFunctionMappingOutsPhysical
        {
            public eConnectorName[] GetList()
            {
                return this.ToArray();
            }
        }

        public partial class ZendalixIntelliDriveFunctionComplexMapping
        {
            private string name;

            public event PropertyChangedEventHandler PropertyChanged;

            public event EventHandler DirectionChanged;

            public event EventHandler DrivingChanged;

            protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            public int Index { get; private set; }

            /// <summary>
            /// The name given, else the names of the keys that switch the mapping on.
            /// </summary>
            public string Name
            {
                // A set name wins, and setting null brings back the derived form, for example "F1,
                // F4" for keys named F1 and F4.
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
                    // Equal values return early, so setting the same direction twice raises no
                    // events.
                    if (direction == value)
                        return;
                    direction = value;
                    OnPropertyChanged();
                    // PropertyChanged fires before DirectionChanged.
                    DirectionChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            public bool HasDriving => true;

            public bool? Driving
            {
                get => driving;
                set
                {
                    if (driving == value)
                        return;
                    driving = value;
                    OnPropertyChanged();
                    DrivingChanged?.Invoke(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Direction and driving both use GetCv(12, 1), so edits to either touch the same CVs.
            /// With no line, both are null.
            /// </summary>
            public ConfigurationVariable[] DirectionCv => FunctionComplexMappingLine?.GetCv(12, 1);

            public ConfigurationVariable[] DrivingCv => FunctionComplexMappingLine?.GetCv(12, 1);

            /// <summary>
            /// The loco lines' on-key CVs come first, then this line's. A mapping with no line
            /// lists only the loco lines' CVs.
            /// </summary>
            public ConfigurationVariable[] OnsCv => LocoMappingLines.SelectMany(line => line.OnsCv).Concat(FunctionComplexMappingLine?.GetCv(0, 4) ?? new ConfigurationVariable[0]).ToArray();

            public ConfigurationVariable[] OffsCv => FunctionComplexMappingLine?.GetCv(4, 4);

            public ConfigurationVariable[] OutsCv => (FunctionComplexMappingLine?.GetCv(8, 4) ?? new ConfigurationVariable[0]).Concat(FunctionSoundMappingLine?.OutsSoundCv ?? new ConfigurationVariable[0]).ToArray();

            public bool IsOnsMultiSelect => true;

            /// <summary>
            /// A sound line is switched by one key alone, so it has no off keys.
            /// </summary>
            public bool HasOffs => FunctionSoundMappingLine == null;

            /// <summary>
            /// Every connector not of the logical kind counts as physical, and PossibleOutsLogical
            /// takes the rest, so the two lists never overlap.
            /// </summary>
            public eConnectorName[] PossibleOutsPhysical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => !(connector is eConnectorLogical)).ToArray();

            public eConnectorName[] PossibleOutsLogical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => connector is eConnectorLogical).ToArray();

            /// <summary>
            /// This is null when the decoder is not ISounds.
            /// </summary>
            public ISoundslot[] PossibleOutsSound => (Decoder as ISounds)?.GetSoundslots();

            public IFunctionKey[] PossibleSwitchingFunctions { get; private set; }

            public bool HasFunctionMappingInfo => false;

            public string FunctionMappingInfo => string.Empty;

            public int CompareTo(IFunctionMapping other)
            {
                // Names are compared ordinally. A non-null Name compared with a null other, or
                // with a null other name, sorts after it and returns a positive value.
                return string.Compare(Name, other?.Name, StringComparison.Ordinal);
            }

            /// <summary>
            /// The line holds the keys F0 to F28 only.
            /// </summary>
            public void Truncate()
            {
                // ToArray copies the keys first, since removing from the collection while
                // enumerating it would throw.
                foreach (var key in Ons.Where(key => key.Number > 28).ToArray())
                    Ons.Remove(key);
                foreach (var key in Offs.Where(key => key.Number > 28).ToArray())
                    Offs.Remove(key);
            }

            public void Remove()
            {
                FunctionComplexMappingLine?.Clear();
                FunctionSoundMappingLine?.Clear();
                // Each loco line removes itself before the list is emptied.
                foreach (var line in LocoMappingLines)
                    line.Remove();
                LocoMappingLines.Clear();
            }

            /// <summary>
            /// Each sound slot (Id 1 to 32) holds the key that plays it: listed slots get this
            /// mapping's key, slots no longer listed that held it get 255.
            /// </summary>
            private void OutsSound_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                // This runs before FunctionSoundMappingLine is read, so the key lookup below sees
                // whatever line it sets up.
                InitNewSoundMappingLine();

                var functionKey = FunctionSoundMappingLine?.FunctionKey;
                if (functionKey != null)
                {
                    var soundslots = OutsSound.GetList();
                    for (int soundslot = 1; soundslot <= 32; soundslot++)
                    {
                        // Example: with key F5 and slots 3 and 9 listed, slots 3 and 9 get 5, a
                        // slot 12 that held 5 gets 255, and a slot holding 2 is left alone.
                        var configurationVariable = FunctionSoundMappingLine.GetSoundslotConfigurationVariable(soundslot);
                        if (soundslots.Contains((byte)soundslot))
                            configurationVariable.Value = functionKey.Number;
                        else if ((configurationVariable.Value ?? configurationVariable.DefaultValue) == functionKey.Number)
                            configurationVariable.Value = 0xFF;
                    }
                }

                // This is raised even when there is no sound line and no CV was written.
                OnPropertyChanged(nameof(OutsSound));
            }

            public class ZendalixIntelliDriveFunctionComplexMappingOns : ObservableCollection<IFunctionKey>, IFunctionMappingOns
            {
                public byte[] GetList()
                {
                    // Key numbers come in the order the keys were added.
                    return this.Select(key => key.Number).ToArray();
                }
            }

            public class ZendalixIntelliDriveFunctionComplexMappingOffs : ObservableCollection<IFunctionKey>, IFunctionMappingOffs
            {
                public byte[] GetList()
                {
                    return this.Select(key => key.Number).ToArray();
                }
            }

            public class ZendalixIntelliDriveFunctionComplexMappingOutsPhysical : ObservableCollection<eConnectorName>, IFunctionMappingOutsPhysical
            {
                public eConnectorName[] GetList()
                {
                    return this.ToArray();
                }
            }

            public class ZendalixIntelliDriveFunctionComplexMappingOutsLogical : ObservableCollection<eConnectorName>, IFunctionMappingOutsLogical
            {
                public eConnectorName[] GetList()
                {
                    return this.ToArray();
                }
            }

            public class ZendalixIntelliDriveFunctionComplexMappingOutsSound : ObservableCollection<ISoundslot>, IFunctionMappingOutsSound
            {
                public byte[] GetList()
                {
                    return this.Select(soundslot => soundslot.Id).ToArray();
                }
            }
        }
    }
}
