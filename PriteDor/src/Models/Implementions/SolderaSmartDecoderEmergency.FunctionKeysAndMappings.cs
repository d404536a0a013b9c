/*
 * Adapts a library emergency decoder: the constructor hands the library object to the base class,
 * function keys are created as SmartDecoderEmergencyFunctionKey, and the firmware calls are
 * forwarded to the library decoder. Each function key property creates its CV on first use, caches
 * it in a field and reads Value, or DefaultValue when Value is null. The complex mapping block
 * keeps name, direction and driving in memory only, exposes its CV arrays as null, and holds five
 * collections of ons, offs and outputs that Remove empties.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Models.Decoders;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using BrilaTorConfigurationVariable = BrilaTor.Models.Decoders.ConfigurationVariable;
using LibraryDecoder = BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderEmergency;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderEmergency
    {
        /// <summary>
        /// Adds nothing beyond the base constructor, which receives the library decoder.
        /// </summary>
        public SolderaSmartDecoderEmergency(LibraryDecoder decoder) : base(decoder)
        {
        }

        /// <summary>
        /// Every key the base class creates comes from this factory, so every key of this decoder
        /// is a SmartDecoderEmergencyFunctionKey.
        /// </summary>
        protected override IFunctionKey CreateFunctionKey(Function function)
        {
            return new SmartDecoderEmergencyFunctionKey(function);
        }

        #region IFirmware

        /// <summary>
        /// The cast relies on Decoder holding a LibraryDecoder; any other type throws
        /// InvalidCastException instead of returning a task.
        /// </summary>
        public Task<bool> FirmwareCheckUpdate()
        {
            return ((LibraryDecoder)Decoder).FirmwareCheckUpdate();
        }

        /// <summary>
        /// The optional progressState is passed through as given, null included.
        /// </summary>
        public Task<bool> UpdateFirmware(IProgressState progressState = null)
        {
            return ((LibraryDecoder)Decoder).UpdateFirmware(progressState);
        }

        #endregion

        public partial class SolderaSmartDecoderEmergencyConnector
        {
            /// <summary>
            /// Starts at ushort.MaxValue, the largest value of the type, rather than at 0.
            /// </summary>
            private ushort configurationVariableOffset = ushort.MaxValue;
            /// <summary>
            /// The A and B sets each have effect, PWM, flags and two parameter CVs, and coupling
            /// and auto-off time have one each; all of them start null.
            /// </summary>
            private BrilaTorConfigurationVariable effectAConfigurationVariable;
            private BrilaTorConfigurationVariable pwmAConfigurationVariable;
            private BrilaTorConfigurationVariable flagsAConfigurationVariable;
            private BrilaTorConfigurationVariable param1AConfigurationVariable;
            private BrilaTorConfigurationVariable param2AConfigurationVariable;
            private BrilaTorConfigurationVariable effectBConfigurationVariable;
            private BrilaTorConfigurationVariable pwmBConfigurationVariable;
            private BrilaTorConfigurationVariable flagsBConfigurationVariable;
            private BrilaTorConfigurationVariable param1BConfigurationVariable;
            private BrilaTorConfigurationVariable param2BConfigurationVariable;
            private BrilaTorConfigurationVariable couplingConfigurationVariable;
            private BrilaTorConfigurationVariable autoOffTimeConfigurationVariable;

            public SolderaSmartDecoderEmergencyConnector(SolderaSmartDecoderEmergency decoder, eConnectorName name) : base(decoder, name)
            {
            }
        }

        public partial class SmartDecoderEmergencyFunctionKey
        {
            public bool IsFunctionMoment
            {
                // Only a byte of exactly 1 reads true, so any other stored value reads false; an
                // unset Value falls back to DefaultValue.
                get => (IsFunctionMomentConfigurationVariable.Value ?? IsFunctionMomentConfigurationVariable.DefaultValue) == 1;
                set
                {
                    // The CV gets 1 or 0 and Function.IsMoment the same bool, so the CV and the
                    // function stay in step.
                    IsFunctionMomentConfigurationVariable.Value = (byte)(value ? 1 : 0);
                    Function.IsMoment = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Bit 4 of the key's RailCom flags CV (beside the category bits 5 and 6 and the moment bit 7).
            /// </summary>
            private BrilaTorConfigurationVariable IsFunctionInverseConfigurationVariable
            {
                get
                {
                    // The CV is created only on the first access and reused afterwards; for
                    // Function.Number 3 it is named "F3 Inverse", and its default of 0 makes an
                    // unset CV read false.
                    if (isFunctionInverseConfigurationVariable == null)
                        isFunctionInverseConfigurationVariable = Function.Decoder.GetConfigurationVariable(1, 1, railComFunctionIndex, eConfigurationVariableType.Bit4, $"F{Function.Number} Inverse", "", 0);
                    return isFunctionInverseConfigurationVariable;
                }
            }

            public bool IsFunctionInverse
            {
                // Same rule as IsFunctionMoment: only 1 counts as true.
                get => (IsFunctionInverseConfigurationVariable.Value ?? IsFunctionInverseConfigurationVariable.DefaultValue) == 1;
                set
                {
                    IsFunctionInverseConfigurationVariable.Value = (byte)(value ? 1 : 0);
                    // Mirrors the value into Function.IsInverse so the function matches the CV.
                    Function.IsInverse = value;
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// Fixed to true, so mfx support is always reported.
            /// </summary>
            public bool HasMfxFunction => true;

            /// <summary>
            /// The first of the key's three mfx CVs.
            /// </summary>
            private BrilaTorConfigurationVariable FunctionMfxIcon1ConfigurationVariable
            {
                get
                {
                    // Created once at mfxFunctionIndex as a whole byte, named for example "F3 mfx
                    // Icon", with a default of 0.
                    if (functionMfxIcon1ConfigurationVariable == null)
                        functionMfxIcon1ConfigurationVariable = Function.Decoder.GetConfigurationVariable(1, 1, mfxFunctionIndex, eConfigurationVariableType.Byte, $"F{Function.Number} mfx Icon", "", 0);
                    return functionMfxIcon1ConfigurationVariable;
                }
            }

            public byte FunctionMfxIcon
            {
                // The raw byte is returned with no mapping, so an unset CV reads as its default of
                // 0.
                get => FunctionMfxIcon1ConfigurationVariable.Value ?? FunctionMfxIcon1ConfigurationVariable.DefaultValue;
                set
                {
                    // Unlike the two bool setters, this one changes no property of Function.
                    FunctionMfxIcon1ConfigurationVariable.Value = value;
                    OnPropertyChanged();
                }
            }
        }

        public partial class SmartDecoderEmergencyFunctionMappingComplexBlock : INotifyPropertyChanged, IComparable<IFunctionMapping>
        {
            /// <summary>
            /// While null, Name is built from the ons.
            /// </summary>
            private string name;
            /// <summary>
            /// Direction and driving are stored only in these fields, with no CV behind them, and
            /// are null until set.
            /// </summary>
            private eDirections? direction;
            private bool? driving;

            public SmartDecoderEmergencyFunctionMappingComplexBlock(SolderaSmartDecoderEmergency decoder)
            {
                Decoder = decoder;
                // The key list is taken once here, so keys the decoder adds later do not show up
                // in PossibleSwitchingFunctions.
                PossibleSwitchingFunctions = decoder.GetFunctionKeys();
            }

            public SolderaSmartDecoderEmergency Decoder { get; private set; }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
            {
                // With no subscriber the null-conditional call does nothing; the property name
                // comes from CallerMemberName unless given.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }

            public int Index { get; set; }

            public string Name
            {
                // With ons named F1 and F2 this reads "F1, F2"; setting Name back to null brings
                // that joined form back.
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
                    OnPropertyChanged();
                }
            }

            /// <summary>
            /// These null CV arrays hold no CVs, so direction, driving, ons, offs and outs live
            /// only in this object.
            /// </summary>
            public ConfigurationVariable[] DirectionCv => null;

            public bool HasDriving => true;

            public bool? Driving
            {
                get => driving;
                set
                {
                    driving = value;
                    OnPropertyChanged();
                }
            }

            public ConfigurationVariable[] DrivingCv => null;

            /// <summary>
            /// Each mapping gets its own collection, and the get-only property means it is never
            /// replaced, only cleared.
            /// </summary>
            public IFunctionMappingOns Ons { get; } = new SmartDecoderEmergencyFunctionComplexMappingOns();

            public ConfigurationVariable[] OnsCv => null;

            public bool IsOnsMultiSelect => true;

            public bool HasOffs => true;

            public IFunctionMappingOffs Offs { get; } = new SmartDecoderEmergencyFunctionComplexMappingOffs();

            public ConfigurationVariable[] OffsCv => null;

            public IFunctionMappingOutsPhysical OutsPhysical { get; } = new SmartDecoderEmergencyFunctionComplexMappingOutsPhysical();

            /// <summary>
            /// The list is rebuilt on every read and keeps the connector names whose runtime type
            /// is not eConnectorLogical; PossibleOutsLogical keeps the rest, so every name lands in
            /// exactly one of the two lists.
            /// </summary>
            public eConnectorName[] PossibleOutsPhysical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => !(connector is eConnectorLogical)).ToArray();

            public IFunctionMappingOutsLogical OutsLogical { get; } = new SmartDecoderEmergencyFunctionComplexMappingOutsLogical();

            public eConnectorName[] PossibleOutsLogical => Decoder.Decoder.Connectors.Select(connector => connector.Name).Where(connector => connector is eConnectorLogical).ToArray();

            public IFunctionMappingOutsSound OutsSound { get; } = new SmartDecoderEmergencyFunctionComplexMappingOutsSound();

            /// <summary>
            /// Asks the decoder on every read, so the list follows the current sound slots.
            /// </summary>
            public ISoundslot[] PossibleOutsSound => Decoder.GetSoundslots();

            public ConfigurationVariable[] OutsCv => null;

            public IFunctionKey[] PossibleSwitchingFunctions { get; private set; }

            public bool HasFunctionMappingInfo => false;

            public string FunctionMappingInfo => string.Empty;

            public void Truncate()
            {
            }

            /// <summary>
            /// Clears all five collections but leaves Name, Direction, Driving and Index as they
            /// are.
            /// </summary>
            public void Remove()
            {
                Ons.Clear();
                Offs.Clear();
                OutsPhysical.Clear();
                OutsLogical.Clear();
                OutsSound.Clear();
            }
        }
    }
}
