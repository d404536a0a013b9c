/*
 * Exposes a decoder's connector and function-key settings as bindable properties, each backed by a
 * decoder configuration variable (CV). Each connector turns its physical name into a CV block
 * offset that grows in steps of ten. It then lazily fetches its effect, PWM, flag and parameter
 * CVs through Decoder.Decoder.GetConfigurationVariable and caches each one in a field on first
 * read. The connector type flags come from the A effect CV and from two bits of CV 47, which every
 * connector fetches with the same arguments, so setting one type rewrites those CVs and raises
 * change notifications for all eight type flags. Function keys place their RailCom CVs at 257 plus
 * twice the function number, and the constructor fixes that index before any RailCom CV is
 * fetched.
 */
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Sound;
using System;
using System.Text;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderEmergency : BaseDecoder, IRailcom, IMfx, ISelectrix, IMM, ISoundDucking, IFirmware,
        IEngineSpeedRate2, IEngineSpeedRate3, ICoupling, IEnergySavingLamp, INeonLight, IFade, IAutoOff, IShuntingTango, IABC,
        IWatchdog, ISounds, ISoundVolumeControl, ILoadControl
    {
        public partial class SolderaSmartDecoderEmergencyConnector : BaseDecoderConnector
        {
            /// <summary>
            /// Start of this connector's ten-CV block, counted from 257. AUX0_FRONT gets 0,
            /// AUX0_REAR 10, then AUX1 to AUX9 get 20 to 100. For AUX3 (offset 40), that puts the A
            /// effect at CV 297 and the B parameter 2 at CV 306.
            /// </summary>
            public ushort ConfigurationVariableOffset
            {
                get
                {
                    // ushort.MaxValue marks the offset as not yet computed. A name that matches
                    // none of the branches leaves it at that value, so the whole chain runs again
                    // on every read.
                    if (configurationVariableOffset == ushort.MaxValue)
                    {
                        if (Name.Equals(eConnectorPhysical.AUX0_FRONT))
                        {
                            configurationVariableOffset = 0;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX0_REAR))
                        {
                            configurationVariableOffset = 10;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX1))
                        {
                            configurationVariableOffset = 20;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX2))
                        {
                            configurationVariableOffset = 30;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX3))
                        {
                            configurationVariableOffset = 40;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX4))
                        {
                            configurationVariableOffset = 50;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX5))
                        {
                            configurationVariableOffset = 60;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX6))
                        {
                            configurationVariableOffset = 70;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX7))
                        {
                            configurationVariableOffset = 80;
                        }                        
                        else if (Name.Equals(eConnectorPhysical.AUX8))
                        {
                            configurationVariableOffset = 90;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX9))
                        {
                            configurationVariableOffset = 100;
                        }
                    }

                    return configurationVariableOffset;
                }
            }

            /// <summary>
            /// Lazily fetched on first read and cached, so the offset must resolve correctly before
            /// this getter is first called. The A effect value also decides the Off and Steam
            /// connector types below.
            /// </summary>
            public BrilaTor.Models.Decoders.ConfigurationVariable EffectAConfigurationVariable
            {
                get
                {
                    if (effectAConfigurationVariable == null)
                    {
                        // The CV number is 257 plus the block offset. The other A and B CVs follow
                        // at 258 to 266 with the same offset, one byte each.
                        effectAConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(257 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "A Effect", 0);
                    }

                    return effectAConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable PwmAConfigurationVariable
            {
                get
                {
                    if (pwmAConfigurationVariable == null)
                    {
                        pwmAConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(258 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "A PWM", 0);
                    }

                    return pwmAConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable FlagsAConfigurationVariable
            {
                get
                {
                    if (flagsAConfigurationVariable == null)
                    {
                        flagsAConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(259 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "A Flags", 0);
                    }

                    return flagsAConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable Param1AConfigurationVariable
            {
                get
                {
                    if (param1AConfigurationVariable == null)
                    {
                        param1AConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(260 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "A Parameter 1", 0);
                    }

                    return param1AConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable Param2AConfigurationVariable
            {
                get
                {
                    if (param2AConfigurationVariable == null)
                    {
                        param2AConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(261 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "A Parameter 2", 0);
                    }

                    return param2AConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable EffectBConfigurationVariable
            {
                get
                {
                    if (effectBConfigurationVariable == null)
                    {
                        effectBConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(262 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "B Effect", 0);
                    }

                    return effectBConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable PwmBConfigurationVariable
            {
                get
                {
                    if (pwmBConfigurationVariable == null)
                    {
                        pwmBConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(263 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "B PWM", 0);
                    }

                    return pwmBConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable FlagsBConfigurationVariable
            {
                get
                {
                    if (flagsBConfigurationVariable == null)
                    {
                        flagsBConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(264 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "B Flags", 0);
                    }

                    return flagsBConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable Param1BConfigurationVariable
            {
                get
                {
                    if (param1BConfigurationVariable == null)
                    {
                        param1BConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(265 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "B Parameter 1", 0);
                    }

                    return param1BConfigurationVariable;
                }
            }

            public BrilaTor.Models.Decoders.ConfigurationVariable Param2BConfigurationVariable
            {
                get
                {
                    if (param2BConfigurationVariable == null)
                    {
                        param2BConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(4, 0, (ushort)(266 + ConfigurationVariableOffset), eConfigurationVariableType.Byte, Name.ToString(), "B Parameter 2", 0);
                    }

                    return param2BConfigurationVariable;
                }
            }

            /// <summary>
            /// Every connector fetches CV 47, but only AUX4 and AUX5 read or change it, through bit
            /// values 4 and 8.
            /// </summary>
            public BrilaTor.Models.Decoders.ConfigurationVariable CouplingConfigurationVariable
            {
                get
                {
                    if (couplingConfigurationVariable == null)
                    {
                        couplingConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(0, 0, 47, eConfigurationVariableType.Byte, "Coupling", "Parameters", 0);
                    }

                    return couplingConfigurationVariable;
                }
            }

            public override bool HasConnectorTypeOff { get { return true; } }

            public override bool HasConnectorTypeLogic { get { return false; } }

            public override bool HasConnectorTypeSusi { get { return false; } }

            /// <summary>
            /// Limited to AUX4 and AUX5 because those are the only names with a bit in CV 47 in
            /// IsConnectorTypeCoupling and SetConnectorTypeCouplingOff.
            /// </summary>
            public override bool HasConnectorTypeCoupling { get { return Name.Equals(eConnectorPhysical.AUX4) || Name.Equals(eConnectorPhysical.AUX5); } }

            public override bool HasConnectorTypeLight { get { return true; } }

            public override bool HasConnectorTypeMotor { get { return false; } }

            public override bool HasConnectorTypeServo { get { return false; } }

            public override bool HasConnectorTypeSteam { get { return true; } }

            /// <summary>
            /// Off is true when the A effect CV, or its default if the CV has no value yet, equals
            /// 255.
            /// </summary>
            public override bool IsConnectorTypeOff
            {
                get
                {
                    return (EffectAConfigurationVariable.Value ?? EffectAConfigurationVariable.DefaultValue) == 255;
                }
                set
                {
                    // Assigning false changes no CV and only raises the notifications below.
                    if (value == true)
                    {
                        // The coupling bit is cleared first so this connector no longer reads as a
                        // coupling once it is switched off.
                        SetConnectorTypeCouplingOff();

                        EffectAConfigurationVariable.Value = 255;
                    }

                    // All eight type flags are notified because they are derived from the same
                    // CVs, so changing one can change what the others report.
                    OnPropertyChanged("IsConnectorTypeOff");
                    OnPropertyChanged("IsConnectorTypeLogic");
                    OnPropertyChanged("IsConnectorTypeSusi");
                    OnPropertyChanged("IsConnectorTypeCoupling");
                    OnPropertyChanged("IsConnectorTypeLight");
                    OnPropertyChanged("IsConnectorTypeMotor");
                    OnPropertyChanged("IsConnectorTypeServo");
                    OnPropertyChanged("IsConnectorTypeSteam");
                }
            }

            /// <summary>
            /// AUX4 tests the bit with value 4 and AUX5 the bit with value 8 in CV 47. For example,
            /// a CV 47 value of 12 makes both report true, while a value of 4 makes only AUX4
            /// report true. Any other connector always reports false.
            /// </summary>
            public override bool IsConnectorTypeCoupling
            {
                get
                {
                    if (Name.Equals(eConnectorPhysical.AUX4))
                    {
                        return ((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) & 4) > 0;
                    }
                    else if (Name.Equals(eConnectorPhysical.AUX5))
                    {
                        return ((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) & 8) > 0;
                    }
                    else
                    {
                        return false;
                    }
                }
                // Setting true only ORs in this connector's bit and leaves the A effect CV as it
                // is. Setting false changes nothing and only notifies.
                set
                {
                    if (value == true)
                    {
                        if (Name.Equals(eConnectorPhysical.AUX4))
                        {
                            // The stored value starts from the current value or the default, then
                            // gets bit value 4 added and is cast back to one byte.
                            CouplingConfigurationVariable.Value = (byte)((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) | 4);
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX5))
                        {
                            CouplingConfigurationVariable.Value = (byte)((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) | 8);
                        }
                    }

                    OnPropertyChanged("IsConnectorTypeOff");
                    OnPropertyChanged("IsConnectorTypeLogic");
                    OnPropertyChanged("IsConnectorTypeSusi");
                    OnPropertyChanged("IsConnectorTypeCoupling");
                    OnPropertyChanged("IsConnectorTypeLight");
                    OnPropertyChanged("IsConnectorTypeMotor");
                    OnPropertyChanged("IsConnectorTypeServo");
                    OnPropertyChanged("IsConnectorTypeSteam");
                }
            }

            /// <summary>
            /// Clears only this connector's coupling bit and keeps the rest of CV 47. For example,
            /// with CV 47 at 12, AUX4 writes 12 &amp; 0xFB = 8 and AUX5 writes 12 &amp; 0xF7 = 4.
            /// Other connectors leave the CV untouched.
            /// </summary>
            private void SetConnectorTypeCouplingOff()
            {
                if (Name.Equals(eConnectorPhysical.AUX4))
                {
                    CouplingConfigurationVariable.Value = (byte)((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) & 0xFB);
                }
                else if (Name.Equals(eConnectorPhysical.AUX5))
                {
                    CouplingConfigurationVariable.Value = (byte)((CouplingConfigurationVariable.Value ?? CouplingConfigurationVariable.DefaultValue) & 0xF7);
                }
            }

            public override bool IsConnectorTypeSteam
            {
                get
                {
                    // Steam is true when the A effect value, or its default, is 40, so it cannot
                    // be true at the same time as Off (255).
                    return (EffectAConfigurationVariable.Value ?? EffectAConfigurationVariable.DefaultValue) == 40;
                }
                set
                {
                    if (value == true)
                    {
                        SetConnectorTypeCouplingOff();

                        EffectAConfigurationVariable.Value = 40;
                    }
                    OnPropertyChanged("IsConnectorTypeOff");
                    OnPropertyChanged("IsConnectorTypeLogic");
                    OnPropertyChanged("IsConnectorTypeSusi");
                    OnPropertyChanged("IsConnectorTypeCoupling");
                    OnPropertyChanged("IsConnectorTypeLight");
                    OnPropertyChanged("IsConnectorTypeMotor");
                    OnPropertyChanged("IsConnectorTypeServo");
                    OnPropertyChanged("IsConnectorTypeSteam");
                }
            }

            /// <summary>
            /// Builds a new array on each read that wraps the A effect CV, the same CV that
            /// IsConnectorTypeOff reads and writes.
            /// </summary>
            public override ConfigurationVariable[] IsConnectorTypeOffCv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(EffectAConfigurationVariable, true)
                    };
                }
            }

            /// <summary>
            /// Logic, Susi, Light, Servo and Motor return null here; there is no CV list for these
            /// types.
            /// </summary>
            public override ConfigurationVariable[] IsConnectorTypeLogicCv { get { return null; } }

            public override ConfigurationVariable[] IsConnectorTypeSusiCv { get { return null; } }

            public override ConfigurationVariable[] IsConnectorTypeLightCv { get { return null; } }

            public override ConfigurationVariable[] IsConnectorTypeCouplingCv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(CouplingConfigurationVariable, true)
                    };
                }
            }

            public override ConfigurationVariable[] IsConnectorTypeSteamCv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(EffectAConfigurationVariable, true)
                    };
                }
            }

            public override ConfigurationVariable[] IsConnectorTypeServoCv { get { return null; } }

            public override ConfigurationVariable[] IsConnectorTypeMotorCv { get { return null; } }

            /// <summary>
            /// Dimming is always offered. Dim1 is backed by the A PWM CV (258 + offset) and Dim2 by
            /// the B PWM CV (263 + offset).
            /// </summary>
            public override bool HasDim1
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Reads the stored PWM value, or the default when none is stored. Writing stores the
            /// byte directly, with no scaling.
            /// </summary>
            public override byte Dim1
            {
                get
                {
                    return PwmAConfigurationVariable.Value ?? PwmAConfigurationVariable.DefaultValue;
                }
                set
                {
                    PwmAConfigurationVariable.Value = value;

                    OnPropertyChanged("Dim1");
                }
            }

            public override ConfigurationVariable[] Dim1Cv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(PwmAConfigurationVariable, true)
                    };
                }
            }

            public override uint Dim1Maximum
            {
                get
                {
                    return byte.MaxValue;
                }
            }

            /// <summary>
            /// Factor from the raw byte to the displayed value. At the maximum of 255 it gives 255
            /// × 0.392156 ≈ 100.0, and a raw 128 shows as about 50.2.
            /// </summary>
            public override double Dim1Multiplier
            {
                get
                {
                    return 0.392156;
                }
            }

            public override bool HasDim2
            {
                get
                {
                    return true;
                }
            }

            public override byte Dim2
            {
                get
                {
                    return PwmBConfigurationVariable.Value ?? PwmBConfigurationVariable.DefaultValue;
                }
                set
                {
                    PwmBConfigurationVariable.Value = value;
                    OnPropertyChanged("Dim2");
                }
            }

            public override uint Dim2Maximum
            {
                get
                {
                    return byte.MaxValue;
                }
            }

            public override double Dim2Multiplier
            {
                get
                {
                    return 0.392156;
                }
            }

            /// <summary>
            /// Builds a new array on each read that wraps the B PWM CV, the same CV Dim2 reads and
            /// writes.
            /// </summary>
            public override ConfigurationVariable[] Dim2Cv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(PwmBConfigurationVariable, true)
                    };
                }
            }

            public override bool HasAutoOff { get { return true; } }

            /// <summary>
            /// One auto-off CV per connector: AUX0_REAR uses 181 and AUX1 to AUX9 use 182 to 190.
            /// The starting value 180 covers AUX0_FRONT and any name not listed.
            /// </summary>
            public BrilaTor.Models.Decoders.ConfigurationVariable AutoOffTimeConfigurationVariable
            {
                get
                {
                    if (autoOffTimeConfigurationVariable == null)
                    {
                        // Any name not matched below, including AUX0_FRONT, keeps CV 180.
                        ushort cv = 180;

                        if (Name.Equals(eConnectorPhysical.AUX0_REAR))
                        {
                            cv = 181;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX1))
                        {
                            cv = 182;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX2))
                        {
                            cv = 183;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX3))
                        {
                            cv = 184;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX4))
                        {
                            cv = 185;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX5))
                        {
                            cv = 186;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX6))
                        {
                            cv = 187;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX7))
                        {
                            cv = 188;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX8))
                        {
                            cv = 189;
                        }
                        else if (Name.Equals(eConnectorPhysical.AUX9))
                        {
                            cv = 190;
                        }

                        // Fetched once and cached, so the connector name must not change after the
                        // first read if it should pick a different CV.
                        autoOffTimeConfigurationVariable = Decoder.Decoder.GetConfigurationVariable(0, 0, cv, eConfigurationVariableType.Byte, Name.ToString(), "Auto Off Time", 6);
                    }

                    return autoOffTimeConfigurationVariable;
                }
            }

            /// <summary>
            /// The raw byte is returned as uint; the displayed time is raw × AutoOffTimeMultiplier.
            /// </summary>
            public override uint AutoOffTime
            {
                get
                {
                    return AutoOffTimeConfigurationVariable.Value ?? AutoOffTimeConfigurationVariable.DefaultValue;
                }
                set
                {
                    // The value is stored in a single byte; AutoOffTimeMaximum reports 255 as the
                    // upper bound callers should respect.
                    AutoOffTimeConfigurationVariable.Value = (byte)value;

                    OnPropertyChanged("AutoOffTime");
                }
            }

            public override uint AutoOffTimeMaximum
            {
                get
                {
                    return byte.MaxValue;
                }
            }

            /// <summary>
            /// Each raw step counts as 0.5, so the raw maximum of 255 shows as 127.5 and a raw 6
            /// shows as 3.0.
            /// </summary>
            public override double AutoOffTimeMultiplier
            {
                get
                {
                    return 0.5;
                }
            }

            public override ConfigurationVariable[] AutoOffTimeCv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(AutoOffTimeConfigurationVariable, true)
                    };
                }
            }

            /// <summary>
            /// Goes through the AutoOffTime setter rather than writing the CV directly, so the
            /// AutoOffTime change notification is also raised.
            /// </summary>
            public override void AutoOffTimeFactoryReset()
            {
                AutoOffTime = AutoOffTimeConfigurationVariable.DefaultValue;
            }
        }

        public partial class SmartDecoderEmergencyFunctionKey : BaseDecoderFunctionKey, IRailcomFunction, IMfxFunction
        {
            #region Railcom

            /// <summary>
            /// railComFunctionIndex is the first of the two RailCom CVs for this key. It holds the
            /// category bits 5 and 6 and the moment bit 7. The icon CV sits at index + 1.
            /// </summary>
            private ushort railComFunctionIndex;
            /// <summary>
            /// Both fields refer to the same CV at railComFunctionIndex and read bit 5 and bit 6 of
            /// it. Together they make the two-bit RailCom function type.
            /// </summary>
            private BrilaTor.Models.Decoders.ConfigurationVariable functionRailComType5ConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable functionRailComType6ConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable functionRailComIconConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable isFunctionMomentConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable isFunctionInverseConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable enabledAtDirectCurrentConfigurationVariable;

            #endregion

            #region Mfx

            /// <summary>
            /// First of three consecutive mfx CVs for this key, set in the constructor to 357 + 3 ×
            /// function number (F0 → 357, F2 → 363).
            /// </summary>
            private ushort mfxFunctionIndex;
            private BrilaTor.Models.Decoders.ConfigurationVariable functionMfxIcon1ConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable functionMfxIcon2ConfigurationVariable;
            private BrilaTor.Models.Decoders.ConfigurationVariable functionMfxIcon3ConfigurationVariable;

            #endregion
            /// <summary>
            /// Both indices must be set before any lazily cached CV is read. The icon read in this
            /// constructor depends on railComFunctionIndex already being correct.
            /// </summary>
            public SmartDecoderEmergencyFunctionKey(Function function) : base(function)
            {

                // F0 → 257, F1 → 259, F5 → 267. Each key owns two CVs: this one for the category
                // and moment bits, and the next one for the icon.
                railComFunctionIndex = (ushort)(257 + (function.Number * 2));
                // Only a key still showing its generic name, such as "F5", is renamed. A name
                // already set through Function.Name.Translation is kept.
                if (Name.Equals(string.Format("F{0}", function.Number.ToString())))
                {
                    // Reading the icon here creates and caches the icon CV at railComFunctionIndex
                    // + 1, which is why the index is assigned first.
                    if (FunctionRailComIcon != eFunctionIcon.F)
                    {
                        // The translation key is built from the icon's enum name under
                        // eFunctionIconRailCom. The result is stored through the Name setter into
                        // Function.Name.Translation.
                        Name = BrilaTor.Translation.Translation.GetTranslation($"eFunctionIconRailCom.{FunctionRailComIcon.ToString()}", false);
                    }
                }

                // Computed after the rename, but nothing above depends on it.
                mfxFunctionIndex = (ushort)(357 + (function.Number * 3));

            }

            /// <summary>
            /// Hides the base Name. A non-empty translation stored on the Function wins, and an
            /// empty one falls back to base.Name, so assigning an empty string restores the base
            /// name.
            /// </summary>
            public new string Name
            {
                get
                {
                    if (this.Function.Name.Translation != string.Empty)
                    {
                        return this.Function.Name.Translation;
                    }

                    return base.Name;
                }
                set
                {
                    this.Function.Name.Translation = value;

                    OnPropertyChanged("Name");
                }
            }

            public bool HasRailcomFunction { get { return true; } }

            /// <summary>
            /// Bit 5 of CV railComFunctionIndex, fetched once and cached. It becomes bit 0 of
            /// FunctionRailComType.
            /// </summary>
            private BrilaTor.Models.Decoders.ConfigurationVariable FunctionRailComType5ConfigurationVariable
            {
                get
                {
                    if (functionRailComType5ConfigurationVariable == null)
                    {

                        functionRailComType5ConfigurationVariable = this.Function.Decoder.GetConfigurationVariable(1, 1, railComFunctionIndex, eConfigurationVariableType.Bit5, string.Format("RailCom Plus F{0}", Function.Number.ToString()), "Kategorie1", 0);
                    }

                    return functionRailComType5ConfigurationVariable;
                }
            }

            private BrilaTor.Models.Decoders.ConfigurationVariable FunctionRailComType6ConfigurationVariable
            {
                get
                {
                    if (functionRailComType6ConfigurationVariable == null)
                    {

                        functionRailComType6ConfigurationVariable = this.Function.Decoder.GetConfigurationVariable(1, 1, railComFunctionIndex, eConfigurationVariableType.Bit6, string.Format("RailCom Plus F{0}", Function.Number.ToString()), "Kategorie2", 0);
                    }

                    return functionRailComType6ConfigurationVariable;
                }
            }

            /// <summary>
            /// Combines bit 5 as the low bit and bit 6 as the next bit of the type value. Bit 5 = 1
            /// and bit 6 = 1 give 3; bit 5 = 0 and bit 6 = 1 give 2. A null value counts as 0 here
            /// instead of falling back to the default.
            /// </summary>
            public eFunctionType FunctionRailComType
            {
                get
                {
                    Byte consist1 = 0;
                    Byte consist2 = 0;

                    if (FunctionRailComType5ConfigurationVariable.Value == null)
                    {
                        consist1 = 0;
                    }
                    else
                    {
                        consist1 = (Byte)FunctionRailComType5ConfigurationVariable.Value;
                    }

                    if (FunctionRailComType6ConfigurationVariable.Value == null)
                    {
                        consist2 = 0;
                    }
                    else
                    {
                        // The bit 6 value is shifted left by one so it lands on bit value 2 next
                        // to bit 5's value 1.
                        consist2 = (byte)(Convert.ToByte(FunctionRailComType6ConfigurationVariable.Value) << 1);
                    }

                    return (eFunctionType)(consist1 | consist2);
                }
                set
                {
                    // Splits the type back into two bit CVs. For example, value 2 writes 0 to bit
                    // 5 and 1 to bit 6, and value 3 writes 1 to both.
                    FunctionRailComType5ConfigurationVariable.Value = Convert.ToByte(Convert.ToBoolean((byte)value & 1));
                    FunctionRailComType6ConfigurationVariable.Value = Convert.ToByte(Convert.ToBoolean((byte)value & 2));

                    OnPropertyChanged("FunctionRailComType");
                }
            }

            public ConfigurationVariable[] FunctionRailComTypeCv
            {
                get
                {
                    return new ConfigurationVariable[] {
                        new ConfigurationVariable(FunctionRailComType5ConfigurationVariable, true),
                        new ConfigurationVariable(FunctionRailComType6ConfigurationVariable, true) };
                }
            }

            /// <summary>
            /// The icon byte sits in the CV right after the category CV, so F0 uses 258 and F5 uses
            /// 268.
            /// </summary>
            private BrilaTor.Models.Decoders.ConfigurationVariable FunctionRailComIconConfigurationVariable
            {
                get
                {
                    if (functionRailComIconConfigurationVariable == null)
                    {
                        functionRailComIconConfigurationVariable = Function.Decoder.GetConfigurationVariable(1, 1, (ushort)(railComFunctionIndex + 1), eConfigurationVariableType.Byte, $"F{Function.Number.ToString()} Railcom Icon", "", 0);
                    }

                    return functionRailComIconConfigurationVariable;
                }
            }

            /// <summary>
            /// Returns the stored icon byte, or the default when none is stored, cast to
            /// eFunctionIcon.
            /// </summary>
            public eFunctionIcon FunctionRailComIcon
            {
                get
                {
                    return (eFunctionIcon)(FunctionRailComIconConfigurationVariable.Value ?? FunctionRailComIconConfigurationVariable.DefaultValue);
                }
                set
                {
                    // The icon is written both to the CV and to Function.RailcomIcon so that the
                    // two stay in step.
                    FunctionRailComIconConfigurationVariable.Value = ((byte)value);
                    Function.RailcomIcon = value;

                    OnPropertyChanged("FunctionRailComIcon");
                }
            }

            public ConfigurationVariable[] FunctionRailComIconCv
            {
                get
                {
                    return new ConfigurationVariable[]
                    {
                        new ConfigurationVariable(FunctionRailComIconConfigurationVariable, true)
                    };
                }
            }

            /// <summary>
            /// Restores the default into the CV and then copies the resulting icon to
            /// Function.RailcomIcon. Unlike the setter, it raises no change notification.
            /// </summary>
            public virtual void FunctionRailComIconFactoryReset()
            {
                FunctionRailComIconConfigurationVariable.Value = (FunctionRailComIconConfigurationVariable.DefaultValue);
                Function.RailcomIcon = FunctionRailComIcon;
            }

            /// <summary>
            /// Bit 7 of the same CV that holds the category bits 5 and 6, fetched once and cached.
            /// </summary>
            private BrilaTor.Models.Decoders.ConfigurationVariable IsFunctionMomentConfigurationVariable
            {
                get
                {
                    if (isFunctionMomentConfigurationVariable == null)
                    {

                        isFunctionMomentConfigurationVariable = Function.Decoder.GetConfigurationVariable(1, 1, railComFunctionIndex, eConfigurationVariableType.Bit7, string.Format("F{0}RailCom Moment", Function.Number.ToString()), "", 0);
                    }

                    return isFunctionMomentConfigurationVariable;
                }
            }
        }
    }
}
