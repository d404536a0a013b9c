/*
 * Validate sorts a function-mapping complex block by the outputs it drives, then writes its
 * configuration variables into one or two decoder function-mapping slots. It works on a copy of
 * the physical outputs with the loco connectors and the extended IO/AUX connectors taken out, and
 * derives three flags from it: extended connector used, other aux or logical output used, and
 * sound output used. These flags select one of seven layouts. Loco connectors are handed to
 * per-connector mappings from the loco processor, and those lines' OnsCv lead the block's own
 * OnsCv. Each slot layout reuses any slot the block already holds and otherwise claims free slots
 * from Decoder. It fills the slot CVs through the Set...ConfigurationVariables helpers and
 * publishes DirectionCv, OnsCv and OutsCv as wrappers around those slot CVs.
 */
using BrilaTor.Enums;
using SolderaLocoProcessor;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Sound;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrilaTor;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project;

namespace PriteDor.Models.Implementions
{
    public partial class SolderaSmartDecoderXP5_1
        : BaseDecoder
            , IControlTheoryXP5_1  //Control Theory
            , IRailcom  //Railcom 
            , IDccCommandStationImprovments //DCC Improvments
            , IMfx
            , ISelectrix
            , IMM
            , IRadio
            , ISusi
            , IExtendedBlinkGenerators
            , ISoundDucking
            , ISoundNoiseGate
            , IFirmware
            , IReset
            , IDC
            , IABC
            , IHLU
            , IConstantBrakingDistance
            , IEngineSpeedRate2
            , IEngineSpeedRate3
            , ICoupling
            , IEnergySavingLamp
            , INeonLight
            , IFade
            , IServo1
            , IServo2
            , IServo3
            , IServo4
            , IServo5
            , IServo6
            , IBlinkGenerator1
            , IBlinkGenerator2
            , IBlinkGenerator3
            , IBlinkGenerator4
            , IAutoOff
            , IShuntingTango
            , IWatchdog
            , IPowerManagement
            , ISounds
            , ISoundVolumeControl
            , ILoadControl
            , IEngineDirectCurrent
            , ISoundSpeedStep
            , ISoundStageAlternativeProcessing
            , IErrorLog
            , IFunctionKeyEventTrigger1
    {
        public partial class SmartDecoderXP5_1FunctionMappingComplexBlock : IFunctionMapping
        {
            #region ComplexBlock Implemenation
            /// <summary>
            /// Validates the current block and sets up all required slot lines accordingly
            /// </summary>
            private void Validate()
            {
                #region Identify mapping type
                // Ons plus Offs counts the function entries, with Direction left out; the short
                // layouts below compare it against how many key CVs they have room for (three for
                // aux, two for sound).
                int functionCountWithoutDirection = Ons.Count + Offs.Count;
                List<eConnectorName> outsToTest = new List<eConnectorName>();
                // Copies OutsPhysical so the removals below leave the block's own list untouched;
                // the seven loco connectors are dropped because the cleanup region gives them to
                // loco processor lines instead of counting them as aux.
                outsToTest.AddRange(OutsPhysical);


                //loco mapping
                outsToTest.Remove(eConnectorPhysical.LocoA1);
                outsToTest.Remove(eConnectorPhysical.LocoA2);
                outsToTest.Remove(eConnectorPhysical.LocoA3);
                outsToTest.Remove(eConnectorPhysical.LocoA4);
                outsToTest.Remove(eConnectorPhysical.LocoA5);
                outsToTest.Remove(eConnectorPhysical.LocoA6);
                outsToTest.Remove(eConnectorPhysical.LocoA7);

                #region Find the highest extended aux usage
                // Set when any of the eight extended IO/AUX connectors appears among the physical
                // outputs; it is tested before every other flag when the layout is chosen.
                bool ioExtendedAuxRequired = false;

                foreach (eConnectorName current in new eConnectorName[]
                {
                    eConnectorPhysical.ExtendedIO1,
                    eConnectorPhysical.ExtendedIO2,
                    eConnectorPhysical.ExtendedIO3,
                    eConnectorPhysical.ExtendedAUX1,
                    eConnectorPhysical.ExtendedAUX2,
                    eConnectorPhysical.ExtendedAUX3,
                    eConnectorPhysical.ExtendedAUX4,
                    eConnectorPhysical.ExtendedAUX5
                })
                {
                    // Contains is checked before Remove so the flag records presence, and Remove
                    // runs either way so these connectors never count toward aux below.
                    if (outsToTest.Contains(current))
                    {
                        ioExtendedAuxRequired = true;
                    }
                    outsToTest.Remove(current);
                }
                #endregion

                // Only physical connectors left after both removals, plus every logical output,
                // make this an aux block. Example: physical outputs LocoA1 and one other ordinary
                // connector with no logical outputs leave one entry, so aux is true; LocoA1 alone
                // leaves zero and aux is false.
                bool aux = (outsToTest.Count + OutsLogical.Count) > 0;

                // Any sound output at all, whatever the count, marks the block as needing the
                // sound CVs.
                bool sound = OutsSound.Count > 0;
                #endregion

                #region Cleanup
                // The loco lines are rebuilt from scratch when the block uses them now or still
                // holds some from an earlier run, so a loco connector that was removed leaves no
                // line behind.
                if (UseLocoMappingLines() || (LocoMappingLines.Count > 0))
                {
                    // Each stored line is told to Remove itself before it leaves the list; index 0
                    // is taken every round because RemoveAt shifts the rest down, and the loop
                    // stops once the list is empty.
                    while (LocoMappingLines.Count > 0)
                    {
                        LocoMappingLines[0].Remove();
                        LocoMappingLines.RemoveAt(0);
                    }

                    //handle the directionoffs
                    foreach (eConnectorName currentLoco in new eConnectorName[]
                    {
                            eConnectorPhysical.LocoA1,
                            eConnectorPhysical.LocoA2,
                            eConnectorPhysical.LocoA3,
                            eConnectorPhysical.LocoA4,
                            eConnectorPhysical.LocoA5,
                            eConnectorPhysical.LocoA6,
                            eConnectorPhysical.LocoA7
                        }) //go through all loco outputs
                    {
                        // Only loco connectors present in the original OutsPhysical get a line;
                        // outsToTest cannot be used here because they were stripped from it.
                        if (OutsPhysical.Contains(currentLoco))  //if the output is contained then perform actions
                        {
                            IFunctionMapping locoMapping = Decoder.LocoProcessor.GetFunctionMappingForConnector(currentLoco); //get interface
                            // The mapping is cleared before filling, so the Ons, Offs and
                            // Direction set below replace any earlier entries instead of adding to
                            // them.
                            locoMapping.Remove(); //reset all lines

                            //mapped functiosn
                            for (int i = 0; i < Ons.Count; i++)
                            {
                                // Every on-function of the block is copied in order, so the loco
                                // line reacts to the same entries as the block.
                                locoMapping.Ons.Add(Ons[i]);
                            }
                            //reversed function outputs
                            for (int i = 0; i < Offs.Count; i++)
                            {
                                // Offs are copied the same way, keeping the loco line's reversed
                                // entries in step with the block.
                                locoMapping.Offs.Add(Offs[i]);
                            }

                            // The loco line shares the block's Direction setting.
                            locoMapping.Direction = Direction;

                            // The explicit cast needs the loco processor to return a
                            // SolderaLocoProcessorFunctionMapping, and any other IFunctionMapping
                            // type throws InvalidCastException here. The line is stored so that
                            // every later region can collect its OnsCv.
                            LocoMappingLines.Add((SolderaLocoProcessorFunctionMapping)locoMapping);
                        }
                    }
                }
                #endregion

                #region No mapping (Off)
                // With no extended, aux or sound output the block needs no slot at all, only the
                // loco lines if there are any.
                if (!ioExtendedAuxRequired && !aux && !sound)
                {
                    // Both slot references are dropped; in the other layouts a slot that is
                    // already held is reused instead of being reallocated.
                    FunctionMappingSlot1 = null;
                    FunctionMappingSlot2 = null;

                    // Without a slot there is no information CV0 for DirectionCv to wrap.
                    DirectionCv = null;

                    //if LocoLines is used then write the remaining RawConfigurationVariables to the Function Mapping
                    if (LocoMappingLines.Count > 0)
                    {
                        // OnsCv here is only the loco lines' OnsCv joined together, in the order
                        // the loco connectors were visited, LocoA1 first.
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        OnsCv = onsCvList.ToArray();
                    }
                    else
                    {
                        // With neither a slot nor a loco line there is nothing left to expose.
                        OnsCv = null;
                    }

                    // Without a slot there are no option CVs, so OutsCv is null in this layout
                    // whether or not loco lines exist.
                    OutsCv = null;

                    // Returning here skips every slot layout below.
                    return;
                }
                #endregion

                #region Extended Aux
                // This is checked first, so any extended IO/AUX connector selects this one-slot
                // layout even when aux or sound outputs are also present, and no function-count
                // limit is applied.
                if (ioExtendedAuxRequired)
                {
                    //slot 1 alwas required)
                    if (FunctionMappingSlot1 == null)
                    {
                        // A block without a first slot asks Decoder for an unused one, passing
                        // false as every one-slot layout does; the two-slot layouts pass true.
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(false);
                    }

                    //slot 2 not required
                    FunctionMappingSlot2 = null;

                    // BlockType names the layout whose CV positions are filled below.
                    BlockType = eFunctionMappingComplexBlockType.ExtendedAux;

                    // CV0 of the first slot receives the information value in every slot layout,
                    // and it is the CV that DirectionCv wraps.
                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    // Only three key CVs, CV1 to CV3, are filled; the remaining eight key
                    // parameters are passed null.
                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        FunctionMappingSlot1.ConfigurationVariable3,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null
                        );

                    // The extended-aux helper takes CV4 to CV7, which completes the slot's eight
                    // CVs.
                    SetExtendedAuxConfigurationVariables(FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6,
                        FunctionMappingSlot1.ConfigurationVariable7);

                    // DirectionCv is a new one-element array on each run, wrapping the first
                    // slot's CV0.
                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };

                    //the outputs
                    {
                        // The loco lines' OnsCv come first and the slot's key CVs follow, in the
                        // same order they were passed to the helper.
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        //function keys
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));

                        OnsCv = onsCvList.ToArray();
                    }

