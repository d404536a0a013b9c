/*
 * Nested editable wrappers that the programmer hands out for its managed cars, their function
 * keys, accessories, equipment sensors and automatic-mode scenarios. Car function keys and
 * accessories keep each edited setting in a nullable pending field. The getter returns that
 * pending value, or else the original. A "Changed" check compares the two, StoreChanges writes the
 * values through to the decoder or accessory, and DismissChanges clears the pending fields.
 * Function-key setters make the owning car recompute its save-icon flag. Accessory, sensor and
 * scenario edits persist by running StoreSolderaSmartProgrammerDetails synchronously, so each such
 * call blocks until the save finishes. A scenario's Data gathers its sensor, locomotive and
 * accessory mappings into byte-keyed maps and passes them to the database model's GetData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Helpers;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.Decoders;
using BrilaTor.Models.SolderaProductDatabase;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartProgrammer : BaseCommandStation, IDecoderDetail, IDecoderDetails, IProtocolConfiguration, System.ComponentModel.INotifyPropertyChanged, IManagedCars, IManagedAccessories, IAutomaticMode, IProgramingTrack, IAnalogTrack, ITester, IConfigurationVariable, IFirmware, ISusi, IWiFiConfiguration, IEquipmentSensors, ICurrentStateInformation,IBeep
    {
        #region ManagedCar implementation

        public partial class SolderaSmartProgrammerManagedCar : IManagedCar, ICar
        {
            /// <summary>
            /// Cached flag that says whether the car or any of its function keys holds an unsaved
            /// edit. The setter ignores the value it is given and recomputes the flag from the
            /// change checks. Assigning true or false is therefore only a request to re-evaluate.
            /// For example, setting a key's Icon back to its original value calls ShowSaveIcon =
            /// true, but the flag ends up false if nothing else differs.
            /// </summary>
            public bool ShowSaveIcon
            {
                get => showSaveIcon;
                set
                {
                    // The incoming value is discarded here, so the result depends only on the
                    // checks below.
                    value = false;
                    if (IsAddressChanged)
                    {
                        value = true;
                    }

                    if (IsNameChanged)
                    {
                        value = true;
                    }

                    if (IsLocomotiveTypeChanged)
                    {
                        value = true;
                    }

                    if (IsImageIndexChanged)
                    {
                        value = true;
                    }

                    // Each entry must be a SolderaSmartProgrammerManagedCarFunctionKey, because
                    // any other IManagedCarFunctionKey makes this cast throw InvalidCastException.
                    // A single changed flag on any key is enough to set the result.
                    foreach (var fRaw in Functions)
                    {
                        var f = (SolderaSmartProgrammerManagedCarFunctionKey) fRaw;
                        if (f.IsActiveChanged)
                        {
                            value = true;
                        }

                        if (f.IsIconChanged)
                        {
                            value = true;
                        }

                        if (f.IsInverseChanged)
                        {
                            value = true;
                        }

                        if (f.IsMomentChanged)
                        {
                            value = true;
                        }
                    }

                    showSaveIcon = value;
                }
            }

            public IManagedCarFunctionKey[] Functions
            {
                // ToArray builds a new array on every read, so callers cannot add or remove keys
                // through it. The elements are the same key objects, though, so edits made through
                // them reach this car.
                get { return functionKeys.ToArray(); }
            }

            public iCar Locomotive
            {
                get { return Car; }
            }

            /// <summary>
            /// Clears the car-level pending fields and then every key's pending values. It finishes
            /// by re-evaluating the save flag, which happens after the keys are cleared so their
            /// old edits no longer count.
            /// </summary>
            public void DismissChanges()
            {
                name = string.Empty;
                address = null;
                imageIndex = null;
                locomotiveType = (eEsuLocoType) 0;
                foreach (IManagedCarFunctionKey key in Functions)
                {
                    key.DismissChanges();
                }

                // The false is ignored by the setter, which recomputes the flag from the
                // now-cleared state.
                ShowSaveIcon = false;
            }

            public void StoreChanges()
            {
                // Apply runs first, so the recomputation below sees whatever change flags remain
                // after it.
                Apply();
                ShowSaveIcon = false;
            }

            public void Delete()
            {
                // Removal is delegated to ManagedCars, passing this wrapper itself.
                ManagedCars.RemoveManagedCar(this);
            }
        }


        /// <summary>
        /// One function key of a managed car. The originals come from the constructor, and the
        /// nullable fields hold the pending edits. StoreChanges turns these edits into
        /// configuration-variable writes on the car's decoder.
        /// </summary>
        public class SolderaSmartProgrammerManagedCarFunctionKey : IManagedCarFunctionKey
        {
            #region Backing Data

            /// <summary>
            /// Each setting has two fields. The non-nullable one holds the value as loaded or last
            /// stored. The nullable one holds a pending edit, where null means no edit.
            /// </summary>
            private eFunctionIcon iconOriginal;
            private eFunctionIcon? icon;

            private bool isActiveOriginal;
            private bool? isActive;

            private bool isMomentOriginal;
            private bool? isMoment;

            private bool isInvertedOriginal;
            private bool? isInverted;

            #endregion

            #region IManagedCarFunctionKey Implementation

            /// <summary>
            /// Position of the key, used by StoreChanges to pick its configuration variables: 257 +
            /// 2*Index and 258 + 2*Index.
            /// </summary>
            public int Index { get; private set; }

            public SolderaSmartProgrammerManagedCar Car { get; private set; }

            public SolderaSmartProgrammerManagedCarFunctionKey(
                SolderaSmartProgrammerManagedCar car,
                int index,
                eFunctionIcon iconIndex,
                bool isActive,
                bool isMoment,
                bool isInverse
            )
            {
                Car = car;
                Index = index;
                iconOriginal = iconIndex;
                isActiveOriginal = isActive;
                isMomentOriginal = isMoment;
                isInvertedOriginal = isInverse;
            }

            public eFunctionIcon Icon
            {
                get => icon ?? iconOriginal;
                set
                {
                    // The pending value is recorded before the car recomputes, so the
                    // recomputation already sees this edit.
                    icon = value;
                    Car.ShowSaveIcon = true;
                }
            }


            /// <summary>
            /// True only when a pending icon exists and differs from the original. Editing the icon
            /// back to its original value counts as unchanged.
            /// </summary>
            public bool IsIconChanged
            {
                get
                {
                    if (icon.HasValue)
                    {
                        if (icon.Value == iconOriginal)
                        {
                            return false;
                        }

                        return true;
                    }

                    return false;
                }
            }

            /// <summary>
            /// The name is derived from the icon, so editing it is not offered.
            /// </summary>
            public bool IsNameEditable => false;

            public string Name
            {
                // Builds a translation key from a fixed prefix plus the icon's enum name. The
                // setter below discards any value.
                get { return Translation.GetTranslation("eFunctionIconRailCom." + Icon, false); }
                set { }
            }


            public bool IsActive
            {
                get => isActive ?? isActiveOriginal;
                set
                {
                    isActive = value;
                    Car.ShowSaveIcon = true;
                }
            }

            public bool IsActiveChanged
            {
                get
                {
                    if (isActive.HasValue)
                    {
                        // HasValue was checked above, so this lifted comparison is equivalent to
                        // comparing isActive.Value.
                        if (isActive == isActiveOriginal)
                        {
                            return false;
                        }

                        return true;
                    }

                    return false;
                }
            }


            public bool IsMoment
            {
                get => isMoment ?? isMomentOriginal;
                set
                {
                    isMoment = value;
                    Car.ShowSaveIcon = true;
                }
            }

            public bool IsMomentChanged
            {
                get
                {
                    if (isMoment.HasValue)
                    {
                        if (isMoment.Value == isMomentOriginal)
                        {
                            return false;
                        }

                        return true;
                    }

                    return false;
                }
            }


            public bool IsInverted
            {
                get => isInverted ?? isInvertedOriginal;
                set
                {
                    isInverted = value;
                    Car.ShowSaveIcon = true;
                }
            }

            public bool IsInverseChanged
            {
                get
                {
                    if (isInverted.HasValue)
                    {
                        if (isInverted == isInvertedOriginal)
                        {
                            return false;
                        }

                        return true;
                    }

                    return false;
                }
            }


            /// <summary>
            /// Reads the car's cached flag and does not trigger a recomputation.
            /// </summary>
            public bool ShowSaveIcon => Car.ShowSaveIcon;

            /// <summary>
            /// Writes to the decoder only when at least one setting differs from its original, so
            /// calling it with no edits does nothing. Example for Index 3: the inverted and moment
            /// flags go to CV 263 and the icon to CV 264. The ushort cast keeps only the low 16
            /// bits if the sum exceeds 65535 in an unchecked context.
            /// </summary>
            public void StoreChanges()
            {
                if (IsActiveChanged || IsIconChanged || IsInverseChanged || IsMomentChanged)
                {
                    // For an active key, the inverted and moment settings are written to the same
                    // CV number, each through a different variable type. The icon number then goes
                    // to the following CV.
                    if (IsActive)
                    {
                        Car.Car.Decoder.GetConfigurationVariable(1, 1, (ushort) (257 + Index * 2),
                            eConfigurationVariableType.NumericHex4).Value = (byte) (IsInverted ? 1 : 0);
                        Car.Car.Decoder.GetConfigurationVariable(1, 1, (ushort) (257 + Index * 2),
                            eConfigurationVariableType.NumericHex7).Value = (byte) (IsMoment ? 1 : 0);

                        Car.Car.Decoder.GetConfigurationVariable(1, 1, (ushort) (258 + Index * 2),
                            eConfigurationVariableType.NumericHex11).Value = (byte) Icon;
                    }
                    else
                    {
                        // For an inactive key, only the icon CV is written, and it is set to 1.
                        // The inverted and moment settings are not written in this case.
                        Car.Car.Decoder.GetConfigurationVariable(1, 1, (ushort) (258 + Index * 2),
                            eConfigurationVariableType.NumericHex11).Value = 1;
                    }

                    // The effective values become the new originals. The pending fields are not
                    // cleared, but they now equal the originals, so every Changed check returns
                    // false.
                    iconOriginal = Icon;
                    isActiveOriginal = IsActive;
                    isMomentOriginal = IsMoment;
                    isInvertedOriginal = IsInverted;
                }
            }

            /// <summary>
            /// Nulling the pending fields makes every getter fall back to its original. The car's
            /// save flag is left alone here; the car's DismissChanges recomputes it afterwards.
            /// </summary>
            public void DismissChanges()
            {
                icon = null;
                isActive = null;
                isMoment = null;
                isInverted = null;
            }

            #endregion
        }

        #endregion

        #region ManagedAccessory Implementation

        /// <summary>
        /// Editable view of one accessory. Names, address and symbol are held locally until
        /// StoreChanges copies them to the accessory and saves the details. Every editable property
        /// raises a notification for itself and for ShowSaveIcon.
        /// </summary>
        public class SolderaSmartProgrammerManagedAccessory : IManagedAccessory, System.ComponentModel.INotifyPropertyChanged
        {
            #region Backing Data

            /// <summary>
            /// Set from the accessory in the constructor, so it is non-null until the first
            /// StoreChanges or DismissChanges. Afterwards it is null until the next edit.
            /// </summary>
            private ushort? address;
            private string name1 = string.Empty;
            private string name2 = string.Empty;
            private string name3 = string.Empty;

            private bool isSwitching;
            private byte? symbolIndex;

            #endregion

            public iAccessory Accessory { get; private set; }
            public SolderaSmartProgrammer SolderaSmartProgrammer { get; private set; }

            public SolderaSmartProgrammerManagedAccessory(SolderaSmartProgrammer solderaSmartProgrammer,
                iAccessory accessory)
            {
                this.SolderaSmartProgrammer = solderaSmartProgrammer;
                Accessory = accessory;
                address = Accessory.Address;
                name1 = Accessory.Name1;
                name2 = Accessory.Name2;
                name3 = Accessory.Name3;
                // These handlers keep IsSwitching in step with the accessory's switching events.
                Accessory.SwitchingBeginn += (sender, e) => { isSwitching = true; };
                Accessory.SwitchingFinished += (sender, e) => { isSwitching = false; };
            }

            public string Id => Accessory.Id;

            public ushort Address
            {
                // Returns the pending address, or the accessory's own address when none is
                // pending.
                get => address ?? Accessory.Address;
                set
                {
                    address = value;
                    OnPropertyChanged(nameof(Address));
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            /// <summary>
            /// Compares the effective address with the stored one, so a pending value equal to the
            /// accessory's address is not a change.
            /// </summary>
            public bool IsAddressChanged => !Address.Equals(Accessory.Address);

            public string Name1
            {
                get => name1;
                set
                {
                    name1 = value;
                    OnPropertyChanged(nameof(Name1));
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            /// <summary>
            /// If Name1 has been set to null, Equals throws NullReferenceException, and so does
            /// ShowSaveIcon. The same holds for Name2 and Name3.
            /// </summary>
            public bool IsName1Changed => !Name1.Equals(Accessory.Name1);

            public string Name2
            {
                get => name2;
                set
                {
                    name2 = value;
                    OnPropertyChanged(nameof(Name2));
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            public bool IsName2Changed => !Name2.Equals(Accessory.Name2);

            public string Name3
            {
                get => name3;
                set
                {
                    name3 = value;
                    OnPropertyChanged(nameof(Name3));
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            public bool IsName3Changed => !Name3.Equals(Accessory.Name3);

            /// <summary>
            /// Computed on every read, unlike the car's cached flag. This is why the setters only
            /// need to raise a change notification for it.
            /// </summary>
            public bool ShowSaveIcon => IsAddressChanged || IsName1Changed || IsName2Changed || IsName3Changed || IsSymbolIndexChanged;

            /// <summary>
            /// Reads and writes go straight to the accessory and are not held as pending edits.
            /// Setting the state raises no notification.
            /// </summary>
            public byte State
            {
                get { return Accessory.State; }
                set { Accessory.State = value; }
            }

            public bool IsSwitching => isSwitching;

            public Byte[] PossibleStates => Accessory.PossibleStates;

            public byte SymbolIndex
            {
                // Falls back to the accessory's symbol enum, cast to a byte.
                get => symbolIndex ?? (byte) Accessory.Symbol;
                set
                {
                    symbolIndex = value;
                    OnPropertyChanged(nameof(SymbolIndex));
                    OnPropertyChanged(nameof(ShowSaveIcon));
                }
            }

            public bool IsSymbolIndexChanged => !SymbolIndex.Equals((byte) Accessory.Symbol);


            /// <summary>
            /// Names are reloaded from the accessory, and the pending symbol and address are
            /// dropped. No PropertyChanged is raised, so bound views keep showing the old values
            /// until they read again.
            /// </summary>
            public void DismissChanges()
            {
                name1 = Accessory.Name1;
                name2 = Accessory.Name2;
                name3 = Accessory.Name3;
                symbolIndex = null;
                address = null;
            }

            /// <summary>
            /// Commits the edits. A pending address is clamped to the range 1..2048 (for example, 0
            /// becomes 1 and 3000 becomes 2048). It is then written as the accessory's Id string,
            /// its Address and its decoder's address. Names are always copied, but the symbol is
            /// copied only when one is pending. The whole programmer configuration is then saved,
            /// and the call blocks until the save finishes.
            /// </summary>
            public void StoreChanges()
            {
                if (address.HasValue)
                {
                    if (address < 1)
                    {
                        address = 1;
                    }

                    if (address > 2048)
                    {
                        address = 2048;
                    }

                    // The address is non-null inside this branch, so the fallback of 1 is never
                    // used. The Id becomes the decimal text of the clamped address, for example
                    // "12".
                    Accessory.Id = (address ?? 1).ToString();
                    Accessory.Address = address ?? 1;
                    Accessory.Decoder.Address = address ?? 1;
                    // Clearing the pending address makes the getter read the accessory's updated
                    // value.
                    address = null;
                }

                Accessory.Name1 = Name1;
                Accessory.Name2 = Name2;
                Accessory.Name3 = Name3;
                if (symbolIndex.HasValue)
                {
                    Accessory.Symbol = (eEsuAccessoryIcon) symbolIndex.Value;
                    symbolIndex = null;
                }

                AsyncHelpers.RunSync(() => SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
            }

            public byte ToggleState()
            {
                // The accessory decides the new state. This wrapper only raises the State
                // notification and returns the accessory's result.
                var ret = Accessory.ToggleState();
                OnPropertyChanged(nameof(State));
                return ret;
            }

            public void Delete()
            {
                SolderaSmartProgrammer.RemoveManagedAccessory(this);
            }

            #region INotifyPropertyChanged members

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every caller here passes nameof explicitly; the CallerMemberName default only
            /// applies when the argument is omitted.
            /// </summary>
            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }

        #endregion

        #region Equipment Sensors

        /// <summary>
        /// One equipment sensor slot, identified by Id. Its live state is updated from the command
        /// station's sensor events. Name and inversion edits persist immediately.
        /// </summary>
        public class SolderaSmartProgrammerEquipmentSensor : IEquipmentSensor, System.ComponentModel.INotifyPropertyChanged
        {
            #region Constructors

            public SolderaSmartProgrammerEquipmentSensor(SolderaSmartProgrammer solderaSmartProgrammer,byte id, string name, bool isInverted)
            {
                SolderaSmartProgrammer = solderaSmartProgrammer;
                Id = id;
                this.name = name;
                this.isInverted = isInverted;
                // The handler stays subscribed for the life of the command station's event, and
                // every wrapper created adds another handler.
                SolderaSmartProgrammer.CommandStation.SensorStateChanged += (sender, e) =>
                {
                    // Event sensor numbers are one lower than Id, so e.Sensor 0 updates the sensor
                    // with Id 1.
                    if (e.Sensor + 1 == Id)
                    {
                        
                        liveState = e.State;
                        OnPropertyChanged(nameof(LiveState));
                        
                    }
                    
                };
            }

            #endregion

            #region Properties
            
            public SolderaSmartProgrammer SolderaSmartProgrammer { get; private set; }
            public byte Id { get; private set; }

            #region Name

            public bool HasName => true;

            private string name = string.Empty;

            public string Name
            {
                get => name;
                set
                {
                    // The save below runs on every assignment, even when SetProperty finds the
                    // value unchanged and returns false.
                    SetProperty(ref name, value);
                    AsyncHelpers.RunSync(() => SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
                }
            }

            #endregion

            #region IsInverted

            public bool HasIsInverted => true;

            private bool isInverted;

            public bool IsInverted
            {
                get => isInverted;
                set
                {
                    SetProperty(ref isInverted, value);
                    // As with Name, the details are saved and the caller blocks even if the value
                    // did not change.
                    AsyncHelpers.RunSync(() => SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
                }
            }
            
            /// <summary>
            /// No configuration variables are exposed for the inversion setting.
            /// </summary>
            public ConfigurationVariable[] IsInvertedCv => null;

            #endregion

            #region LiveState

            public bool HasLiveState => true;

            private bool liveState;
            
            public bool LiveState => liveState;

            #endregion

            #endregion
            
            #region INotifyPropertyChanged Members

            /// <summary>
            /// Returns false and raises nothing when the default equality comparer finds the values
            /// equal. Otherwise it stores the value, runs the optional callback, and then notifies.
            /// </summary>
            protected bool SetProperty<T>(ref T backingStore, T value, 
                [System.Runtime.CompilerServices.CallerMemberName]string propertyName = "", Action onChanged = null)
            {
                if (EqualityComparer<T>.Default.Equals(backingStore, value))
                    return false;

                backingStore = value;
                onChanged?.Invoke();
                OnPropertyChanged(propertyName);
                return true;
            }
            #endregion

            #region INotifyPropertyChanged members

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName]string propertyName = "")
            {
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
            #endregion
        }
        #endregion
        
        #region Automatic Mode Scenario

        public partial class AutomaticModeScenario : IAutomaticModeScenario
        {
            /// <summary>
            /// Wraps one scenario from the product database. Edits made through it change that
            /// model directly, and most of them persist the programmer configuration at once.
            /// </summary>
            public AutomaticModeScenario(SolderaSmartProgrammer solderaSmartProgrammer,
                BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario automaticModeScenarioModel)
            {
                this.SolderaSmartProgrammer = solderaSmartProgrammer;
                AutomaticModeScenarioModel = automaticModeScenarioModel;
            }

            #region Properties

            public BrilaTor.Models.SolderaProductDatabase.AutomaticModeScenario AutomaticModeScenarioModel { get; private set; }

            public SolderaSmartProgrammer SolderaSmartProgrammer { get; private set; }

            #endregion

            #region IAutomaticModeScenario Members

            public string Name
            {
                // Reads and writes the Translation of the model's name. A write saves the details
                // synchronously.
                get => AutomaticModeScenarioModel.Name.Translation;
                set
                {
                    AutomaticModeScenarioModel.Name.Translation = value;
                    AsyncHelpers.RunSync(()=>SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
                }
            }

            public Xamarin.Forms.ImageSource Image
            {
                get
                {
                    // No icon gives a null image rather than an error.
                    if (AutomaticModeScenarioModel.Icon == null)
                    {
                        return null;
                    }

                    return AutomaticModeScenarioModel.Icon.GetStreamImage();
                }
            }

            /// <summary>
            /// Builds the scenario's binary data from three maps keyed by scenario slot. Sensors
            /// map to their Id and inversion. Locomotives and accessories map to an address and a
            /// flag, and an unmapped slot gets the pair (3, false).
            /// </summary>
            public byte[] Data
            {
                get
                {
                    Dictionary<byte, KeyValuePair<byte, bool>> sensorMapping =
                        new Dictionary<byte, KeyValuePair<byte, bool>>();
                    {
                        Dictionary<KeyValuePair<ushort, TranslationDictionary>, IEquipmentSensor> sensors =
                            GetAutomaticModeMappingSensors();
                        foreach (var k in sensors.Keys)
                        {
                            // The slot key is cast down to a byte, so slots above 255 wrap. Every
                            // listed sensor slot must be mapped: a null sensor in the source map
                            // makes the Id read throw NullReferenceException.
                            sensorMapping.Add((byte) k.Key,
                                new KeyValuePair<byte, bool>(((SolderaSmartProgrammerEquipmentSensor) sensors[k]).Id,
                                    ((SolderaSmartProgrammerEquipmentSensor) sensors[k]).IsInverted));
                        }
                    }
                    Dictionary<byte, KeyValuePair<ushort, bool>> locomotiveMapping =
                        new Dictionary<byte, KeyValuePair<ushort, bool>>();
                    {
                        Dictionary<byte, KeyValuePair<ushort, bool>?> locomotives = GetAutomaticModeMappingCars();
                        foreach (var l in locomotives.Keys)
                        {
                            if (locomotives[l].HasValue)
                            {
                                locomotiveMapping.Add(l,
                                    new KeyValuePair<ushort, bool>(locomotives[l].Value.Key,
                                        locomotives[l].Value.Value));
                            }
                            else
                            {
                                locomotiveMapping.Add(l, new KeyValuePair<ushort, bool>(3, false));
                            }
                        }
                    }
                    Dictionary<byte, KeyValuePair<ushort, bool>> accessoryMapping =
                        new Dictionary<byte, KeyValuePair<ushort, bool>>();
                    {
                        Dictionary<byte, KeyValuePair<ushort, bool>?> accessories = GetAutomaticModeMappingAccessories();
                        foreach (var a in accessories.Keys)
                        {
                            if (accessories[a].HasValue)
                            {
                                // The accessory flag is negated before it is passed on. For
                                // example, a mapping of (12, true) becomes (12, false).
                                accessoryMapping.Add(a,
                                    new KeyValuePair<ushort, bool>(accessories[a].Value.Key,
                                        !accessories[a].Value.Value));
                            }
                            else
                            {
                                accessoryMapping.Add(a, new KeyValuePair<ushort, bool>(3, false));
                            }
                        }
                    }

                    return AutomaticModeScenarioModel.GetData(
                        sensorMapping,
                        locomotiveMapping,
                        accessoryMapping);
                }
            }

            /// <summary>
            /// Creates a fresh ScenarioState wrapper for each model state on every call, in the
            /// model's order.
            /// </summary>
            public IAutomaticModeScenarioState[] GetStates()
            {
                List<ScenarioState> states = new List<ScenarioState>();
                for (int i = 0; i < AutomaticModeScenarioModel.States.Count; i++)
                {
                    states.Add(new ScenarioState(AutomaticModeScenarioModel.States[i]));
                }

                return states.ToArray();
            }

            /// <summary>
            /// Only ScenarioState instances can be removed, and any other state is ignored. This
            /// change is not saved here.
            /// </summary>
            public void RemoveState(IAutomaticModeScenarioState state)
            {
                if (state is ScenarioState solderaSmartProgrammerState)
                {
                    AutomaticModeScenarioModel.States.Remove(solderaSmartProgrammerState.Model);
                }
            }

            #endregion

            #region Automatic Mode Mapping

            /// <summary>
            /// Lists the scenario's sensor slots that are in use: those where UsedSensors is null,
            /// has no entry for the slot, or holds the string "true". Each slot is paired with its
            /// translated label and the equipment sensor whose Id matches the stored "sensor_"
            /// mapping. A slot that is unmapped, or whose mapped Id matches no sensor, gets null.
            /// Example: slot 2 with "sensor_2" = 5 and a sensor with Id 5 gives (2, label) → that
            /// sensor.
            /// </summary>
            public Dictionary<KeyValuePair<ushort, TranslationDictionary>, IEquipmentSensor>
                GetAutomaticModeMappingSensors()
            {
                Dictionary<KeyValuePair<ushort, TranslationDictionary>, IEquipmentSensor> ret =
                    new Dictionary<KeyValuePair<ushort, TranslationDictionary>, IEquipmentSensor>();
                IEquipmentSensor[] equipmentSensors = SolderaSmartProgrammer.GetEquipmentSensors();
                foreach (var k in AutomaticModeScenarioModel.Sensors.Keys)
                {
                    if (AutomaticModeScenarioModel.UsedSensors == null ||
                        !AutomaticModeScenarioModel.UsedSensors.ContainsKey(k)
                        || AutomaticModeScenarioModel.UsedSensors[k].Equals("true"))
                    {
                        if (AutomaticModeScenarioModel.Mapping.ContainsKey("sensor_" + k))
                        {
                            bool found = false;
                            for (int i = 0; i < equipmentSensors.Length; i++)
                            {
                                // The stored mapping value is cast to long, which matches how
                                // SetAutomaticModeMappingSensors stores it.
                                if (((SolderaSmartProgrammerEquipmentSensor) equipmentSensors[i]).Id ==
                                    (long) AutomaticModeScenarioModel.Mapping["sensor_" + k])
                                {
                                    ret.Add(
                                        new KeyValuePair<ushort, TranslationDictionary>(k,
                                            AutomaticModeScenarioModel.Sensors[k]),
                                        equipmentSensors[i]);
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                            {
                                ret.Add(
                                    new KeyValuePair<ushort, TranslationDictionary>(k,
                                        AutomaticModeScenarioModel.Sensors[k]),
                                    null);
                            }
                        }
                        else
                        {
                            ret.Add(
                                new KeyValuePair<ushort, TranslationDictionary>(k,
                                    AutomaticModeScenarioModel.Sensors[k]),
                                null);
                        }
                    }
                }

                return ret;
            }

            public void SetAutomaticModeMappingSensors(byte sensor_id, IEquipmentSensor sensor)
            {
                // The old entry is removed first so that Add cannot fail on a duplicate key. Any
                // sensor that is not a SolderaSmartProgrammerEquipmentSensor, including null,
                // leaves the slot unmapped and persists nothing.
                AutomaticModeScenarioModel.Mapping.Remove("sensor_" + sensor_id);
                if (sensor is SolderaSmartProgrammerEquipmentSensor solderaSmartProgrammerSensor)
                {
                    // The Id is stored as a long so that the long cast in
                    // GetAutomaticModeMappingSensors reads it back.
                    AutomaticModeScenarioModel.Mapping.Add("sensor_" + sensor_id, (long) solderaSmartProgrammerSensor.Id);
                    AsyncHelpers.RunSync(()=>SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
                }
            }

            public Dictionary<byte, KeyValuePair<ushort, bool>?> GetAutomaticModeMappingCars()
            {
                Dictionary<byte, KeyValuePair<ushort, bool>?> ret = new Dictionary<byte, KeyValuePair<ushort, bool>?>();
                SolderaSmartProgrammer.GetManagedCars();
                // Each locomotive slot id is cast to a byte for the key. An id repeated by
                // GetLocomotiveIds, or two ids equal after the cast, would make Add throw
                // ArgumentException.
                foreach (int car_id in AutomaticModeScenarioModel.GetLocomotiveIds())
                {
                    if (AutomaticModeScenarioModel.Mapping.ContainsKey("car_" + car_id))
                    {
                        bool inverted = false;
                        if (AutomaticModeScenarioModel.Mapping.ContainsKey("car_" + car_id + "_inverted"))
                        {
                            // The cast needs a bool to be stored here, which is what
                            // SetAutomaticModeMappingCar writes. A missing key leaves the flag
                            // false.
                            inverted = ((bool) AutomaticModeScenarioModel.Mapping["car_" + car_id + "_inverted"]);
                        }

                        // The address is parsed from the stored value's text, so a stored ushort
                        // and a numeric string both work. Text that is not a number, or is out of
                        // range, makes Parse throw.
                        ushort address =
                            ushort.Parse(AutomaticModeScenarioModel.Mapping["car_" + car_id].ToString());
                        ret.Add((byte) car_id, new KeyValuePair<ushort, bool>(address, inverted));
                    }
                    else
                    {
                        // A null entry marks a slot with no car assigned. Data turns it into the
                        // pair (3, false).
                        ret.Add((byte) car_id, null);
                    }
                }

                return ret;
            }

            public void SetAutomaticModeMappingCar(byte car_id, ushort car_address, bool is_inverted)
            {
                // Both keys are removed first so that the Adds below cannot hit a duplicate key.
                // The inverted key is always written, even when the flag is false.
                AutomaticModeScenarioModel.Mapping.Remove("car_" + car_id);
                AutomaticModeScenarioModel.Mapping.Remove("car_" + car_id + "_inverted");
                AutomaticModeScenarioModel.Mapping.Add("car_" + car_id, car_address);
                AutomaticModeScenarioModel.Mapping.Add("car_" + car_id + "_inverted", is_inverted);
                AsyncHelpers.RunSync(()=>SolderaSmartProgrammer.StoreSolderaSmartProgrammerDetails());
            }

            #endregion
        }

        #endregion 
    }
}
