/*
 * Maps one function key to the decoder outputs it switches. The outputs are kept as two observable
 * lists, one for physical connectors and servos and one for logical outputs, and the lists mirror
 * a set of configuration values. InitializeOuts reads the values into the lists, and
 * Outs_CollectionChanged writes the lists back after each add, remove or replace, so the two stay
 * in step. A shift-mode flag, also held in a configuration value, moves each value onto a
 * different connector; reading and writing use the same table, and changing the flag rebuilds the
 * lists. The mapping also supplies a display name and a bit-mask ordering against other mappings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using BrilaTor.Enums;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;

using PriteDor.Interfaces.Project.Protocol;

using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive : BaseDecoder,
        IDirectCurrent, IRailcom, IMfx, ISelectrix, Interfaces.Project.Protocol.IMM, IFunctionKeys, IFunctionKeyManipulation,
        IIntellimatic,
        IABC, IDC, IConstantBrakingDistance, IShuntingTango, IConnectors, IAdvancedConnectorSettings, IBlinkGenerator1, IFade, IEnergySavingLamp, INeonLight, IFireboxesFlicker, IExtendedBlinkGenerators, ICoupling, ISmokeUnit, IServo1, IServo2, IBaseControlTheory, IDynamicPeriode, IAnalog, ISX, IPID, IEngineDirectCurrent, ILissy, IFunctionMappings, IErrorLog, IDecoderDetail, IPowerManagement, INotifyPropertyChanged, ISimulation, IReset, IEngineSpeedRate2, IEngineSpeedRate3
    {
        public partial class ZendalixIntelliDriveFunctionSimpleMapping : IFunctionMapping
        {
            #region INotifyPropertyChanged Members  
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// CallerMemberName fills in the name of the calling property, so setters can call this
            /// with no argument.
            /// </summary>
            protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                var handler = PropertyChanged;
                handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
            #endregion

            public ConfigurationVariable[] DirectionCv
            {
                get
                {
                    return null;
                }
            }

            /// <summary>
            /// Rebuilds both lists from the configuration values. On/off values count when they
            /// equal 1. The ABV2, ABV3 and servo values hold a key number instead, and they count
            /// only when that number equals this mapping's key. A null value matches neither test,
            /// so it adds nothing.
            /// </summary>
            void InitializeOuts()
            {
                // The handler is detached before Clear and the adds. Each add would otherwise fire
                // Outs_CollectionChanged, which zeroes every on/off value. For example, after
                // AUX0_FRONT is added, AUX0_REAR would read 0 before its own test and be lost.
                OutsLogical.CollectionChanged-= Outs_CollectionChanged;
                OutsLogical.Clear();
                OutsPhysical.CollectionChanged-= Outs_CollectionChanged;
                OutsPhysical.Clear();

                // This is the shift table. In shift mode each value maps two connectors higher:
                // AUX0_FRONT becomes AUX2, AUX0_REAR becomes AUX3, AUX1 becomes AUX4 and AUX4
                // becomes AUX5.
                if (AUX0_FRONTConfigurationVariable.Value == 1)
                    OutsPhysical.Add(IsShiftMode ? eConnectorPhysical.AUX2 : eConnectorPhysical.AUX0_FRONT);
                if (AUX0_REARConfigurationVariable.Value == 1)
                    OutsPhysical.Add(IsShiftMode ? eConnectorPhysical.AUX3 : eConnectorPhysical.AUX0_REAR);
                if (AUX1ConfigurationVariable.Value == 1)
                    OutsPhysical.Add(IsShiftMode ? eConnectorPhysical.AUX4 : eConnectorPhysical.AUX1);
                // In shift mode the AUX2 and AUX3 values feed the logical list instead, as Staging
                // and ABV1.
                if (AUX2ConfigurationVariable.Value == 1)
                {
                    if (IsShiftMode)
                        OutsLogical.Add(eConnectorLogical.Staging);
                    else
                        OutsPhysical.Add(eConnectorPhysical.AUX2);
                }

                if (AUX3ConfigurationVariable.Value == 1)
                {
                    if (IsShiftMode)
                        OutsLogical.Add(eConnectorLogical.ABV1);
                    else

                        OutsPhysical.Add(eConnectorPhysical.AUX3);
                }

                if (AUX4ConfigurationVariable.Value == 1)
                    OutsPhysical.Add(IsShiftMode ? eConnectorPhysical.AUX5 : eConnectorPhysical.AUX4);
                // Going the other way, in shift mode the Staging and ABV1 values become physical
                // AUX6 and AUX7.
                if (StagingConfigurationVariable.Value == 1)
                {
                    if (IsShiftMode)
                        OutsPhysical.Add(eConnectorPhysical.AUX6);
                    else
                        OutsLogical.Add(eConnectorLogical.Staging);
                }

                if (ABV1ConfigurationVariable.Value == 1)
                {
                    if (IsShiftMode)
                        OutsPhysical.Add(eConnectorPhysical.AUX7);
                    else
                        OutsLogical.Add(eConnectorLogical.ABV1);
                }


                // These four values are shared between keys and store the owning key's number. For
                // example, with key F3, ABV2 holding 3 maps ABV2 here, while 5 leaves it to F5.
                if (ABV2ConfigurationVariable.Value == Key.Number)
                    OutsLogical.Add(eConnectorLogical.ABV2);
                if (ABV3ConfigurationVariable.Value == Key.Number)
                    OutsLogical.Add(eConnectorLogical.ABV3);
                // Servos are stored in the physical list although their names come from a separate
                // enum.
                if (Servo1ConfigurationVariable.Value == Key.Number)
                    OutsPhysical.Add(eConnectorServo.Servo1);
                if (Servo2ConfigurationVariable.Value == Key.Number)
                    OutsPhysical.Add(eConnectorServo.Servo2);

                // Only the first physical entry sets Direction, and only for key numbers above 0.
                // A true result gives Down and a false result gives Up. A null result leaves
                // Direction as it was.
                if (Key.Number > 0 && OutsPhysical.Count > 0)
                {
                    var o = Decoder.IsConnectorDisabledInDirection(OutsPhysical[0]);
                    if (o == true)
                        Direction = eDirections.Down;
                    else if (o == false)
                        Direction = eDirections.Up;
                }
                // The handler is reattached once the lists fully match the values, so later edits
                // by the user are written back.
                OutsLogical.CollectionChanged+= Outs_CollectionChanged;
                OutsPhysical.CollectionChanged+= Outs_CollectionChanged;
            }
            /// <summary>
            /// Writes the lists back into the configuration values. Only changes that carry
            /// NewItems or OldItems (Add, Remove, Replace) do this. A Reset, which includes Clear,
            /// leaves the values untouched.
            /// </summary>
            private void Outs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                if (e.NewItems != null || e.OldItems != null)
                {
                    // The lists are treated as the complete state. Every on/off value is set to 0
                    // here and set back to 1 below only if an entry still maps to it.
                    AUX0_FRONTConfigurationVariable.Value = 0;
                    AUX0_REARConfigurationVariable.Value = 0;
                    AUX1ConfigurationVariable.Value = 0;
                    AUX2ConfigurationVariable.Value = 0;
                    AUX3ConfigurationVariable.Value = 0;
                    AUX4ConfigurationVariable.Value = 0;
                    ABV1ConfigurationVariable.Value = 0;
                    StagingConfigurationVariable.Value = 0;

                    // Only values owned by this key are cleared to 0xff. For example, with key F3
                    // and Servo1 holding 3, removing Servo1 leaves 0xff because no entry writes it
                    // back. A Servo1 holding 5 is left alone.
                    if (ABV2ConfigurationVariable.Value == Key.Number)
                        ABV2ConfigurationVariable.Value = 0xff;

                    if (ABV3ConfigurationVariable.Value == Key.Number)
                        ABV3ConfigurationVariable.Value = 0xff;

                    if (Servo1ConfigurationVariable.Value == Key.Number)
                        Servo1ConfigurationVariable.Value = 0xff;

                    if (Servo2ConfigurationVariable.Value == Key.Number)
                        Servo2ConfigurationVariable.Value = 0xff;

                    // Each physical entry is passed back through the shift table, reversed.
                    foreach (var entry in OutsPhysical)
                    {
                        // In shift mode AUX0_FRONT, AUX0_REAR and AUX1 are not offered, so such
                        // entries write nothing and their values stay 0.
                        if (entry.Equals(eConnectorPhysical.AUX0_FRONT))
                        {
                            if (!IsShiftMode)
                                AUX0_FRONTConfigurationVariable.Value = 1;
                        }

                        else if (entry.Equals(eConnectorPhysical.AUX0_REAR))
                        {
                            if (!IsShiftMode)
                                AUX0_REARConfigurationVariable.Value = 1;
                        }


                        else if (entry.Equals(eConnectorPhysical.AUX1))
                        {
                            if (!IsShiftMode)
                                AUX1ConfigurationVariable.Value = 1;
                        }

                        else if (entry.Equals(eConnectorPhysical.AUX2))
                        {
                            // This is the reverse of the shift table in InitializeOuts. For
                            // example, AUX2 in shift mode sets the AUX0_FRONT value, not the AUX2
                            // value.
                            if (IsShiftMode)
                                AUX0_FRONTConfigurationVariable.Value = 1;
                            else
                                AUX2ConfigurationVariable.Value = 1;
                        }

                        else if (entry.Equals(eConnectorPhysical.AUX3))
                        {
                            // In shift mode, AUX3 writes AUX0_REAR, undoing the mapping from
                            // AUX0_REAR to AUX3 on read.
                            if (IsShiftMode)
                                AUX0_REARConfigurationVariable.Value = 1;
                            else
                                AUX3ConfigurationVariable.Value = 1;
                        }

                        else if (entry.Equals(eConnectorPhysical.AUX4))
                        {
                            // In shift mode, AUX4 writes AUX1. Outside shift mode it writes its
                            // own value.
                            if (IsShiftMode)
                                AUX1ConfigurationVariable.Value = 1;
                            else
                                AUX4ConfigurationVariable.Value = 1;
                        }


                        else if (entry.Equals(eConnectorPhysical.AUX5))
                        {
                            // AUX5, AUX6 and AUX7 exist only in shift mode. Outside it they write
                            // nothing.
                            if (IsShiftMode)
                                AUX4ConfigurationVariable.Value = 1;
                        }


                        else if (entry.Equals(eConnectorPhysical.AUX6))
                        {
                            if (IsShiftMode)
                                StagingConfigurationVariable.Value = 1;
                        }




                        else if (entry.Equals(eConnectorPhysical.AUX7))
                        {
                            if (IsShiftMode)
                                ABV1ConfigurationVariable.Value = 1;
                        }


                        else if (entry.Equals(eConnectorServo.Servo1))
                            Servo1ConfigurationVariable.Value = Key.Number;
                        else if (entry.Equals(eConnectorServo.Servo2))
                            Servo2ConfigurationVariable.Value = Key.Number;
                    }
                    // Logical entries are handled last. In shift mode, ABV1 and Staging write the
                    // AUX3 and AUX2 values, which reverses the read in InitializeOuts.
                    foreach (var entry in OutsLogical)
                    {
                        if (entry.Equals(eConnectorLogical.ABV1))
                        {
                            if (IsShiftMode)
                                AUX3ConfigurationVariable.Value = 1;
                            else

                                ABV1ConfigurationVariable.Value = 1;
                        }

                        else if (entry.Equals(eConnectorLogical.ABV2))
                            ABV2ConfigurationVariable.Value = Key.Number;

                        else if (entry.Equals(eConnectorLogical.ABV3))
                            ABV3ConfigurationVariable.Value = Key.Number;
                        else if (entry.Equals(eConnectorLogical.Staging))
                        {
                            // Staging in shift mode sets AUX2, because InitializeOuts reads the
                            // AUX2 value as Staging in that mode.
                            if (IsShiftMode)
                            {
                                AUX2ConfigurationVariable.Value = 1;
                            }
                            else
                                StagingConfigurationVariable.Value = 1;
                        }


                    }
                }
            }


            /// <summary>
            /// The key number serves as the mapping's Index, as the number in its Name, and as the
            /// value that marks ownership of the shared outputs.
            /// </summary>
            public IFunctionKey Key { get; private set; }
            /// <summary>
            /// A null Direction means the mapping applies in both directions. Name and CompareTo
            /// both read this value.
            /// </summary>
            public eDirections? Direction { get; set; }
            public IFunctionMappingOutsPhysical OutsPhysical { get; }
            /// <summary>
            /// Each call returns a new array of eight choices. The shift-mode set, AUX2 to AUX7
            /// plus both servos, matches what InitializeOuts can produce in that mode.
            /// </summary>
            public eConnectorName[] PossibleOutsPhysical
            {
                get
                {
                    if (!IsShiftMode)
                        return new eConnectorName[] { eConnectorPhysical.AUX0_FRONT, eConnectorPhysical.AUX0_REAR, eConnectorPhysical.AUX1, eConnectorPhysical.AUX2, eConnectorPhysical.AUX3, eConnectorPhysical.AUX4, eConnectorServo.Servo1, eConnectorServo.Servo2 };
                    else
                        return new eConnectorName[] { eConnectorPhysical.AUX2, eConnectorPhysical.AUX3, eConnectorPhysical.AUX4, eConnectorPhysical.AUX5, eConnectorPhysical.AUX6, eConnectorPhysical.AUX7, eConnectorServo.Servo1, eConnectorServo.Servo2 };

                }

            }
            public IFunctionMappingOutsLogical OutsLogical { get; }
            /// <summary>
            /// The same four logical outputs are offered in both modes. In shift mode, ABV1 and
            /// Staging are backed by the AUX3 and AUX2 values.
            /// </summary>
            public eConnectorName[] PossibleOutsLogical
            {
                get
                {
                    return new eConnectorLogical[] { eConnectorLogical.ABV1, eConnectorLogical.ABV2, eConnectorLogical.ABV3, eConnectorLogical.Staging };
                }
            }
            public bool IsShiftMode
            {
                get
                {
                    // When the value has never been set, the variable's DefaultValue decides the
                    // mode. Only a 1 means shift mode.
                    return (IsShiftModeConfigurationVariable.Value ?? IsShiftModeConfigurationVariable.DefaultValue) == 1;
                }
                set
                {
                    // The flag is written first because InitializeOuts reads IsShiftMode.
                    // Rebuilding the lists is needed because the same values now map to different
                    // connectors.
                    IsShiftModeConfigurationVariable.Value = (byte)(value ? 1 : 0);
                    InitializeOuts();
                }
            }
            public ConfigurationVariable[] IsShiftModeCv => new ConfigurationVariable[] { new ConfigurationVariable(IsShiftModeConfigurationVariable, true) };
            public IFunctionMappingOutsSound OutsSound { get; }
            public Interfaces.Project.Sound.ISoundslot[] PossibleOutsSound => null;
            /// <summary>
            /// Index equals the key number, so two mappings for the same key have the same Index.
            /// </summary>
            public int Index => Key.Number;

            public string Name
            {
                get
                {

                    // The text is built from the key number plus a direction suffix. For example,
                    // key 5 with Direction Up gives "F5, vorwärts", and with no direction it gives
                    // just "F5".
                    var r = $"F{Key.Number}";
                    if (Direction == eDirections.Up)
                        r += ", vorwärts";
                    else if (Direction == eDirections.Down)
                        r += ", rückwärts";
                    return r;
                }
                set
                {
                    value = string.Empty;
                }
            }
            public IFunctionKey[] PossibleSwitchingFunctions { get; }
            public ConfigurationVariable[] OnsCv => null;
            public bool IsOnsMultiSelect => false;
            public bool HasOffs => false;
            public IFunctionMappingOffs Offs { get => null; }
            public ConfigurationVariable[] OffsCv => null;
            public bool HasDriving => false;
            public bool? Driving { get => null; set => value = null; }
            public ConfigurationVariable[] DrivingCv => null;
            public bool HasDirection => true;
            /// <summary>
            /// This covers every value that InitializeOuts reads and Outs_CollectionChanged
            /// writes. Keep it in step when an output is added.
            /// </summary>
            public ConfigurationVariable[] OutsCv =>
                new ConfigurationVariable[] { new ConfigurationVariable(AUX0_FRONTConfigurationVariable, true), new ConfigurationVariable(AUX0_REARConfigurationVariable, true), new ConfigurationVariable(AUX1ConfigurationVariable, true), new ConfigurationVariable(AUX2ConfigurationVariable, true), new ConfigurationVariable(AUX3ConfigurationVariable, true), new ConfigurationVariable(AUX4ConfigurationVariable, true), new ConfigurationVariable(StagingConfigurationVariable, true), new ConfigurationVariable(ABV1ConfigurationVariable, true), new ConfigurationVariable(ABV2ConfigurationVariable, true), new ConfigurationVariable(ABV3ConfigurationVariable, true),
                new ConfigurationVariable(Servo1ConfigurationVariable, true), new ConfigurationVariable(Servo2ConfigurationVariable, true) };
            public bool HasFunctionMappingInfo => false;
            public string FunctionMappingInfo { get => string.Empty; }
            /// <summary>
            /// An observable list of switching keys. GetList turns it into the key numbers as
            /// bytes.
            /// </summary>
            public class ZendalixIntelliDriveFunctionSimpleMappingOns : ObservableCollection<IFunctionKey>, IFunctionMappingOns
            {
                /// <summary>
                /// Numbers come out in the list's order, and an empty list gives an empty array.
                /// Each Number is stored as a byte, so it has to fit in that range.
                /// </summary>
                public byte[] GetList()
                {
                    var result = new List<byte>();
                    foreach (var entry in this)
                        result.Add(entry.Number);
                    return result.ToArray();
                }
            }

            /// <summary>
            /// Each side is packed into one int, and the ints are then compared. Bit 0 means
            /// Driving is true, bit 1 means Direction is Down, and bit n+2 is set for each
            /// switching key n. For example, F3 with Down gives 2 | (1 &lt;&lt; 5) = 34. This
            /// mapping's HasDriving is false, so bit 0 is never set on its own side.
            /// </summary>
            public int CompareTo(IFunctionMapping other)
            {
                int l = 0;
                int r = 0;

                if (HasDriving && Driving == true)
                    l |= 1;
                if (other.HasDriving && other.Driving == true)
                    r |= 1;
                if (HasDirection && Direction == eDirections.Down)
                    l |= 2;
                if (other.HasDirection && other.Direction == eDirections.Down)
                    r |= 2;

                // Addition binds tighter than the shift, so the shift count is Number + 2. Int
                // shifts use only the low five bits of the count, so distinct bits hold only for
                // key numbers up to 29.
                for (int t = 0; t < Ons.Count; t++)
                    l |= 1 << Ons[t].Number + 2;
                for (int t = 0; t < other.Ons.Count; t++)
                    r |= 1 << other.Ons[t].Number + 2;
                return l.CompareTo(r);
            }

        }

        public partial class ZendalixIntelliDriveFunctionMappingOutsPhysical : ObservableCollection<eConnectorName>, IFunctionMappingOutsPhysical
        {
            /// <summary>
            /// A back reference to the mapping that owns this list.
            /// </summary>
            public ZendalixIntelliDriveFunctionSimpleMapping FunctionSimpleMapping { get; private set; }
            List<eConnectorPhysical> list = new List<eConnectorPhysical>();
            /// <summary>
            /// The owning mapping is passed in and stored, so code working on the list can reach
            /// the mapping's key and mode.
            /// </summary>
            public ZendalixIntelliDriveFunctionMappingOutsPhysical(ZendalixIntelliDriveFunctionSimpleMapping functionSimpleMapping)
            {
                FunctionSimpleMapping = functionSimpleMapping;
            }
        }
    }
}