                    //the options
                    {
                        // OutsCv lists the four extended-aux CVs in slot order.
                        List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                        //function key aux configurations
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));
                        OutsCv = optsCvList.ToArray();
                    }
                }
                #endregion

                #region Aux Short
                else if (functionCountWithoutDirection < 4 && aux && !sound) //if aux and not sound datagram can be reduced to 4 bytes (only one slot required)
                {
                    //slot 1 alwas required)
                    if (FunctionMappingSlot1 == null)
                    {
                        // This layout is reached without extended connectors when aux outputs
                        // exist, sound does not, and Ons plus Offs is under 4. Example: 2 ons and
                        // 1 off give 3, which fits CV1 to CV3, while 2 ons and 2 offs give 4 and
                        // fall through to Aux Long. A first slot the block already holds is kept.
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(false);
                    }

                    //slot 2 not required
                    FunctionMappingSlot2 = null;

                    // Short aux layout in one slot: CV0 holds the information value, CV1 to CV3
                    // the keys and CV4 to CV7 the aux settings.
                    BlockType = eFunctionMappingComplexBlockType.AuxShort;

                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        FunctionMappingSlot1.ConfigurationVariable3,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null
                        );

                    // The plain aux helper fills the same CV4 to CV7 positions that the extended
                    // layout gives to its own helper.
                    SetAuxConfigurationVariables(FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6,
                        FunctionMappingSlot1.ConfigurationVariable7);

                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };

                    //the outputs
                    {
                        // The order matches the other layouts: the loco lines first, then CV1 to
                        // CV3.
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));

                        OnsCv = onsCvList.ToArray();
                    }

                    //the options
                    {
                        // The four aux CVs make up OutsCv.
                        List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));
                        OutsCv = optsCvList.ToArray();
                    }
                }

                #endregion

                #region Aux Long
                else if (aux && !sound)
                {
                    // Two-slot aux layout for aux without sound when Ons plus Offs is 4 or more.
                    // The second slot must come directly after the first, so a block without a
                    // first slot takes an unused one (passing true) and then the slot at Index +
                    // 1. That sum is cast to byte, which keeps only its low eight bits.
                    if (FunctionMappingSlot1 == null)
                    {
                        //if fmslot1 is not defined get an unused fmslot
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                        //then fmslot2
                        FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                    }
                    else if (FunctionMappingSlot2 == null)
                    {
                        //if fmslot is defined and fmslot2 not then check wheter fmslot2 is not used
                        SmartDecoderXP5_1FunctionMappingSlot tempFmSlot = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));

                        // When a first slot is held but not a second, the neighbour is taken only
                        // if it is unused; otherwise a fresh pair is allocated and the old
                        // first-slot reference is replaced. A block that already holds both slots
                        // keeps them without any check.
                        if (!tempFmSlot.IsUsed)
                        {
                            FunctionMappingSlot2 = tempFmSlot;
                        }
                        else //if its already used then find a new mapping
                        {
                            FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                            //then fmslot2
                            FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                        }
                    }

                    // Long aux layout across two slots: slot 1 CV0 holds the information value,
                    // slot 1 CV1 to CV7 plus slot 2 CV0 to CV3 give eleven key CVs, and slot 2 CV4
                    // to CV7 hold aux.
                    BlockType = eFunctionMappingComplexBlockType.AuxLong;

                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    // All eleven key parameters are filled; no other layout uses the helper's last
                    // position.
                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        FunctionMappingSlot1.ConfigurationVariable3,
                        FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6,
                        FunctionMappingSlot1.ConfigurationVariable7,
                        FunctionMappingSlot2.ConfigurationVariable0,
                        FunctionMappingSlot2.ConfigurationVariable1,
                        FunctionMappingSlot2.ConfigurationVariable2,
                        FunctionMappingSlot2.ConfigurationVariable3
                        );

                    // The aux CVs move to the tail of the second slot because the keys use
                    // everything before it.
                    SetAuxConfigurationVariables(FunctionMappingSlot2.ConfigurationVariable4,
                        FunctionMappingSlot2.ConfigurationVariable5,
                        FunctionMappingSlot2.ConfigurationVariable6,
                        FunctionMappingSlot2.ConfigurationVariable7);

                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };

                    //the outputs
                    {
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        // After the loco lines come the eleven key CVs, in the order passed to the
                        // helper, crossing from slot 1 into slot 2.
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));

                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));

                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable0, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable3, true));

                        OnsCv = onsCvList.ToArray();
                    }

                    //the options
                    {
                        // OutsCv is the four aux CVs at the end of slot 2.
                        List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable4, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable5, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable6, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable7, true));
                        OutsCv = optsCvList.ToArray();
                    }
                }


                #endregion

                #region Sound Short
                else if (!aux && sound && functionCountWithoutDirection < 3) //only one slot required
                {
                    //slot 1 alwas required)
                    if (FunctionMappingSlot1 == null)
                    {
                        // This layout is reached when there is sound, no aux and fewer than 3
                        // entries in Ons plus Offs. Example: 2 ons and 0 offs give 2, which fits
                        // CV1 and CV2, while 2 ons and 1 off give 3 and move to Sound Long.
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(false);
                    }

                    //slot 2 not required
                    FunctionMappingSlot2 = null;

                    // Short sound layout: CV0 holds the information value, CV1 and CV2 the keys,
                    // CV3 to CV6 the sound settings and CV7 the sound memory flags.
                    BlockType = eFunctionMappingComplexBlockType.SoundShort;

                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null,
                        null
                        );

                    // The sound CVs start at CV3 because only two key CVs come before them; CV7 is
                    // then written directly from OutSoundFlags instead of through a helper.
                    SetSoundConfigurationVariables(FunctionMappingSlot1.ConfigurationVariable3,
                        FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6
                        );

                    //set sound memory flags
                    FunctionMappingSlot1.ConfigurationVariable7.Value = OutSoundFlags;

                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };

                    //the outputs
                    {
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        // Only two key CVs follow the loco lines in this layout.
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));

                        OnsCv = onsCvList.ToArray();
                    }

                    //the options
                    {
                        List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                        // OutsCv has five entries here: the four sound CVs followed by the flag
                        // CV7.
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));
                        OutsCv = optsCvList.ToArray();
                    }
                }

                #endregion

                #region Sound Long
                else if (!aux && sound)
                {
                    // Two-slot sound layout for sound without aux when Ons plus Offs is 3 or more;
                    // the slot pair is allocated and checked exactly as in Aux Long.
                    if (FunctionMappingSlot1 == null)
                    {
                        //if fmslot1 is not defined get an unused fmslot
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                        //then fmslot2
                        FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                    }
                    else if (FunctionMappingSlot2 == null)
                    {
                        //if fmslot is defined and fmslot2 not then check wheter fmslot2 is not used
                        SmartDecoderXP5_1FunctionMappingSlot tempFmSlot = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));

                        if (!tempFmSlot.IsUsed)
                        {
                            FunctionMappingSlot2 = tempFmSlot;
                        }
                        else //if its already used then find a new mapping
                        {
                            FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                            //then fmslot2
                            FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                        }
                    }

                    // Long sound layout: slot 1 CV1 to CV7 plus slot 2 CV0 to CV2 give ten key
                    // CVs, slot 2 CV3 to CV6 hold sound and slot 2 CV7 holds the sound flags.
                    BlockType = eFunctionMappingComplexBlockType.SoundLong;

                    //write cvs
                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    // Ten key CVs are passed, and the eleventh position is null because slot 2 CV3
                    // belongs to the sound group.
                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        FunctionMappingSlot1.ConfigurationVariable3,
                        FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6,
                        FunctionMappingSlot1.ConfigurationVariable7,
                        FunctionMappingSlot2.ConfigurationVariable0,
                        FunctionMappingSlot2.ConfigurationVariable1,
                        FunctionMappingSlot2.ConfigurationVariable2,
                        null
                        );

                    // The sound group sits at the end of slot 2, leaving CV7 for the flags written
                    // just after.
                    SetSoundConfigurationVariables(FunctionMappingSlot2.ConfigurationVariable3,
                        FunctionMappingSlot2.ConfigurationVariable4,
                        FunctionMappingSlot2.ConfigurationVariable5,
                        FunctionMappingSlot2.ConfigurationVariable6);

                    //set sound memory flags
                    FunctionMappingSlot2.ConfigurationVariable7.Value = OutSoundFlags;

                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };
                    //the outputs
                    {
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        //function keys
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable0, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable2, true));

                        OnsCv = onsCvList.ToArray();
                    }

                    //the options
                    {
                        List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                        // OutsCv has five CVs: the four sound CVs of slot 2 and its flag CV7.
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable3, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable4, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable5, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable6, true));
                        optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable7, true));
                        OutsCv = optsCvList.ToArray();
                    }
                }

                #endregion

                #region Aux Sound
                else //both aux and sound in any count
                {
                    // This branch is reached only when both aux and sound are set, since every
                    // other combination is handled above. No function-count check applies here,
                    // and the slot pair is obtained as in Aux Long.
                    if (FunctionMappingSlot1 == null)
                    {
                        //if fmslot1 is not defined get an unused fmslot
                        FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                        //then fmslot2
                        FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                    }
                    else if (FunctionMappingSlot2 == null)
                    {
                        //if fmslot is defined and fmslot2 not then check wheter fmslot2 is not used
                        SmartDecoderXP5_1FunctionMappingSlot tempFmSlot = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));

                        if (!tempFmSlot.IsUsed)
                        {
                            FunctionMappingSlot2 = tempFmSlot;
                        }
                        else //if its already used then find a new mapping
                        {
                            FunctionMappingSlot1 = Decoder.GetUnusedFunctionMappingSlot(true);

                            //then fmslot2
                            FunctionMappingSlot2 = Decoder.GetFunctionMappingSlot((byte)(FunctionMappingSlot1.Index + 1));
                        }
                    }

                    // Mixed layout: slot 1 CV1 to CV6 hold the keys, slot 1 CV7 plus slot 2 CV0 to
                    // CV2 hold aux, slot 2 CV3 to CV6 hold sound and slot 2 CV7 holds the sound
                    // flags.
                    BlockType = eFunctionMappingComplexBlockType.AuxSound;

                    //write cvs
                    SetInformationConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0);

                    // Only six key CVs fit in this layout, so the last five key parameters are
                    // null.
                    SetFunctionKeysConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable1,
                        FunctionMappingSlot1.ConfigurationVariable2,
                        FunctionMappingSlot1.ConfigurationVariable3,
                        FunctionMappingSlot1.ConfigurationVariable4,
                        FunctionMappingSlot1.ConfigurationVariable5,
                        FunctionMappingSlot1.ConfigurationVariable6,
                        null,
                        null,
                        null,
                        null,
                        null
                        );

                    // The aux group starts at the last CV of slot 1 and continues into slot 2, so
                    // both slots are needed even for a single aux output.
                    SetAuxConfigurationVariables(
                        FunctionMappingSlot1.ConfigurationVariable7,
                        FunctionMappingSlot2.ConfigurationVariable0,
                        FunctionMappingSlot2.ConfigurationVariable1,
                        FunctionMappingSlot2.ConfigurationVariable2);

                    SetSoundConfigurationVariables(FunctionMappingSlot2.ConfigurationVariable3,
                        FunctionMappingSlot2.ConfigurationVariable4,
                        FunctionMappingSlot2.ConfigurationVariable5,
                        FunctionMappingSlot2.ConfigurationVariable6);

                    //set sound memory flags
                    FunctionMappingSlot2.ConfigurationVariable7.Value = OutSoundFlags;

                    DirectionCv = new ConfigurationVariable[] { new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable0, true) };

                    //the outputs
                    {
                        List<ConfigurationVariable> onsCvList = new List<ConfigurationVariable>();

                        for (int i = 0; i < LocoMappingLines.Count; i++)
                        {
                            onsCvList.AddRange(LocoMappingLines[i].OnsCv);
                        }

                        // After the loco lines come the six key CVs of slot 1.
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable1, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable2, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable3, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable4, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable5, true));
                        onsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable6, true));

                        OnsCv = onsCvList.ToArray();

                        //the options
                        {
                            List<ConfigurationVariable> optsCvList = new List<ConfigurationVariable>();

                            // OutsCv gets nine CVs in slot order: four aux, then four sound, then
                            // the flag CV; this block sits inside the outputs block, which affects
                            // only scope.
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot1.ConfigurationVariable7, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable0, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable1, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable2, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable3, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable4, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable5, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable6, true));
                            optsCvList.Add(new ConfigurationVariable(FunctionMappingSlot2.ConfigurationVariable7, true));
                            OutsCv = optsCvList.ToArray();
                        }
                    }
                }

                #endregion
            }
            #endregion

        }
    }
}
