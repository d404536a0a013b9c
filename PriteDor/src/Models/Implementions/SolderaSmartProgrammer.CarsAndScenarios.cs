/*
 * Models a car kept by the programmer and the accessory mapping of an automatic-mode scenario, and
 * saves both through StoreSolderaSmartProgrammerDetails. A managed car is built from a Record and
 * keeps pending edits to name, address and image beside the stored values; each setter sets
 * ShowSaveIcon. Apply turns the edits into stored values, has every function key store its
 * changes, and then writes the programmer details. ToRecord reads back only stored values. A
 * scenario keeps each accessory slot in a string-keyed Mapping as an address entry plus an
 * inverted entry.
 */
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Helpers;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;
using PriteDor.Interfaces.CommandStation;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartProgrammer
    {
        public partial class SolderaSmartProgrammerManagedCar
        {
            /// <summary>F0 to F28.</summary>
            public const int FunctionKeyCount = 29;

            private bool showSaveIcon;
            /// <summary>
            /// Holds the name last applied or read from the record; Name falls back to it while no
            /// edit is pending.
            /// </summary>
            private string storedName;
            private string name = string.Empty;
            /// <summary>
            /// Null means no pending edit, so Address reads the decoder's own address.
            /// </summary>
            private ushort? address;
            private byte imageIndexOriginal;
            /// <summary>
            /// Null means no pending edit, so ImageIndex returns imageIndexOriginal.
            /// </summary>
            private byte? imageIndex;
            private eEsuLocoType locomotiveTypeOriginal;
            private eEsuLocoType locomotiveType;
            private readonly List<IManagedCarFunctionKey> functionKeys;

            public SolderaSmartProgrammerManagedCar(SolderaSmartProgrammer solderaSmartProgrammer, string id, Record record)
            {
                ManagedCars = solderaSmartProgrammer;
                Id = id;
                storedName = record.Name;
                Car = new Locomotive(solderaSmartProgrammer.CommandStation, record.Address.ToString(), record.Name);
                imageIndexOriginal = record.ImageIndex;
                locomotiveType = locomotiveTypeOriginal = (eEsuLocoType)record.LocomotiveType;
                // Always builds 29 keys. Record functions past index 28 are ignored, and a null or
                // short list is padded with default FunctionRecords. For example, a record with 3
                // functions gives keys 0–2 from the record and keys 3–28 from defaults.
                functionKeys = Enumerable.Range(0, FunctionKeyCount).Select(index =>
                {
                    FunctionRecord key = record.Functions != null && index < record.Functions.Count ? record.Functions[index] : new FunctionRecord();
                    return (IManagedCarFunctionKey)new SolderaSmartProgrammerManagedCarFunctionKey(this, index, (eFunctionIcon)key.Icon, key.IsActive, key.IsMoment, key.IsInverted);
                }).ToList();
            }

            /// <summary>The id of the car's record in the programmer.</summary>
            public string Id { get; }

            public SolderaSmartProgrammer ManagedCars { get; }

            public iCar Car { get; }

            public string Name
            {
                // Setting Name to null or empty makes it show storedName again, yet the setter
                // still sets ShowSaveIcon.
                get => string.IsNullOrEmpty(name) ? storedName : name;
                set
                {
                    name = value;
                    ShowSaveIcon = true;
                }
            }

            /// <summary>
            /// Can be false after an edit if the new name equals the stored one.
            /// </summary>
            public bool IsNameChanged => Name != storedName;

            public ushort Address
            {
                get => address ?? Car.Decoder.Address;
                set
                {
                    address = value;
                    ShowSaveIcon = true;
                }
            }

            /// <summary>
            /// Compares with the live decoder address, which Apply overwrites with the pending
            /// value.
            /// </summary>
            public bool IsAddressChanged => Address != Car.Decoder.Address;

            public byte ImageIndex
            {
                get => imageIndex ?? imageIndexOriginal;
                set
                {
                    imageIndex = value;
                    ShowSaveIcon = true;
                }
            }

            public bool IsImageIndexChanged => ImageIndex != imageIndexOriginal;

            public eEsuLocoType LocomotiveType
            {
                get => locomotiveType;
                set
                {
                    locomotiveType = value;
                    ShowSaveIcon = true;
                }
            }

            /// <summary>
            /// The type has no nullable pending field, so the original copy is the only baseline
            /// for change detection.
            /// </summary>
            public bool IsLocomotiveTypeChanged => locomotiveType != locomotiveTypeOriginal;

            /// <summary>Takes the changes of the car and its keys as the stored values and writes them into the programmer.</summary>
            private void Apply()
            {
                // The getters must be read before the pending fields are cleared below, or the
                // edits would be lost.
                storedName = Name;
                Car.Decoder.Address = Address;
                imageIndexOriginal = ImageIndex;
                // locomotiveType keeps its edited value because it is the current value, not a
                // pending overlay.
                locomotiveTypeOriginal = locomotiveType;
                name = string.Empty;
                address = null;
                imageIndex = null;
                foreach (IManagedCarFunctionKey key in functionKeys)
                {
                    key.StoreChanges();
                }

                // Blocks until the async store finishes, so the saved details already include the
                // values applied above.
                AsyncHelpers.RunSync(() => ManagedCars.StoreSolderaSmartProgrammerDetails());
            }

            public Record ToRecord()
            {
                // Builds the record from stored values only, so edits not yet applied are left
                // out; function data comes from each key's current properties.
                return new Record
                {
                    Name = storedName,
                    Address = Car.Decoder.Address,
                    ImageIndex = imageIndexOriginal,
                    LocomotiveType = (int)locomotiveTypeOriginal,
                    Functions = functionKeys.Select(key => new FunctionRecord { Icon = (byte)key.Icon, IsActive = key.IsActive, IsMoment = key.IsMoment, IsInverted = key.IsInverted }).ToList()
                };
            }

            /// <summary>A car as the programmer keeps it.</summary>
            public class Record
            {
                public string Name { get; set; }
                public ushort Address { get; set; }
                public byte ImageIndex { get; set; }
                public int LocomotiveType { get; set; }
                public List<FunctionRecord> Functions { get; set; }
            }

            public class FunctionRecord
            {
                public byte Icon { get; set; }
                public bool IsActive { get; set; }
                public bool IsMoment { get; set; }
                public bool IsInverted { get; set; }
            }
        }

        public partial class AutomaticModeScenario
        {
            public class ScenarioState : IAutomaticModeScenarioState
            {
                public ScenarioState(BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenarioState model)
                {
                    Model = model;
                }

                public BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenarioState Model { get; }

                /// <summary>
                /// Shows the translated text of the model's name.
                /// </summary>
                public string Name => Model.Name.Translation;
            }

            /// <summary>Each accessory slot of the scenario with the address and inversion mapped to it, or null.</summary>
            public Dictionary<byte, KeyValuePair<ushort, bool>?> GetAutomaticModeMappingAccessories()
            {
                var ret = new Dictionary<byte, KeyValuePair<ushort, bool>?>();
                // Every id the model reports gets an entry, keyed by the id cast to byte.
                foreach (int accessory_id in AutomaticModeScenarioModel.GetAccessoryIds())
                {
                    if (AutomaticModeScenarioModel.Mapping.TryGetValue("accessory_" + accessory_id, out object address))
                    {
                        // A slot counts as inverted only when its "_inverted" entry exists and
                        // holds true. For example, "accessory_3" = 12 with no
                        // "accessory_3_inverted" entry maps slot 3 to (12, false).
                        bool inverted = AutomaticModeScenarioModel.Mapping.TryGetValue("accessory_" + accessory_id + "_inverted", out object isInverted) && (bool)isInverted;
                        // The address is parsed from its string form, so a stored number and a
                        // stored numeric string both read back.
                        ret.Add((byte)accessory_id, new KeyValuePair<ushort, bool>(ushort.Parse(address.ToString()), inverted));
                    }
                    else
                    {
                        // A null value marks a slot with no mapped address, so callers still see
                        // every slot.
                        ret.Add((byte)accessory_id, null);
                    }
                }

                return ret;
            }

            public void SetAutomaticModeMappingAccessory(byte accessory_id, ushort accessory_address, bool is_inverted)
            {
                // Overwrites both entries of the slot, then saves the programmer details
                // synchronously before returning.
                AutomaticModeScenarioModel.Mapping["accessory_" + accessory_id] = accessory_address;
                AutomaticModeScenarioModel.Mapping["accessory_" + accessory_id + "_inverted"] = is_inverted;
                AsyncHelpers.RunSync(() => SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
            }
        }
    }
}
