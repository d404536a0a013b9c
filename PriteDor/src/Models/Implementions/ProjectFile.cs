/*
 * Turns a stored project into a working decoder object. It picks a decoder class from DecoderType,
 * ConnectorPlug and, for most types, the awaited list of known decoder models, then writes the
 * project's settings onto that object one group at a time. The decoderInternal field is the state
 * every step shares: it is cleared, assigned once by the selection step, and read by every later
 * step, while IsInitDecoder marks the run as in progress. Order matters: function keys come before
 * the mappings that use them, sound files before sound slots, connector types before per-type
 * connector values, and event handlers only after every copy. Values come from this object's own
 * properties and from File, whose Connectors, Mappings and Soundslots collections are read
 * directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using PriteDor.Interfaces.Project;
using System.IO;
using System.Runtime.CompilerServices;
using PriteDor.Interfaces.Project.Sound;
using BrilaTor.Files;
using BrilaTor.Models.Decoders.DecoderModels;
using BrilaTor.Models.Decoders;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations;
using BrilaTor.Models.Abstracts;
using BrilaTor.Enums;
using PriteDor.Interfaces.Project.BrakeControl;
using BrilaTor.Interfaces.Decoder;
using PriteDor.Interfaces.Project.MotorControlTheory;
using static PriteDor.Models.Implementions.ProjectFile;
using BrilaTor.Models.DataStore;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Effects;

namespace PriteDor.Models.Implementions
{
    public partial class ProjectFile : INotifyPropertyChanged, IProject, IProjectInformation, IDecoder, IDcc, IDccCommandStationImprovments, IDirectCurrent, IEngineBase, IEngineDirectCurrent
                                     , IFunctionKeys, IFunctionKeyManipulation, IFunctionMappings, IABC, IDC, IConstantBrakingDistance, IHLU, IShuntingTango, IIntellimatic
                                     , IConnectors, IConsumption1, IExtendedBlinkGenerators, IBlinkGenerator1, IBlinkGenerator2, IBlinkGenerator3, IBlinkGenerator4
                                     , ICoupling, IEnergySavingLamp, IFade, IAutoOff, IFireboxesFlicker, INeonLight
                                     , IServo1, IServo2, IServo3, IServo4, IServo5, IServo6, ISmokeUnit
                                     , IWatchdog, ISounds, IBaseControlTheory, IDynamicPeriode, ISX, IPID, ILissy, ILoadControl, ISoundFader, ISoundPitch, ISoundTrigger, ISoundVolume, ISoundRandomizer, ISoundVolumeControl, ISoundDucking, ISoundNoiseGate, ISoundStageAlternativeProcessing
                                     , IPrint, IConfigurationVariables, IPowerManagement, ISimulation, IEngineSpeedRate2, IEngineSpeedRate3, IMM, ISelectrix, IMfx, IRadio, IRailcom
                                     , ISoundSpeedStep, IFunctionKeyEventTrigger1, IFunctionKeyEventTrigger2, IControlTheoryXP5_1
    {
        /// <summary>
        /// Builds the decoder object for this project and copies every stored setting onto it. Each
        /// settings group is applied only when the decoder implements the matching interface, so a
        /// decoder without a feature silently keeps its own defaults for it. Writes here go to
        /// decoderInternal directly, and the change and store handlers are attached only near the
        /// end, so these copies raise no notifications on this project.
        /// </summary>
        private async Task InitDecoder()
        {
            // Marks initialisation as in progress for the whole method. It is cleared only on the
            // last line, so an exception anywhere in between leaves the flag set.
            IsInitDecoder = true;

            // Cleared first so the null check after the model search can tell whether any branch
            // produced a decoder.
            decoderInternal = null;

            // Two decoder types skip the model list and are built from fixed constructors, so
            // neither can reach the fallback decoder further down. Here only the number of
            // connectors stored in File decides the class. Six stored connectors give the 56124
            // class; four or fewer give the 46212 class. File and its Connectors collection must
            // therefore be set before this method runs. Only the 46212 DecoderType value enters
            // this branch, and the larger class is reached only through the connector count.
            if (DecoderType == eDecoderModel.SolderaFunctionDecoder46212)
            {
                // A function decoder project with more than four stored connectors is built as the
                // larger decoder class, otherwise as the smaller one. Both wrap the same library
                // model type; the smaller one passes two extra constructor arguments.
                if(File.Connectors.Count > 4)
                    decoderInternal = new SolderaFunctionDecoder56124(new BrilaTor.Models.Decoders.DecoderModels.SolderaFunctionDecoder56124(new Locomotive(new VirtualCommandStation(), "3", null)));
                else
                    decoderInternal = new SolderaFunctionDecoder46212(new BrilaTor.Models.Decoders.DecoderModels.SolderaFunctionDecoder56124(new Locomotive(new VirtualCommandStation(), "3", null), null, true));
            }
            else if (DecoderType == eDecoderModel.SolderaSoundModul4_1)
            {
                // The sound module is built without a matched model record. Unlike the decoders
                // found in the list below, its inner library object gets no decoderModel argument.
                // Like the branch above, this branch always assigns decoderInternal.
                decoderInternal = new SolderaSoundModul4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSoundModul4_1(new Locomotive(new VirtualCommandStation(), "3", null)));
            }
            else
            {
                // Awaits the full list of known decoder models and scans it for the first one that
                // matches the plug and decoder type. Every match leaves the loop with break, so
                // list order decides which model wins when several fit.
                var decoderModels = await DecoderModel.GetDecoderModels();

                // Walks the models in the order the list was returned. A model that fails every
                // check is passed over. If no model passes, the loop ends with decoderInternal
                // still null, and an empty list skips the loop body entirely. Each accepted model
                // ends the search at once, so the loop builds at most one decoder object per call.
                foreach (var decoderModel in decoderModels)
                {
                    // Only models whose Manufacturer equals this exact string are considered. Any
                    // other manufacturer is skipped, so such a project falls through to the
                    // default decoder below.
                    if (decoderModel.Manufacturer.Equals("A2000000"))
                    {
                        // Unknown, Connected and this plug enum all share one branch. The first
                        // two checks also require socket "36511", while the last model-number
                        // check ignores socket and plug entirely.
                        if (ConnectorPlug == eConnectorPlug.Unknown || ConnectorPlug == eConnectorPlug.Connected || ConnectorPlug == eConnectorPlug.Logo_PluX22_V_3_6_ESU_36511)
                        {
                            // Both XP5_1 decoder types map to the same class here.
                            // HasFeatureSolderaSound alone picks the model: true for the full
                            // type, false for the minimum sound type.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.Socket.Equals("36511") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Builds the G variant of the XP5_1 class. It gets the matched
                                // model record and a new Locomotive on its own new
                                // VirtualCommandStation. Every construction in this method creates
                                // its own locomotive and command station, so the new decoder
                                // shares none with an earlier decoder object.
                                decoderInternal = new SolderaSmartDecoderXP5_1G(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1G(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Leaving the loop here stops a later model in the list from
                                // replacing this choice.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && decoderModel.Socket.Equals("36511") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Uses the same G class as the full XP5_1 type. The two cases
                                // differ only in the model record passed in: here it is one
                                // without the sound feature.
                                decoderInternal = new SolderaSmartDecoderXP5_1G(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1G(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the minimum XP4_1 sound type mapped to the G
                                // class.
                                break;
                            }
                            else if (decoderModel.Model.Equals("240C3229") || decoderModel.Model.Equals("25170A29") || decoderModel.Model.Equals("25180A29"))
                            {
                                // The bool argument is true only when the project asks for the
                                // minimum 4.1 sound type. Any other decoder type that reaches this
                                // model check gets false.
                                decoderInternal = new SolderaSmartDecoder4_1G(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1_G(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel, null, DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound));
                                // Stops the scan once one of the three listed model strings is
                                // accepted. This check does not look at DecoderType. Any project
                                // type that reaches it with one of the three plug values is built
                                // as the 4_1 G class, including an XP5_1-based type whose own
                                // checks failed for this model. The bool argument then depends
                                // only on whether the type is the minimum 4_1 sound type.
                                break;
                            }
                        }
                        else if (ConnectorPlug == eConnectorPlug._6_Pin_Quick_Dismantling && decoderModel.Socket.Equals("651"))
                        {
                            // The branch for socket 651 tests only DecoderType. It checks neither
                            // Class nor the sound feature, so the first model from the tested
                            // manufacturer with this socket is taken for either 4_1 type. Any
                            // other DecoderType, the XP5_1-based types included, finds no case
                            // here, does not break, and the scan moves on to the next model.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound)
                            {
                                // The minimum 4_1 sound type on socket 651 becomes the 4_1Sound
                                // class, wrapping the matched record.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the sound variant chosen for this socket.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1)
                            {
                                // The plain 4_1 type on socket 651 becomes the 4_1 class without
                                // sound.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the plain 4_1 class chosen.
                                break;
                            }
                        }
                        else if (ConnectorPlug == eConnectorPlug._8_Pin_Quick_Dismantling && decoderModel.Socket.Equals("652"))
                        {
                            // From this socket on, each plug branch applies the same four rules in
                            // the same order. Both XP5_1-based types need Class equal to XP5_1 and
                            // differ only by the sound flag. Both 4_1 types need a Class with the
                            // tested prefix and again differ by the sound flag. For example, a
                            // minimum 4_1 sound project with this plug skips a model whose Class
                            // is XP5_1, and the first model with the prefix and the sound feature
                            // matches it. Unlike the branch for socket 36511, the XP5_1-based
                            // types here get the class without the G suffix.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.HasFeatureSolderaSound)
                            {
                                // The full XP5_1 type needs a model with the sound feature on this
                                // socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the XP5_1 class built from a sound-capable
                                // record.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // The minimum XP4_1 sound type uses the same XP5_1 class, with a
                                // record that lacks the sound feature.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan. On this socket both XP5_1-based types share one
                                // class and differ only in the record passed in.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound && decoderModel.Class.StartsWith("IntelliDrive2") && decoderModel.HasFeatureSolderaSound)
                            {
                                // The minimum 4_1 sound type requires a model with
                                // HasFeatureSolderaSound set.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the 4_1Sound class chosen.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1 && decoderModel.Class.StartsWith("IntelliDrive2") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // The plain 4_1 type requires the prefix and a model without the
                                // sound feature.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Last case for socket 652. A project type not covered by the four
                                // rules keeps scanning.
                                break;
                            }
                        }
                        else if (ConnectorPlug == eConnectorPlug._12_Pin_Quick_Dismantling && decoderModel.Socket.Equals("65812"))
                        {
                            // The 12-pin quick-dismantling plug pairs with socket 65812 and
                            // follows the same four rules as socket 652. If no model in the list
                            // has this socket, this branch is never entered, decoderInternal stays
                            // null, and the fallback decoder is built after the loop.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Full XP5_1 type on socket 65812, using the class without the G
                                // suffix.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for the full XP5_1 type on this plug.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // A record without sound gives the minimum XP4_1 sound type the
                                // same XP5_1 class.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for the minimum XP4_1 sound type.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound && decoderModel.Class.StartsWith("IntelliDrive2") && decoderModel.HasFeatureSolderaSound)
                            {
                                // The minimum 4_1 sound type on this socket needs the prefix and
                                // the sound feature.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the 4_1Sound class.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1 && decoderModel.Class.StartsWith("IntelliDrive2") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // The plain 4_1 type on this socket needs the prefix and no sound
                                // feature.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the plain 4_1 class for the 12-pin plug.
                                break;
                            }
                        }
                        else if (ConnectorPlug == eConnectorPlug._16_Pin_Quick_Dismantling && decoderModel.Socket.Equals("65816"))
                        {
                            // The 16-pin plug pairs with socket 65816. Plug and socket must agree,
                            // so a model with socket 65816 is ignored when the project names any
                            // other plug.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Full XP5_1 type on the 16-pin socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum XP4_1 sound type on the 16-pin socket, with a record
                                // that lacks sound.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound && decoderModel.Class.StartsWith("IntelliDrive2") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum 4_1 sound type on the 16-pin socket, taking a
                                // sound-capable record with the prefix.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the 4_1Sound class.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1 && decoderModel.Class.StartsWith("IntelliDrive2") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Plain 4_1 type on the 16-pin socket.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for the last case of the 16-pin plug.
                                break;
                            }
                        }
                        else if (ConnectorPlug == eConnectorPlug._22_Pin_Quick_Dismantling && decoderModel.Socket.Equals("65822"))
                        {
                            // The 22-pin plug pairs with socket 65822. The four rules are the same
                            // as for the other quick-dismantling sockets.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Full XP5_1 type on the 22-pin socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum XP4_1 sound type on the 22-pin socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound && decoderModel.Class.StartsWith("IntelliDrive2") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum 4_1 sound type on the 22-pin socket.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the 4_1Sound class.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1 && decoderModel.Class.StartsWith("IntelliDrive2") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Plain 4_1 type on the 22-pin socket.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for the last case of the 22-pin plug.
                                break;
                            }
                        }
                        else if ((ConnectorPlug == eConnectorPlug._6_Pin || ConnectorPlug == eConnectorPlug._6_Poliger) && (decoderModel.Socket.Equals("662") || decoderModel.Socket.Equals("6621")))
                        {
                            // The plain six-pin branch accepts either of two plug values and
                            // either of two socket strings, in any pairing. For example, plug
                            // _6_Poliger with a model on socket 6621 passes, and so does _6_Pin
                            // with socket 662. The four type rules then apply unchanged. This
                            // branch is separate from the six-pin quick-dismantling branch, which
                            // only looks at socket 651.
                            if (DecoderType == eDecoderModel.SolderaSmartDecoderXP5_1 && decoderModel.Class.Equals("XP5_1") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Full XP5_1 type on a six-pin socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_XP4_1_Sound && decoderModel.Class.Equals("XP5_1") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum XP4_1 sound type on a six-pin socket.
                                decoderInternal = new SolderaSmartDecoderXP5_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoderXP5_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan for this case.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoderMinimum_4_1_Sound && decoderModel.Class.StartsWith("IntelliDrive2") && decoderModel.HasFeatureSolderaSound)
                            {
                                // Minimum 4_1 sound type on a six-pin socket.
                                decoderInternal = new SolderaSmartDecoder4_1Sound(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1Sound(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan with the 4_1Sound class.
                                break;
                            }
                            else if (DecoderType == eDecoderModel.SolderaSmartDecoder4_1 && decoderModel.Class.StartsWith("IntelliDrive2") && !decoderModel.HasFeatureSolderaSound)
                            {
                                // Plain 4_1 type on a six-pin socket, the last rule in the chain.
                                decoderInternal = new SolderaSmartDecoder4_1(new BrilaTor.Models.Decoders.DecoderModels.SolderaSmartDecoder4_1(new Locomotive(new VirtualCommandStation(), "3", null), decoderModel));
                                // Ends the scan. If this rule also fails for every model, the
                                // fallback below supplies the decoder.
                                break;
                            }
                        }
                    }
                }

                // Falls back when no model matched, the list was empty or the plug is not handled,
                // so decoderInternal is never null after this block.
                if (decoderInternal == null)
                {
                    // The fallback wraps UnknowDecoder, so a project with an unrecognised model
                    // still loads.
                    decoderInternal = new DefaultDecoder(new UnknowDecoder(new Locomotive(new VirtualCommandStation(), "3", null)));
                }
            }

            // Waits half a second after the decoder object is built and before any settings are
            // copied onto it. The code here does not use the time for anything else.
            await Task.Delay(500);

            // Tests decoderInternal but casts DecoderInternal, so the property is assumed to
            // return the same object.
            if (decoderInternal is IProjectInformation)
            {
                (DecoderInternal as IProjectInformation).SolderaArticleNumber = SolderaArticleNumber;
                (DecoderInternal as IProjectInformation).SolderaArticleVersion = SolderaArticleVersion;
            }

            // A null DecoderSerial keeps the decoder's own serial. Any other value is cast to int
            // before it is set.
            if (DecoderSerial != null)
                DecoderInternal.Decoder.SetSerial((int)DecoderSerial);

            // Protocol groups follow, one per interface. Each group is copied as a whole, without
            // checking whether the decoder supports the individual settings in it.
            if (decoderInternal is IDirectCurrent)
            {
                ((IDirectCurrent)decoderInternal).IsAlternatingCurrentEnabled = IsAlternatingCurrentEnabled;
                ((IDirectCurrent)decoderInternal).IsDirectCurrentAutomaticSwitchEnabled = IsDirectCurrentAutomaticSwitchEnabled;
                ((IDirectCurrent)decoderInternal).IsDirectCurrentEnabled = IsDirectCurrentEnabled;
            }

            // Both the short and the long address are copied whatever HasLongDccAddress holds, so
            // the decoder also receives the stored value of the address not in use. The consist
            // address and its direction flag belong to this group, as do the programming lock, the
            // acknowledge pulse length and the two programming-command options.
            if (decoderInternal is IDcc)
            {
                ((IDcc)decoderInternal).IsDccEnabled = IsDccEnabled;
                ((IDcc)decoderInternal).HasLongDccAddress = HasLongDccAddress;
                ((IDcc)decoderInternal).ShortDccAddress = ShortDccAddress;
                ((IDcc)decoderInternal).LongDccAddress = LongDccAddress;
                ((IDcc)decoderInternal).ConsistAddress = ConsistAddress;
                ((IDcc)decoderInternal).IsConsistDirectionToggled = IsConsistDirectionToggled;
                ((IDcc)decoderInternal).ProgramingLock = ProgramingLock;
                ((IDcc)decoderInternal).IsSpeedSteps28Enabled = IsSpeedSteps28Enabled;
                ((IDcc)decoderInternal).DccAckPulseLength = DccAckPulseLength;
                ((IDcc)decoderInternal).UseDccProgAddress3 = UseDccProgAddress3;
                ((IDcc)decoderInternal).DccAcceptProgramingCommandWithoutRepeat = DccAcceptProgramingCommandWithoutRepeat;
            }

            // DCC
            if (decoderInternal is IDccCommandStationImprovments)
            {
                ((IDccCommandStationImprovments)decoderInternal).NceAcceptDcc28StopAtDcc128Mode = NceAcceptDcc28StopAtDcc128Mode;
                ((IDccCommandStationImprovments)decoderInternal).NceDccLegacyCommandRegistrymodeAndPagedMode = NceDccLegacyCommandRegistrymodeAndPagedMode;
            }

            // Railcom
            if (decoderInternal is IRailcom)
            {
                ((IRailcom)decoderInternal).IsRailcomEnabled = true;

                ((IRailcom)decoderInternal).RailComLocomotiveName = RailComLocomotiveName;
                ((IRailcom)decoderInternal).RailComLocomotiveType = RailComLocomotiveType;
                ((IRailcom)decoderInternal).RailComLocomotiveIcon = RailComLocomotiveIcon;
                ((IRailcom)decoderInternal).IsRailcomChannel1Enabled = IsRailcomChannel1Enabled;
                ((IRailcom)decoderInternal).IsRailcomChannel1AutoOffEnabled = IsRailcomChannel1AutoOffEnabled;
                ((IRailcom)decoderInternal).IsRailcomChannel2Enabled = IsRailcomChannel2Enabled;
                ((IRailcom)decoderInternal).IsRailcomPlusEnabled = IsRailcomPlusEnabled;
                ((IRailcom)decoderInternal).RailcomRealSpeedFactor = RailcomRealSpeedFactor;
            }

            // Copies the Motorola primary enable plus three additional addresses. Each address has
            // its own enable flag.
            if (decoderInternal is IMM)
            {
                // M, IM
                ((IMM)decoderInternal).IsMotorolaEnabled = IsMotorolaEnabled;
                ((IMM)decoderInternal).MotorolaAddress2 = MotorolaAddress2;
                ((IMM)decoderInternal).IsMotorolaAddress2Enabled = IsMotorolaAddress2Enabled;
                ((IMM)decoderInternal).MotorolaAddress3 = MotorolaAddress3;
                ((IMM)decoderInternal).IsMotorolaAddress3Enabled = IsMotorolaAddress3Enabled;
                ((IMM)decoderInternal).MotorolaAddress4 = MotorolaAddress4;
                ((IMM)decoderInternal).IsMotorolaAddress4Enabled = IsMotorolaAddress4Enabled;
            }

            // A single enable flag. A decoder without this interface keeps its own setting.
            if (decoderInternal is IRadio)
            {
                ((IRadio)decoderInternal).IsRadioEnabled = IsRadioEnabled;
            }

            // A single enable flag, copied only for decoders that implement ISelectrix.
            if (decoderInternal is ISelectrix)
            {
                ((ISelectrix)decoderInternal).IsSelectrixEnabled = IsSelectrixEnabled;
            }

            // Sets the mfx enable flag together with the name and icon the decoder reports for
            // this locomotive.
            if (decoderInternal is IMfx)
            {
                ((IMfx)decoderInternal).IsMfxEnabled = IsMfxEnabled;

                ((IMfx)decoderInternal).MfxLocomotiveName = MfxLocomotiveName;
                ((IMfx)decoderInternal).MfxLocomotiveIcon = MfxLocomotiveIcon;
            }

            // Copies motor voltage points, acceleration and deceleration rates, trims and the
            // 28-step speed table. Extended characteristics are only flagged here; the table is
            // always written in full.
            if (decoderInternal is IEngineBase)
            {
                ((IEngineBase)decoderInternal).IsEngineDirectionToggled = IsEngineDirectionToggled;
                ((IEngineBase)decoderInternal).EngineVoltageMinimum = EngineVoltageMinimum;
                ((IEngineBase)decoderInternal).EngineVoltageMedium = EngineVoltageMedium;
                ((IEngineBase)decoderInternal).EngineVoltageMaximum = EngineVoltageMaximum;
                ((IEngineBase)decoderInternal).SpeedRateAcceleration = SpeedRateAcceleration;
                ((IEngineBase)decoderInternal).SpeedRateDeceleration = SpeedRateDeceleration;
                ((IEngineBase)decoderInternal).SpeedAdjustAcceleration = SpeedAdjustAcceleration;
                ((IEngineBase)decoderInternal).SpeedAdjustDeceleration = SpeedAdjustDeceleration;

                ((IEngineBase)decoderInternal).SpeedTrimForward = SpeedTrimForward;
                ((IEngineBase)decoderInternal).SpeedTrimReverse = SpeedTrimReverse;

                ((IEngineBase)decoderInternal).WaitTimeOnDirectionChange = WaitTimeOnDirectionChange;
                ((IEngineBase)decoderInternal).UsedInternalSpeedCharacteristics = UsedInternalSpeedCharacteristics;
                ((IEngineBase)decoderInternal).UseExtendedSpeedCharacteristics = UseExtendedSpeedCharacteristics;
                ((IEngineBase)decoderInternal).SpeedStep1 = SpeedStep1;
                ((IEngineBase)decoderInternal).SpeedStep2 = SpeedStep2;
                ((IEngineBase)decoderInternal).SpeedStep3 = SpeedStep3;
                ((IEngineBase)decoderInternal).SpeedStep4 = SpeedStep4;
                ((IEngineBase)decoderInternal).SpeedStep5 = SpeedStep5;
                ((IEngineBase)decoderInternal).SpeedStep6 = SpeedStep6;
                ((IEngineBase)decoderInternal).SpeedStep7 = SpeedStep7;
                ((IEngineBase)decoderInternal).SpeedStep8 = SpeedStep8;
                ((IEngineBase)decoderInternal).SpeedStep9 = SpeedStep9;
                ((IEngineBase)decoderInternal).SpeedStep10 = SpeedStep10;
                ((IEngineBase)decoderInternal).SpeedStep11 = SpeedStep11;
                ((IEngineBase)decoderInternal).SpeedStep12 = SpeedStep12;
                ((IEngineBase)decoderInternal).SpeedStep13 = SpeedStep13;
                ((IEngineBase)decoderInternal).SpeedStep14 = SpeedStep14;
                ((IEngineBase)decoderInternal).SpeedStep15 = SpeedStep15;
                ((IEngineBase)decoderInternal).SpeedStep16 = SpeedStep16;
                ((IEngineBase)decoderInternal).SpeedStep17 = SpeedStep17;
                ((IEngineBase)decoderInternal).SpeedStep18 = SpeedStep18;
                ((IEngineBase)decoderInternal).SpeedStep19 = SpeedStep19;
                ((IEngineBase)decoderInternal).SpeedStep20 = SpeedStep20;
                ((IEngineBase)decoderInternal).SpeedStep21 = SpeedStep21;
                ((IEngineBase)decoderInternal).SpeedStep22 = SpeedStep22;
                ((IEngineBase)decoderInternal).SpeedStep23 = SpeedStep23;
                ((IEngineBase)decoderInternal).SpeedStep24 = SpeedStep24;
                ((IEngineBase)decoderInternal).SpeedStep25 = SpeedStep25;
                ((IEngineBase)decoderInternal).SpeedStep26 = SpeedStep26;
                ((IEngineBase)decoderInternal).SpeedStep27 = SpeedStep27;
                ((IEngineBase)decoderInternal).SpeedStep28 = SpeedStep28;
            }

            // Analog (DC) motor limits and speed checks, kept separate from the digital speed
            // settings above.
            if (decoderInternal is IEngineDirectCurrent)
            {
                ((IEngineDirectCurrent)decoderInternal).UseMotorControlTheoryAnalogNoSpeedCheck = UseMotorControlTheoryAnalogNoSpeedCheck;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentDirectVoltageSpeedAdjust = DirectCurrentDirectVoltageSpeedAdjust;
                ((IEngineDirectCurrent)decoderInternal).UseMotorControlTheoryAnalogMaxSpeedCheck = UseMotorControlTheoryAnalogMaxSpeedCheck;
                ((IEngineDirectCurrent)decoderInternal).UseMotorControlTheoryAnalogMaxSpeedCheckVoltage = UseMotorControlTheoryAnalogMaxSpeedCheckVoltage;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentMinimumVoltage = DirectCurrentMinimumVoltage;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentMinimumVoltageSound = DirectCurrentMinimumVoltageSound;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentMaximumVoltage = DirectCurrentMaximumVoltage;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentHysterese = DirectCurrentHysterese;
                ((IEngineDirectCurrent)decoderInternal).DirectCurrentMaximumSpeed = DirectCurrentMaximumSpeed;
            }

            // Second and third sets of acceleration and deceleration rates, present only on
            // decoders that implement them.
            if (decoderInternal is IEngineSpeedRate2)
            {
                ((IEngineSpeedRate2)decoderInternal).SpeedRateAcceleration2 = SpeedRateAcceleration2;
                ((IEngineSpeedRate2)decoderInternal).SpeedRateDeceleration2 = SpeedRateDeceleration2;
            }

            // Checked apart from the second set, so a decoder can take the third pair of rates
            // without the second, or the other way round.
            if (decoderInternal is IEngineSpeedRate3)
            {
                ((IEngineSpeedRate3)decoderInternal).SpeedRateAcceleration3 = SpeedRateAcceleration3;
                ((IEngineSpeedRate3)decoderInternal).SpeedRateDeceleration3 = SpeedRateDeceleration3;
            }

            // This interface is not in this class's own list, yet the project property is still
            // read, so it must be declared elsewhere in the partial class.
            if (decoderInternal is IEmergencyBrakeDeceleration)
            {
                ((IEmergencyBrakeDeceleration)decoderInternal).EmergencyBrakeDeceleration = EmergencyBrakeDeceleration;
            }

            // ABC
            if (decoderInternal is IABC)
            {
                ((IABC)decoderInternal).IsAbcEnabled = IsAbcEnabled;
                ((IABC)decoderInternal).IsAbcLeftTrackPositiv = IsAbcLeftTrackPositiv;
                ((IABC)decoderInternal).IsAbcRightTrackPositiv = IsAbcRightTrackPositiv;
                ((IABC)decoderInternal).IsAbcBrakeControlInDirectionEnabled = IsAbcBrakeControlInDirectionEnabled;
                ((IABC)decoderInternal).AbcBrakeVoltageDifference = AbcBrakeVoltageDifference;
                ((IABC)decoderInternal).AbcBrakeSpeed = AbcBrakeSpeed;
                ((IABC)decoderInternal).AbcUseAbv = AbcUseAbv;
                ((IABC)decoderInternal).AbcWaitTimeOnDirectionChange = AbcWaitTimeOnDirectionChange;
                ((IABC)decoderInternal).IsAbcShuttleTrainControlEnabled = IsAbcShuttleTrainControlEnabled;
                ((IABC)decoderInternal).IsAbcDriveSlowAtStopTrack = IsAbcDriveSlowAtStopTrack;
                ((IABC)decoderInternal).IsAbcSlowSpeedLeftTrackPositiv = IsAbcSlowSpeedLeftTrackPositiv;
                ((IABC)decoderInternal).IsAbcSlowSpeedRightTrackPositiv = IsAbcSlowSpeedRightTrackPositiv;
                ((IABC)decoderInternal).IsAbcDisabledInDirectionOfTravel = IsAbcDisabledInDirectionOfTravel;
                ((IABC)decoderInternal).IsAbcDisabledAgainstDirectionOfTravel = IsAbcDisabledAgainstDirectionOfTravel;
            }

            // DC Brake
            if (decoderInternal is IDC)
            {
                ((IDC)decoderInternal).IsDcBrakeEnabled = IsDcBrakeEnabled;
                ((IDC)decoderInternal).IsDcBrakeInDirection = IsDcBrakeInDirection;
                ((IDC)decoderInternal).IsDcBrakeContrariwiseDirection = IsDcBrakeContrariwiseDirection;
            }

            // HLU
            if (decoderInternal is IHLU)
            {
                ((IHLU)decoderInternal).IsHluBrakeEnabled = IsHluBrakeEnabled;
            }

            // Constant braking distance
            if (decoderInternal is IConstantBrakingDistance)
            {
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceEnabled = IsConstantBrakingDistanceEnabled;
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceActivatingSpeed0 = IsConstantBrakingDistanceActivatingSpeed0;
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceActivatingAbc = IsConstantBrakingDistanceActivatingAbc;
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceActivatingDc = IsConstantBrakingDistanceActivatingDc;
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceActivatingDcc = IsConstantBrakingDistanceActivatingDcc;
                ((IConstantBrakingDistance)decoderInternal).IsConstantBrakingDistanceActivatingDccAddress = IsConstantBrakingDistanceActivatingDccAddress;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceSpeedThreshold = ConstantBrakingDistanceSpeedThreshold;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceStoppingDistance = ConstantBrakingDistanceStoppingDistance;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceAlternativeStoppingDistance = ConstantBrakingDistanceAlternativeStoppingDistance;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceSlowSpeedDistance = ConstantBrakingDistanceSlowSpeedDistance;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceMaxSpeedDistance = ConstantBrakingDistanceMaxSpeedDistance;
                ((IConstantBrakingDistance)decoderInternal).ConstantBrakingDistanceTestFunctionKey = ConstantBrakingDistanceTestFunctionKey;
            }

            // Shunting Tango
            if (decoderInternal is IShuntingTango)
            {
                ((IShuntingTango)decoderInternal).IsShuntingTangoEnabled = IsShuntingTangoEnabled;
                ((IShuntingTango)decoderInternal).ShuntingTangoSpeed = ShuntingTangoSpeed;
                ((IShuntingTango)decoderInternal).ShuntingTangoTimePush = ShuntingTangoTimePush;
                ((IShuntingTango)decoderInternal).ShuntingTangoTimePull = ShuntingTangoTimePull;
                ((IShuntingTango)decoderInternal).ShuntingTangoTimePullConnect = ShuntingTangoTimePullConnect;
                ((IShuntingTango)decoderInternal).ShuntingTangoTimePullDisconnect = ShuntingTangoTimePullDisconnect;
            }

            // Coupling
            if (decoderInternal is ICoupling)
            {
                ((ICoupling)decoderInternal).IsCouplingInterchanged = IsCouplingInterchanged;
                ((ICoupling)decoderInternal).CouplingRepeat = CouplingRepeat;
                ((ICoupling)decoderInternal).CouplingTimeActivating = CouplingTimeActivating;
                ((ICoupling)decoderInternal).CouplingTimeHolding = CouplingTimeHolding;
                ((ICoupling)decoderInternal).CouplingTimeBreak = CouplingTimeBreak;
                ((ICoupling)decoderInternal).CouplingPwmHolding = CouplingPwmHolding;
                ((ICoupling)decoderInternal).CouplingCurrentHolding = CouplingCurrentHolding;
                ((ICoupling)decoderInternal).CouplingPwmActivating = CouplingPwmActivating;
            }

            // The lighting effect groups below hold one shared timing per effect. Which outputs
            // use an effect is set per connector further down.
            if (decoderInternal is IEnergySavingLamp)
            {
                ((IEnergySavingLamp)decoderInternal).EnergySavingLampEffectBrightness = EnergySavingLampEffectBrightness;
                ((IEnergySavingLamp)decoderInternal).EnergySavingLampEffectOnTime = EnergySavingLampEffectOnTime;
            }

            // The fade effect has separate times for fading in and fading out. Both are copied as
            // stored.
            if (decoderInternal is IFade)
            {
                ((IFade)decoderInternal).FadeEffectTime = FadeEffectTime;
                ((IFade)decoderInternal).FadeEffectOutTime = FadeEffectOutTime;
            }

            // The four blink generators are separate interfaces. A decoder that implements only
            // some of them receives only those on and off times, and the others are not touched.
            if (decoderInternal is IBlinkGenerator1)
            {
                ((IBlinkGenerator1)decoderInternal).BlinkGenerator1OnTime = BlinkGenerator1OnTime;
                ((IBlinkGenerator1)decoderInternal).BlinkGenerator1OffTime = BlinkGenerator1OffTime;
            }

            // Second fixed generator, with the same on and off pair as the first.
            if (decoderInternal is IBlinkGenerator2)
            {
                ((IBlinkGenerator2)decoderInternal).BlinkGenerator2OnTime = BlinkGenerator2OnTime;
                ((IBlinkGenerator2)decoderInternal).BlinkGenerator2OffTime = BlinkGenerator2OffTime;
            }

            // Third fixed generator.
            if (decoderInternal is IBlinkGenerator3)
            {
                ((IBlinkGenerator3)decoderInternal).BlinkGenerator3OnTime = BlinkGenerator3OnTime;
                ((IBlinkGenerator3)decoderInternal).BlinkGenerator3OffTime = BlinkGenerator3OffTime;
            }

            // Fourth and last fixed generator. The speed shared by the extended blink generators
            // is copied only later, after the connector loop.
            if (decoderInternal is IBlinkGenerator4)
            {
                ((IBlinkGenerator4)decoderInternal).BlinkGenerator4OnTime = BlinkGenerator4OnTime;
                ((IBlinkGenerator4)decoderInternal).BlinkGenerator4OffTime = BlinkGenerator4OffTime;
            }

            // The global auto-off time and speed. Each connector also has its own auto-off block,
            // copied in the connector loop when the decoder connector reports HasAutoOff or
            // HasAutoOff2.
            if (decoderInternal is IAutoOff)
            {
                ((IAutoOff)decoderInternal).AutoOffEffectTime = AutoOffEffectTime;
                ((IAutoOff)decoderInternal).AutoOffEffectSpeed = AutoOffEffectSpeed;
            }

            // Flicker rhythm, brightness and a maximum-brightness flag are copied together, with
            // no range check here.
            if (decoderInternal is IFireboxesFlicker)
            {
                ((IFireboxesFlicker)decoderInternal).FireboxesFlickerRhythm = FireboxesFlickerRhythm;
                ((IFireboxesFlicker)decoderInternal).FireboxesFlickerBrightness = FireboxesFlickerBrightness;
                ((IFireboxesFlicker)decoderInternal).IsFireboxesFlickerMaxBrightness = IsFireboxesFlickerMaxBrightness;
            }

            // Neon start-up effect: flash time and number of flashes.
            if (decoderInternal is INeonLight)
            {
                ((INeonLight)decoderInternal).NeonLightFlashTime = NeonLightFlashTime;
                ((INeonLight)decoderInternal).NeonLightFlashCount = NeonLightFlashCount;
            }

            // Same case as the emergency brake above: ISusi is not listed on this class but is
            // copied from its SUSI properties.
            if (decoderInternal is ISusi)
            {
                ((ISusi)decoderInternal).SusiProtocolDelayPackets = SusiProtocolDelayPackets;
                ((ISusi)decoderInternal).SusiProtocolDelayTransmission = SusiProtocolDelayTransmission;
                ((ISusi)decoderInternal).SusiProtocolTimeoutResponse = SusiProtocolTimeoutResponse;
                ((ISusi)decoderInternal).SusiProtocolClockSpeed = SusiProtocolClockSpeed;
                ((ISusi)decoderInternal).IsSusiProtocolSendSpeedTarget = IsSusiProtocolSendSpeedTarget;
                ((ISusi)decoderInternal).IsSusiProtocolSendSpeedActual = IsSusiProtocolSendSpeedActual;
                ((ISusi)decoderInternal).IsSusiProtocolSendLoad = IsSusiProtocolSendLoad;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup1 = IsSusiProtocolSendFunctionGroup1;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup2 = IsSusiProtocolSendFunctionGroup2;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup3 = IsSusiProtocolSendFunctionGroup3;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup4 = IsSusiProtocolSendFunctionGroup4;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup5 = IsSusiProtocolSendFunctionGroup5;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup6 = IsSusiProtocolSendFunctionGroup6;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup7 = IsSusiProtocolSendFunctionGroup7;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup8 = IsSusiProtocolSendFunctionGroup8;
                ((ISusi)decoderInternal).IsSusiProtocolSendFunctionGroup9 = IsSusiProtocolSendFunctionGroup9;
                ((ISusi)decoderInternal).IsSusiEvaluateStateWait = IsSusiEvaluateStateWait;
                ((ISusi)decoderInternal).IsSusiEvaluateStateSlow = IsSusiEvaluateStateSlow;
                ((ISusi)decoderInternal).IsSusiEvaluateStateHold = IsSusiEvaluateStateHold;
                ((ISusi)decoderInternal).IsSusiEvaluateStateStop = IsSusiEvaluateStateStop;
                ((ISusi)decoderInternal).SusiStopFunctionImplementation = SusiStopFunctionImplementation;
                ((ISusi)decoderInternal).SusiStateReadInterval = SusiStateReadInterval;
            }

            //Control-Theory
            if (decoderInternal is IBaseControlTheory)
            {
                ((IBaseControlTheory)decoderInternal).IsControlTheoryEnabled = IsControlTheoryEnabled;
                ((IBaseControlTheory)decoderInternal).ControlTheoryOffset = ControlTheoryOffset;
                ((IBaseControlTheory)decoderInternal).ControlTheoryMeasurementGapEMF = ControlTheoryMeasurementGapEMF;
                ((IBaseControlTheory)decoderInternal).KickPulse = KickPulse;
            }

            // XP5_1-specific regulation parameters, copied in addition to the base settings
            // applied just above.
            if (decoderInternal is IControlTheoryXP5_1)
            {
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryMotorType = ControlTheoryMotorType;
                ((IControlTheoryXP5_1)decoderInternal).IsControlTheoryControlPackageWidth = IsControlTheoryControlPackageWidth;
                ((IControlTheoryXP5_1)decoderInternal).IsControlTheoryKPeriod = IsControlTheoryKPeriod;
                ((IControlTheoryXP5_1)decoderInternal).IsControlTheoryIsMinMaxAdaptivEnabled = IsControlTheoryIsMinMaxAdaptivEnabled;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryMeasurementOffsetMotorBEMF = ControlTheoryMeasurementOffsetMotorBEMF;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryMinimumPwmPacketLength = ControlTheoryMinimumPwmPacketLength;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryProportionalRisingLimitDigital = ControlTheoryProportionalRisingLimitDigital;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryProportionalRisingLimitAnalog = ControlTheoryProportionalRisingLimitAnalog;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryProportionalFallingLimitDigital = ControlTheoryProportionalFallingLimitDigital;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryProportionalFallingLimitAnalog = ControlTheoryProportionalFallingLimitAnalog;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryOffsetFastPushDown = ControlTheoryOffsetFastPushDown;
                ((IControlTheoryXP5_1)decoderInternal).ControlTheoryDampingWhenSlipping = ControlTheoryDampingWhenSlipping;
                ((IControlTheoryXP5_1)decoderInternal).IsControlTheoryDisableMotor = IsControlTheoryDisableMotor;
            }

            // Dynamic period, SX, PID and Lissy groups are applied one after another with no
            // precedence between them. Which control method takes effect is left to the decoder.
            if (decoderInternal is IDynamicPeriode)
            {
                ((IDynamicPeriode)decoderInternal).IsControlTheoryDynamicPeriodeEnabled = IsControlTheoryDynamicPeriodeEnabled;
                ((IDynamicPeriode)decoderInternal).ControlTheoryDynamicPeriodeDuration = ControlTheoryDynamicPeriodeDuration;
                ((IDynamicPeriode)decoderInternal).IsControlTheoryDynamicPeriodeSpeedDependentEnabled = IsControlTheoryDynamicPeriodeSpeedDependentEnabled;
                ((IDynamicPeriode)decoderInternal).ControlTheoryDynamicPeriodeMinimumSpeed = ControlTheoryDynamicPeriodeMinimumSpeed;
                ((IDynamicPeriode)decoderInternal).ControlTheoryDynamicPeriodeMaximumSpeed = ControlTheoryDynamicPeriodeMaximumSpeed;
                ((IDynamicPeriode)decoderInternal).ControlTheoryDynamicPeriodeMaximumDuration = ControlTheoryDynamicPeriodeMaximumDuration;
            }

            // The SX enable flag and both constants are copied together, so the constants are
            // written even when the stored flag is false.
            if (decoderInternal is ISX)
            {
                ((ISX)decoderInternal).IsControlTheorySXEnabled = IsControlTheorySXEnabled;
                ((ISX)decoderInternal).ControlTheorySXConstantMinus = ControlTheorySXConstantMinus;
                ((ISX)decoderInternal).ControlTheorySXConstantPlus = ControlTheorySXConstantPlus;
            }

            // The three PID constants are copied along with the enable flag, whether or not it is
            // set.
            if (decoderInternal is IPID)
            {
                ((IPID)decoderInternal).IsControlTheoryPIDEnabled = IsControlTheoryPIDEnabled;
                ((IPID)decoderInternal).ControlTheoryPIDConstantP = ControlTheoryPIDConstantP;
                ((IPID)decoderInternal).ControlTheoryPIDConstantI = ControlTheoryPIDConstantI;
                ((IPID)decoderInternal).ControlTheoryPIDConstantD = ControlTheoryPIDConstantD;
            }

            // Lissy
            if (decoderInternal is ILissy)
            {
                ((ILissy)decoderInternal).IsLissyEnabled = IsLissyEnabled;
                ((ILissy)decoderInternal).LissyCategory = LissyCategory;
            }

            // Each power-loss and battery setting is copied only when the decoder says it has that
            // capability, so unsupported values stay at their defaults.
            if (decoderInternal is IPowerManagement)
            {
                // Each Has property is read from the decoder, and the value comes from this
                // project. For example, a decoder that reports HasPowerLostSpeedRecover false
                // leaves IsPowerLostSpeedRecoverEnabled untouched even if the project stored true.
                // The seven checks are independent, so any mix of supported values can be applied.
                if(((IPowerManagement)decoderInternal).HasPowerLostSpeedRecover)
                    ((IPowerManagement)decoderInternal).IsPowerLostSpeedRecoverEnabled = IsPowerLostSpeedRecoverEnabled;
                // Restoring function states after power loss has its own capability flag.
                if (((IPowerManagement)decoderInternal).HasPowerLostFunctionStateRecover)
                    ((IPowerManagement)decoderInternal).IsPowerLostFunctionStateRecoverEnabled = IsPowerLostFunctionStateRecoverEnabled;
                // The data timeout is copied only for decoders that report it.
                if (((IPowerManagement)decoderInternal).HasPowerLostDataTimeout)
                    ((IPowerManagement)decoderInternal).PowerLostDataTimeout = PowerLostDataTimeout;
                // The battery timeout is guarded in the same way.
                if (((IPowerManagement)decoderInternal).HasPowerLostBatteryTimeout)
                    ((IPowerManagement)decoderInternal).PowerLostBatteryTimeout = PowerLostBatteryTimeout;
                // The charging offset is applied only where the decoder has one.
                if (((IPowerManagement)decoderInternal).HasPowerBatteryChargingOffset)
                    ((IPowerManagement)decoderInternal).PowerBatteryChargingOffset = PowerBatteryChargingOffset;
                // The battery charging enable flag is guarded separately from the charging offset.
                if (((IPowerManagement)decoderInternal).HasPowerBatteryChargingEnabled)
                    ((IPowerManagement)decoderInternal).IsPowerBatteryChargingEnabled= IsPowerBatteryChargingEnabled;
                // Fast charging is the last of the seven guarded values.
                if (((IPowerManagement)decoderInternal).HasPowerBatteryFastChargingEnabled)
                    ((IPowerManagement)decoderInternal).IsPowerBatteryFastChargingEnabled = IsPowerBatteryFastChargingEnabled;
            }

            // Each of the following sound groups copies a minimum and maximum pair. The pairs are
            // not checked against each other here.
            if (decoderInternal is ISoundPitch)
            {
                ((ISoundPitch)decoderInternal).SoundPitchMinimum = SoundPitchMinimum;
                ((ISoundPitch)decoderInternal).SoundPitchMaximum = SoundPitchMaximum;
            }

            // Randomizer bounds, copied as stored with no ordering check.
            if (decoderInternal is ISoundRandomizer)
            {
                ((ISoundRandomizer)decoderInternal).SoundRandomizerMinimum = SoundRandomizerMinimum;
                ((ISoundRandomizer)decoderInternal).SoundRandomizerMaximum = SoundRandomizerMaximum;
            }

            // This group holds an offset and a gain, not a pair of bounds.
            if (decoderInternal is ISoundTrigger)
            {
                ((ISoundTrigger)decoderInternal).SoundTriggerOffset = SoundTriggerOffset;
                ((ISoundTrigger)decoderInternal).SoundTriggerGain = SoundTriggerGain;
            }

            // Minimum and maximum volume are copied as a pair. Nothing here forces the minimum to
            // stay below the maximum.
            if (decoderInternal is ISoundVolume)
            {
                ((ISoundVolume)decoderInternal).SoundVolumeMinimum = SoundVolumeMinimum;
                ((ISoundVolume)decoderInternal).SoundVolumeMaximum = SoundVolumeMaximum;
            }

            // Eight alternative-processing stage values are copied one to one, by matching number.
            if (decoderInternal is ISoundStageAlternativeProcessing)
            {
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing1 = SoundStageAlternativeProcessing1;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing2 = SoundStageAlternativeProcessing2;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing3 = SoundStageAlternativeProcessing3;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing4 = SoundStageAlternativeProcessing4;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing5 = SoundStageAlternativeProcessing5;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing6 = SoundStageAlternativeProcessing6;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing7 = SoundStageAlternativeProcessing7;
                ((ISoundStageAlternativeProcessing)decoderInternal).SoundStageAlternativeProcessing8 = SoundStageAlternativeProcessing8;
            }

            // Global connector options are copied only when both this project and the decoder
            // allow them, so a project saved for a more capable decoder cannot switch on features
            // this one lacks.
            if (decoderInternal is IConnectors)
            {
                // Needs permission from both sides. For example, if the project's
                // CanInterchangeFrontRearLights is true but the decoder's is false, the decoder's
                // AreFrontRearLightsInterchanged stays as it was, whatever the project stored.
                if (this.CanInterchangeFrontRearLights && (decoderInternal as IConnectors).CanInterchangeFrontRearLights == true)
                    (decoderInternal as IConnectors).AreFrontRearLightsInterchanged = AreFrontRearLightsInterchanged;

                // The high PWM frequency uses the same two-sided permission check.
                if (this.CanUseHighPwmFrequency && (decoderInternal as IConnectors).CanUseHighPwmFrequency == true)
                    (decoderInternal as IConnectors).UseHighPwmFrequency = UseHighPwmFrequency;

                // SUSI logic inputs also need permission from both the project and the decoder.
                if (this.CanUseSusiConnectorsAsLogicInputs && (decoderInternal as IConnectors).CanUseSusiConnectorsAsLogicInputs == true)
                    (decoderInternal as IConnectors).UseSusiConnectorsAsLogicInputs = UseSusiConnectorsAsLogicInputs;

                // Records whether SUSI outputs were turned on from the project. If so, the SUSI
                // servo option is skipped below, so the two SUSI uses never get applied together.
                bool isOutputsSet = false;
                // Trace for a model other than the forced one. A stored true sets isOutputsSet, so
                // the servo option below is skipped. A stored false leaves isOutputsSet false, so
                // the servo option may still be copied. If either side lacks permission, this
                // whole block is skipped, isOutputsSet stays false, and the servo check decides
                // alone.
                if (this.CanUseSusiConnectorsAsLogicOutputs && (decoderInternal as IConnectors).CanUseSusiConnectorsAsLogicOutputs == true)
                {
                    // On this model the SUSI lines are forced into logic-output mode no matter
                    // what the project says. isOutputsSet stays false, so the servo option can
                    // still be applied afterwards.
                    if (decoderInternal.Decoder.Model.Model.Equals("2E281429"))
                        (decoderInternal as IConnectors).UseSusiConnectorsAsLogicOutputs = true; // pin 3 and 4 are the data and clock pins of the SUSI-interface
                    else
                    {
                        // Only the project value is recorded here. When it is false, the servo
                        // option may be applied next.
                        isOutputsSet = UseSusiConnectorsAsLogicOutputs;
                        (decoderInternal as IConnectors).UseSusiConnectorsAsLogicOutputs = UseSusiConnectorsAsLogicOutputs;
                    }
                }

                // SUSI servos are applied only when logic outputs were not turned on above.
                if (!isOutputsSet && this.CanUseSusiConnectorsAsServos && (decoderInternal as IConnectors).CanUseSusiConnectorsAsServos == true)
                    (decoderInternal as IConnectors).UseSusiConnectorsAsServos = UseSusiConnectorsAsServos;

                (decoderInternal as IConnectors).SmokeUnitCalibrationWheelTrigger = SmokeUnitCalibrationWheelTrigger;

                // Pairs each project connector with the decoder connector of the same Name by
                // scanning the whole array. A project connector with no such name is ignored, and
                // decoder connectors with no match keep their defaults.
                var connectors = (decoderInternal as IConnectors).GetConnectors();
                // The outer loop reads this project's connectors, and the inner loop scans the
                // whole decoder array for each one. The inner loop has no break, so two decoder
                // connectors sharing a name would both receive the values. Two project connectors
                // with the same name would both be applied to the matching decoder connector, the
                // later one last.
                foreach (var connector in GetConnectors())
                {
                    // connectors is the decoder's array, fetched once before this loop. Nothing
                    // inside changes its length.
                    for (int i = 0; i < connectors.Length; i++)
                    {
                        // Names are compared with ==, as the same eConnectorPhysical values that
                        // are tested against AUX4 and AUX5 below.
                        if (connectors[i].Name == connector.Name)
                        {
                            // The description is copied for every matched connector, before any
                            // type or capability check.
                            connectors[i].Description = connector.Description;

                            // A connector type is applied only if the decoder allows it and the
                            // project chose it. The checks run in the order coupling, motor,
                            // servo, steam, and anything else becomes a light output.
                            if (connectors[i].HasConnectorTypeCoupling && connector.IsConnectorTypeCoupling)
                            {
                                // Only the flag for the chosen type is written here. No other type
                                // flag is set false by this code.
                                connectors[i].IsConnectorTypeCoupling = true;

                                // This rewrites the project's own connector, not the decoder's.
                                // AUX4 and AUX5 couplings get fixed flip-flop effects, which the
                                // LightEffect copy further down then takes over.
                                if (decoderInternal is SolderaSmartDecoderXP5_1) // Fix the parameters on old decoders
                                {
                                    // Example: a coupling on AUX4 gets RS_Flipflop and a coupling
                                    // on AUX5 gets RS_Flipflop_ZN. A coupling on any other
                                    // connector keeps the effect the project stored.
                                    if (connectors[i].Name == eConnectorPhysical.AUX4)
                                        connector.LightEffect = eConnectorEffect.RS_Flipflop;
                                    else if (connectors[i].Name == eConnectorPhysical.AUX5)
                                        connector.LightEffect = eConnectorEffect.RS_Flipflop_ZN;
                                }
                            }
                            else if (connectors[i].HasConnectorTypeMotor && connector.IsConnectorTypeMotor)
                            {
                                // Motor is tested after coupling, so a connector marked as both
                                // coupling and motor on both sides is treated as a coupling.
                                connectors[i].IsConnectorTypeMotor = true;
                            }
                            else if (connectors[i].HasConnectorTypeServo && connector.IsConnectorTypeServo)
                            {
                                // Servo type, tested third. The per-connector servo values below
                                // are copied only for this type.
                                connectors[i].IsConnectorTypeServo = true;
                            }
                            else if (connectors[i].HasConnectorTypeSteam && connector.IsConnectorTypeSteam)
                            {
                                // Steam is the last type tested. A connector the project marks as
                                // steam, but whose decoder side lacks steam, ends up as a light
                                // output.
                                connectors[i].IsConnectorTypeSteam = true;

                                // The same decoder class check as in the coupling branch. Here it
                                // derives the load flag instead of the effect.
                                if (decoderInternal is SolderaSmartDecoderXP5_1) // Fix the parameters on old decoders
                                {
                                    // Rewrites the project connector's load flag from its effect,
                                    // so the steam copy below picks up the derived value.
                                    connector.IsSteamPwmBasedOnLoad = connector.LightEffect == eConnectorEffect.SteamCylinderConstantLoad;
                                }
                            }
                            else
                            {
                                // Example: the project marks a connector as servo but the decoder
                                // connector has HasConnectorTypeServo false. No earlier branch
                                // matches, so the connector becomes a light output. A project
                                // connector with no type flag set lands here too.
                                connectors[i].IsConnectorTypeLight = true;
                            }

                            // Each parameter is copied only when the decoder connector reports it
                            // has it. Anything else keeps the decoder's default.
                            if (connectors[i].HasDim1)
                                connectors[i].Dim1 = connector.Dim1;

                            // The second dim level has its own capability flag, separate from the
                            // first.
                            if (connectors[i].HasDim2)
                                connectors[i].Dim2 = connector.Dim2;

                            // The turn-on effect is copied only where the decoder connector
                            // supports it.
                            if (connectors[i].HasTurnOnEffect)
                                connectors[i].TurnOnEffect = connector.TurnOnEffect;

                            // The second turn-on effect is guarded on its own.
                            if (connectors[i].HasTurnOnEffect2)
                                connectors[i].TurnOnEffect2 = connector.TurnOnEffect2;

                            // For the XP5_1 class, the effect copied here may be the one set on
                            // the project connector in the coupling branch above.
                            if (connectors[i].HasLightEffect)
                                connectors[i].LightEffect = connector.LightEffect;

                            // The second light effect has its own capability flag.
                            if (connectors[i].HasLightEffect2)
                                connectors[i].LightEffect2 = connector.LightEffect2;

                            // Same type precedence as the type selection above, so only the
                            // parameter set for the chosen type is copied.
                            if (connectors[i].HasConnectorTypeCoupling && connector.IsConnectorTypeCoupling)
                            {
                                // The per-connector activation PWM for a coupling. The shared
                                // coupling times and holding values were set earlier through
                                // ICoupling.
                                if (connectors[i].HasCouplingPwmActivating)
                                    connectors[i].CouplingPwmActivating = connector.CouplingPwmActivating;
                            }
                            else if (connectors[i].HasConnectorTypeSteam && connector.IsConnectorTypeSteam)
                            {
                                // Two steam parameter sets follow, the second marked by the 2
                                // suffix. Each value is guarded by its own Has flag, so a decoder
                                // can take any subset.
                                if (connectors[i].HasSteamPwmActivating)
                                    connectors[i].SteamPwmActivating = connector.SteamPwmActivating;

                                // The load PWM of the first set.
                                if (connectors[i].HasSteamPwmLoad)
                                    connectors[i].SteamPwmLoad = connector.SteamPwmLoad;

                                // For the XP5_1 class this flag was just derived from the light
                                // effect, so the derived value is what reaches the decoder here.
                                if (connectors[i].HasSteamPwmBasedOnLoad)
                                    connectors[i].IsSteamPwmBasedOnLoad = connector.IsSteamPwmBasedOnLoad;

                                // The load threshold of the first set.
                                if (connectors[i].HasSteamLoadThreshold)
                                    connectors[i].SteamLoadThreshold = connector.SteamLoadThreshold;

                                // The drive PWM of the first set.
                                if (connectors[i].HasSteamPwmDrive)
                                    connectors[i].SteamPwmDrive = connector.SteamPwmDrive;

                                // The speed threshold of the first set.
                                if (connectors[i].HasSteamSpeedThreshold)
                                    connectors[i].SteamSpeedThreshold = connector.SteamSpeedThreshold;

                                // Start of the second steam set.
                                if (connectors[i].HasSteamPwmActivating2)
                                    connectors[i].SteamPwmActivating2 = connector.SteamPwmActivating2;

                                // The load PWM of the second set.
                                if (connectors[i].HasSteamPwmLoad2)
                                    connectors[i].SteamPwmLoad2 = connector.SteamPwmLoad2;

                                // The load threshold of the second set.
                                if (connectors[i].HasSteamLoadThreshold2)
                                    connectors[i].SteamLoadThreshold2 = connector.SteamLoadThreshold2;

                                // The drive PWM of the second set.
                                if (connectors[i].HasSteamPwmDrive2)
                                    connectors[i].SteamPwmDrive2 = connector.SteamPwmDrive2;

                                // The speed threshold of the second set, the last steam value.
                                if (connectors[i].HasSteamSpeedThreshold2)
                                    connectors[i].SteamSpeedThreshold2 = connector.SteamSpeedThreshold2;
                            }
                            else if (connectors[i].HasConnectorTypeServo && connector.IsConnectorTypeServo)
                            {
                                // Positions A and B and the speed are the only per-connector servo
                                // values. The numbered servo groups further down go through the
                                // decoder's own servo interfaces.
                                if (connectors[i].HasServoPositionA)
                                    connectors[i].ServoPositionA = connector.ServoPositionA;
                                // Position B is guarded apart from position A.
                                if (connectors[i].HasServoPositionB)
                                    connectors[i].ServoPositionB = connector.ServoPositionB;
                                // The servo speed is also copied only if supported.
                                if (connectors[i].HasServoSpeed)
                                    connectors[i].ServoSpeed = connector.ServoSpeed;
                            }

                            // Both auto-off blocks are copied as a whole whenever the decoder
                            // supports them, whatever the connector type.
                            if (connectors[i].HasAutoOff)
                            {
                                // The first auto-off block is copied whole: enable, direction, the
                                // three speed-dependent flags, re-on and time. Only the single
                                // HasAutoOff flag gates them all.
                                connectors[i].IsAutoOffTimeEnabled = connector.IsAutoOffTimeEnabled;
                                // The directional setting belongs to the same block.
                                connectors[i].AutoOffTimeDirectional = connector.AutoOffTimeDirectional;
                                // First of the three speed-dependent flags: stop.
                                connectors[i].AutoOffTimeSpeedDependentStopEnabled = connector.AutoOffTimeSpeedDependentStopEnabled;
                                // Speed-dependent flag: slow.
                                connectors[i].AutoOffTimeSpeedDependentSlowEnabled = connector.AutoOffTimeSpeedDependentSlowEnabled;
                                // Speed-dependent flag: fast.
                                connectors[i].AutoOffTimeSpeedDependentFastEnabled = connector.AutoOffTimeSpeedDependentFastEnabled;
                                // Re-on behaviour after auto-off.
                                connectors[i].AutoOffTimeReOn = connector.AutoOffTimeReOn;
                                // The auto-off time itself, written last in the block.
                                connectors[i].AutoOffTime = connector.AutoOffTime;
                            }
                            // The second block has the same fields under AutoOff2 names and its
                            // own capability flag.
                            if (connectors[i].HasAutoOff2)
                            {
                                // Enable flag of the second block.
                                connectors[i].IsAutoOff2TimeEnabled = connector.IsAutoOff2TimeEnabled;
                                // Directional setting of the second block.
                                connectors[i].AutoOff2TimeDirectional = connector.AutoOff2TimeDirectional;
                                // Stop flag of the second block.
                                connectors[i].AutoOff2TimeSpeedDependentStopEnabled = connector.AutoOff2TimeSpeedDependentStopEnabled;
                                // Slow flag of the second block.
                                connectors[i].AutoOff2TimeSpeedDependentSlowEnabled = connector.AutoOff2TimeSpeedDependentSlowEnabled;
                                // Fast flag of the second block.
                                connectors[i].AutoOff2TimeSpeedDependentFastEnabled = connector.AutoOff2TimeSpeedDependentFastEnabled;
                                // Re-on setting of the second block.
                                connectors[i].AutoOff2TimeReOn = connector.AutoOff2TimeReOn;
                                // Time of the second block.
                                connectors[i].AutoOff2Time = connector.AutoOff2Time;
                            }

                            // These three values are copied for every matched connector without
                            // any capability check.
                            connectors[i].EnabledAtDirectCurrent = connector.EnabledAtDirectCurrent;
                            // The index of the first extended blink generator, copied as stored.
                            connectors[i].ExtendedBlinkGeneratorIndex = connector.ExtendedBlinkGeneratorIndex;
                            // The index of the second extended blink generator, also copied
                            // without a capability check.
                            connectors[i].ExtendedBlinkGenerator2Index = connector.ExtendedBlinkGenerator2Index;

                            // Runs after all the generic copies, so for this decoder class the
                            // values set here override the ones copied above.
                            if (decoderInternal is SolderaSmartDecoderXP5_1) // Fix the parameters on old decoders
                            {
                                // This block sees the decoder connector after every generic copy.
                                // For a coupling, LightEffect is written straight onto the decoder
                                // connector without checking HasLightEffect, unlike the guarded
                                // effect copy above.
                                if (connectors[i].HasConnectorTypeCoupling && connector.IsConnectorTypeCoupling)
                                {
                                    // Sets the coupling flag again, so this block does not depend
                                    // on the type selection above.
                                    connectors[i].IsConnectorTypeCoupling = true;

                                    // AUX4 and AUX5 get the same two effects as in the earlier
                                    // project-side rewrite. Other connector names are left as they
                                    // are.
                                    if (connectors[i].Name == eConnectorPhysical.AUX4)
                                        connectors[i].LightEffect = eConnectorEffect.RS_Flipflop;
                                    else if (connectors[i].Name == eConnectorPhysical.AUX5)
                                        connectors[i].LightEffect = eConnectorEffect.RS_Flipflop_ZN;
                                }
                                else if (connectors[i].HasConnectorTypeSteam && connector.IsConnectorTypeSteam)
                                {
                                    // Steam branch of this block. Here IsSteamPwmBasedOnLoad is
                                    // set without checking HasSteamPwmBasedOnLoad.
                                    connectors[i].IsConnectorTypeSteam = true;

                                    // A constant-load steam effect moves DecoderParameterA1 and A2
                                    // into the load PWM and load threshold. Any other effect moves
                                    // them into drive PWM and speed threshold. A value of zero or
                                    // below leaves what was already set, so a stored 0 cannot
                                    // overwrite it.
                                    if (connector.LightEffect == eConnectorEffect.SteamCylinderConstantLoad)
                                    {
                                        // Example: effect SteamCylinderConstantLoad with
                                        // DecoderParameterA1 40 and A2 0. SteamPwmLoad becomes 40.
                                        // SteamLoadThreshold keeps the value copied above, or the
                                        // decoder default if that copy was skipped.
                                        connectors[i].IsSteamPwmBasedOnLoad = true;
                                        // Only a positive A1 replaces the load PWM.
                                        if (connector.DecoderParameterA1 > 0)
                                            connectors[i].SteamPwmLoad = connector.DecoderParameterA1;
                                        // Only a positive A2 replaces the load threshold.
                                        if(connector.DecoderParameterA2 > 0)
                                            connectors[i].SteamLoadThreshold = connector.DecoderParameterA2;
                                    }
                                    else
                                    {
                                        // Example: any other effect with A1 0 and A2 15.
                                        // SteamPwmDrive keeps its earlier value,
                                        // SteamSpeedThreshold becomes 15, and the load flag is
                                        // forced false.
                                        connectors[i].IsSteamPwmBasedOnLoad = false;
                                        // Only a positive A1 replaces the drive PWM.
                                        if(connector.DecoderParameterA1 > 0)
                                            connectors[i].SteamPwmDrive = connector.DecoderParameterA1;
                                        // Only a positive A2 replaces the speed threshold.
                                        if (connector.DecoderParameterA2 > 0)
                                            connectors[i].SteamSpeedThreshold = connector.DecoderParameterA2;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The speed shared by the extended blink generators. It is set after the connectors
            // have their generator indices.
            if (decoderInternal is IExtendedBlinkGenerators)
            {
                ((IExtendedBlinkGenerators)decoderInternal).BlinkGeneratorSpeed = BlinkGeneratorSpeed;
            }

            // Smoke unit times, load threshold, the two PWM modes and the connector it uses. All
            // are copied as stored, with no capability check.
            if (decoderInternal is ISmokeUnit)
            {
                ((ISmokeUnit)decoderInternal).SmokeUnitWaitingTime = SmokeUnitWaitingTime;
                ((ISmokeUnit)decoderInternal).SmokeUnitStartingTime = SmokeUnitStartingTime;
                ((ISmokeUnit)decoderInternal).SmokeUnitLoadThreshold = SmokeUnitLoadThreshold;
                ((ISmokeUnit)decoderInternal).SmokeUnitPwmDrivingMode = SmokeUnitPwmDrivingMode;
                ((ISmokeUnit)decoderInternal).SmokeUnitPwmIdleMode = SmokeUnitPwmIdleMode;
                ((ISmokeUnit)decoderInternal).SmokeUnitConnector = SmokeUnitConnector;
            }

            // Intellimatic is copied only when the decoder reports having it.
            if (decoderInternal is IIntellimatic && (decoderInternal as IIntellimatic).HasIntellimatic)
                (decoderInternal as IIntellimatic).IsIntellimaticEnabled = IsIntellimaticEnabled;

            // Function keys are created on the decoder by number. A null result means the decoder
            // refused that number, and the stored key is then skipped.
            if (decoderInternal is IFunctionKeys)
            {
                // Stored keys are created in the order the project returns them.
                foreach (var functionKey in GetFunctionKeys())
                {
                    // AddFunctionKey receives only the stored number. Every other key value is
                    // copied onto the returned object afterwards.
                    var newFk = ((IFunctionKeys)decoderInternal).AddFunctionKey(functionKey.Number);
                    // A refused number skips every value for that key, including its RailCom and
                    // IMfxFunction settings.
                    if (newFk != null)
                    {
                        // The name is copied for every key the decoder accepted.
                        newFk.Name = functionKey.Name;

                        // The DC enable value is copied only when the new key reports it can take
                        // it. Other keys keep their default.
                        if(newFk.CanEnabledAtDirectCurrent)
                            newFk.EnabledAtDirectCurrent = functionKey.EnabledAtDirectCurrent;

                        // The consist flags are copied for every accepted key, with no capability
                        // check.
                        newFk.IsControlledByConsistAddress = functionKey.IsControlledByConsistAddress;
                        // The backwards consist flag is copied the same way.
                        newFk.IsControlledByConsistAddressBackwards = functionKey.IsControlledByConsistAddressBackwards;

                        // The RailCom and mfx blocks both write IsFunctionMoment, so when a key
                        // has both, mfx is written last and wins.
                        if (newFk is IRailcomFunction && (newFk as IRailcomFunction).HasRailcomFunction)
                        {
                            (newFk as IRailcomFunction).FunctionRailComType = functionKey.FunctionRailComType;
                            (newFk as IRailcomFunction).IsFunctionInverse = functionKey.IsFunctionInverse;
                            (newFk as IRailcomFunction).IsFunctionMoment = functionKey.IsFunctionMoment;
                            (newFk as IRailcomFunction).FunctionRailComIcon = functionKey.FunctionRailComIcon;
                        }

                        // Checked after RailCom. Both blocks read the same stored
                        // IsFunctionMoment, so a key with both ends up with the same value either
                        // way.
                        if (newFk is IMfxFunction && (newFk as IMfxFunction).HasMfxFunction)
                        {
                            (newFk as IMfxFunction).FunctionMfxIcon = functionKey.FunctionMfxIcon;
                            (newFk as IMfxFunction).IsFunctionMoment = functionKey.IsFunctionMoment;
                        }
                    }
                }
            }

            // Sounds
            if (decoderInternal is ISounds && decoderInternal.Decoder is ISoundDecoder)
            {
                ((ISounds)decoderInternal).VolumeDefault = VolumeDefault;
                ((ISounds)decoderInternal).MaxVolumeDefault = MaxVolumeDefault;
                ((ISounds)decoderInternal).VolumeMute = VolumeMute;

                ((ISounds)decoderInternal).IsSoundSettingDriveLockEnabled = IsSoundSettingDriveLockEnabled;
                ((ISounds)decoderInternal).IsSoundSettingDriveStopEnabled = IsSoundSettingDriveStopEnabled;
                ((ISounds)decoderInternal).IsSoundSettingDriveHoldEnabled = IsSoundSettingDriveHoldEnabled;
                ((ISounds)decoderInternal).IsSoundSettingDriveSlowEnabled = IsSoundSettingDriveSlowEnabled;
                ((ISounds)decoderInternal).IsSoundSettingDriveLockAnalogEnabled = IsSoundSettingDriveLockAnalogEnabled;
                ((ISounds)decoderInternal).IsSoundSettingCouplingEnabled = IsSoundSettingCouplingEnabled;
                ((ISounds)decoderInternal).IsSoundSettingUseWheelSensor = IsSoundSettingUseWheelSensor;

                ((ISounds)decoderInternal).SoundSettingsCountGears = SoundSettingsCountGears;
                ((ISounds)decoderInternal).SoundSettingsCountCylinders = SoundSettingsCountCylinders;

                // Sound files are added before the slots, which suggests the slots refer to them.
                // AddSoundfile's result is used without a null check.
                foreach (var s in GetSoundfiles())
                {
                    // Each stored sound file is added by its Id. The returned object then gets the
                    // stored name and data.
                    var sf = (decoderInternal as ISounds).AddSoundfile(s.Id);
                    // The name is set before the data.
                    sf.Name = s.Name;
                    // The data is assigned last. The slots added next are converted against the
                    // inner sound decoder.
                    sf.Data = s.Data;
                }

                // Adds one sound slot for each key in the stored slot dictionary. Each slot is
                // converted against the inner decoder.
                foreach (byte s in File.Soundslots.Keys)
                {
                    (decoderInternal.Decoder as ISoundDecoder).AddSoundslot(File.Soundslots[s].ToSoundslot(decoderInternal.Decoder as ISoundDecoder));
                }
            }

            // Mappings need function keys too, because they refer to keys created through
            // IFunctionKeys.
            if (decoderInternal is IFunctionMappings && decoderInternal is IFunctionKeys)
            {
                // Declared once for both mapping branches. In the fixed-mapping branch, i stays in
                // use after a match.
                IFunctionMapping[] functionMappings;
                // Loop index shared by the fixed-mapping search and the removal loop.
                int i;
                // Read only in the fixed-mapping branch.
                bool isMatch = false;
                // Holds the stored nullable direction: true, false or no choice.
                bool? dir;
                // Holds the stored nullable driving value. It is used only in the rebuild branch.
                bool? driving;

                // This decoder has fixed mappings, one per output. Stored mappings are merged into
                // them instead of replacing them.
                if(decoderInternal is SolderaFunctionDecoder56124)
                {
                    // A decoder of this class is tested before HasFunctionMapping. It never takes
                    // the clear-and-rebuild path below, and its fixed mappings are only changed in
                    // place.
                    functionMappings = (decoderInternal as SolderaFunctionDecoder56124).GetFunctionMappings();

                    // Stored mappings are applied in File order. Each one changes at most one
                    // fixed mapping.
                    foreach (var map in File.Mappings)
                    {
                        // Takes only mappings with at least one trigger key and exactly one
                        // output. Only the first key map.Ons[0] is used.
                        if (map.Ons.Count == 0 || map.OutsPhysical.Count + map.OutsLogical.Count != 1)
                            continue;

                        // Finds the fixed mapping whose single output equals the stored output.
                        // Physical and logical outputs are compared across kinds, and only index 0
                        // is compared.
                        for (i = 0; i < functionMappings.Length; i++)
                        {                            
                            // Reset for each candidate, so a match on an earlier mapping does not
                            // carry over.
                            isMatch = false;

                            // The else-if chain runs one comparison per candidate, chosen by which
                            // lists exist. If the fixed mapping has physical outputs and the
                            // stored mapping a single physical output, only that comparison runs.
                            // The logical comparisons are reached only when the conditions before
                            // them are false.
                            if (functionMappings[i].OutsPhysical != null && map.OutsPhysical.Count == 1)
                            {
                                // Example: a fixed mapping whose first physical output is AUX2
                                // matches a stored mapping with OutsPhysical [AUX2].
                                if (functionMappings[i].OutsPhysical[0] == map.OutsPhysical[0])
                                    isMatch = true;
                            }
                            else if (functionMappings[i].OutsPhysical != null && map.OutsLogical.Count == 1)
                            {
                                // A stored logical output can match a fixed physical output of
                                // equal value.
                                if (functionMappings[i].OutsPhysical[0] == map.OutsLogical[0])
                                    isMatch = true;
                            }
                            else if (functionMappings[i].OutsLogical != null && map.OutsPhysical.Count == 1)
                            {
                                // A fixed logical output can match a stored physical output.
                                if (functionMappings[i].OutsLogical[0] == map.OutsPhysical[0])
                                    isMatch = true;
                            }
                            else if (functionMappings[i].OutsLogical != null && map.OutsLogical.Count == 1 && functionMappings[i].OutsLogical[0] == map.OutsLogical[0])
                            {
                                // Logical compared with logical. Here the value test is part of
                                // the branch condition.
                                isMatch = true;
                            }

                            // Trace: a fixed mapping with Ons [K] and a stored mapping with Ons
                            // [A, B] ends with Ons [A]. If a later stored mapping with Ons [C]
                            // names the same output, it finds one key again, removes A and ends
                            // with [C], so the later mapping replaces the earlier key.
                            if(isMatch == true)
                            {
                                // A fixed mapping with exactly one key has its default key removed
                                // before the stored key is added. One with several keys keeps them
                                // all and gains another.
                                if (functionMappings[i].Ons.Count == 1) // remove BrilaTor.Enums.eFunctionKeys.F0
                                    functionMappings[i].Ons.RemoveAt(0);

                                // GetFunctionKey looks up the stored first key on the decoder
                                // itself, so the decoder's key object is what gets added.
                                functionMappings[i].Ons.Add((decoderInternal as SolderaFunctionDecoder56124).GetFunctionKey(map.Ons[0]));

                                // Stops at the first matching mapping even when it has no
                                // direction, so each stored mapping changes at most one fixed
                                // mapping.
                                if (functionMappings[i].HasDirection == false)
                                    break;

                                // true means forward and false means reverse. Null clears the
                                // direction on the fixed mapping.
                                dir = map.Direction;
                                // Example: a stored true gives AnyVorwarts and a stored false
                                // gives AnyRuckwarts. A stored null clears the fixed mapping's
                                // direction.
                                if (dir != null)
                                    functionMappings[i].Direction = (bool)dir ? eDirections.AnyVorwarts : eDirections.AnyRuckwarts;
                                else
                                    functionMappings[i].Direction = null;

                                // Leaves the candidate search after the direction is handled.
                                break;
                            }
                        }
                    }
                }
                else if((decoderInternal as IFunctionMappings).HasFunctionMapping)
                {
                    // When supported, complex mapping is switched on before the rebuild so the
                    // stored mappings can be added in full.
                    if((decoderInternal as IFunctionMappings).IsComplexMappingSupported)
                        (decoderInternal as IFunctionMappings).IsComplexMappingEnabled = true;

                    // Removes every existing decoder mapping first, so the result holds exactly
                    // the stored mappings the decoder accepts.
                    var fms = (decoderInternal as IFunctionMappings).GetFunctionMappings();
                    // Walks the array fetched before any removal, taking out each existing mapping
                    // one at a time.
                    for (i = 0; i < fms.Length; i++)
                    {
                        (decoderInternal as IFunctionMappings).RemoveFunctionMapping(fms[i]);
                    }
                                                                 
                    // Each stored mapping becomes one new decoder mapping, in File order.
                    foreach (var map in File.Mappings)
                    {
                        // Mappings with no trigger key are dropped. A null AddFunctionMapping
                        // result, likely because the decoder has no room left, skips the mapping.
                        if (map.Ons.Count == 0)
                            continue;

                        // A fresh, empty mapping is requested for every stored mapping that has at
                        // least one key.
                        var fm = (decoderInternal as IFunctionMappings).AddFunctionMapping();
                        // If this is null, nothing from the stored mapping is applied and the loop
                        // moves to the next one.
                        if(fm != null)
                        {
                            // Uses the mapping's translated name.
                            fm.Name = map.Name.Translation;

                            // Keys are added in stored order, each looked up or created through
                            // the same call used for the key list above.
                            foreach (var on in map.Ons)
                            {
                                // Each key is added through AddFunctionKey, which returns the
                                // decoder's key for that number. A null result there would be
                                // added to the list as is.
                                fm.Ons.Add((decoderInternal as IFunctionKeys).AddFunctionKey(on));
                            }
                            
                            // Off keys, direction and driving are copied only when this mapping
                            // type supports them. A null direction or driving value leaves the
                            // decoder default in place.
                            if (fm.HasOffs == true)
                            {
                                // Stored off keys go through AddFunctionKey in the same way as the
                                // on keys.
                                foreach (var off in map.Offs)
                                {
                                    // Each off key is added to the mapping's own Offs list.
                                    fm.Offs.Add((decoderInternal as IFunctionKeys).AddFunctionKey(off));
                                }
                            }

                            // Unlike the fixed-mapping branch, a null stored direction here leaves
                            // the decoder's direction alone instead of clearing it.
                            if (fm.HasDirection == true)
                            {
                                // Read only when the mapping type supports a direction.
                                dir = map.Direction;
                                // Example: true gives AnyVorwarts and false gives AnyRuckwarts.
                                if (dir != null)
                                    fm.Direction = ((bool)dir == true) ? eDirections.AnyVorwarts : eDirections.AnyRuckwarts;
                            }

                            // Driving is copied only when this mapping type has it.
                            if (fm.HasDriving == true)
                            {
                                // Nullable, like the direction. Null means the project made no
                                // choice.
                                driving = map.Driving;
                                // A stored true gives true and a stored false gives false.
                                if (driving != null)
                                    fm.Driving = (bool)driving == true;
                            }

                            // The lists of allowed outputs. A stored output not in them is dropped
                            // without notice.
                            var outsPhysical = fm.PossibleOutsPhysical;
                            // Both allowed lists are read once per mapping and used for every
                            // stored output below.
                            var outsLogical = fm.PossibleOutsLogical;

                            // Stored physical outputs are processed only when the new mapping has
                            // a physical list. Each one may still land in the logical list.
                            if (fm.OutsPhysical != null)
                            {
                                // Stored physical outputs are handled in stored order.
                                foreach (var o in map.OutsPhysical)
                                {
                                    // decoder 4.1 workaround
                                    if (decoderInternal.Decoder.Model.Model.Equals("2E281429") && o == eConnectorPhysical.AUX3)
                                    {
                                        // On this model, a stored AUX3 becomes SUSICLK and a
                                        // stored AUX4 becomes SUSIDATA, in line with the SUSI
                                        // logic-output mode forced on the same model in the
                                        // connector section. Example: stored [AUX3, AUX1] adds
                                        // SUSICLK wherever it is allowed, then AUX1 through the
                                        // normal checks.
                                        if(Array.IndexOf(outsLogical, eConnectorPhysical.SUSICLK) > -1)
                                            fm.OutsLogical.Add(eConnectorPhysical.SUSICLK);

                                        // SUSICLK can also go into the physical list if it is
                                        // allowed there.
                                        if (Array.IndexOf(outsPhysical, eConnectorPhysical.SUSICLK) > -1)
                                            fm.OutsPhysical.Add(eConnectorPhysical.SUSICLK);
                                        // continue skips the normal checks, so AUX3 itself is
                                        // never added on this model.
                                        continue;
                                    }
                                    else if (decoderInternal.Decoder.Model.Model.Equals("2E281429") && o == eConnectorPhysical.AUX4)
                                    {
                                        // AUX4 is handled the same way, with SUSIDATA in place of
                                        // SUSICLK.
                                        if (Array.IndexOf(outsLogical, eConnectorPhysical.SUSIDATA) > -1)
                                            fm.OutsLogical.Add(eConnectorPhysical.SUSIDATA);

                                        // SUSIDATA is added to the physical list only if it is
                                        // allowed there.
                                        if (Array.IndexOf(outsPhysical, eConnectorPhysical.SUSIDATA) > -1)
                                            fm.OutsPhysical.Add(eConnectorPhysical.SUSIDATA);
                                        // Skips the normal handling, so AUX4 is never added on
                                        // this model.
                                        continue;
                                    }

                                    // An output can go into both the logical and physical lists
                                    // when it appears in both allowed lists.
                                    if (Array.IndexOf(outsLogical, o) > -1)
                                        fm.OutsLogical.Add(o);

                                    // Independent of the logical test above. An output allowed in
                                    // both lists is added twice, once to each.
                                    if (Array.IndexOf(outsPhysical, o) > -1)
                                        fm.OutsPhysical.Add(o);
                                }
                            }

                            // Logical outputs use the same two membership tests without the model
                            // substitution, so a stored logical AUX3 stays AUX3.
                            if (fm.OutsLogical != null)
                            {
                                // Stored logical outputs are handled in stored order.
                                foreach (var o in map.OutsLogical)
                                {
                                    // Added to the logical list only if it is allowed there.
                                    if (Array.IndexOf(outsLogical, o) > -1)
                                        fm.OutsLogical.Add(o);

                                    // A stored logical output can also fill the physical list.
                                    if (Array.IndexOf(outsPhysical, o) > -1)
                                        fm.OutsPhysical.Add(o);
                                }
                            }

                            // Stored sound outputs are ids. Each one is resolved to the matching
                            // allowed sound object, and ids with no match are skipped.
                            if (fm.OutsSound != null)
                            {
                                // Only mappings that expose an OutsSound list reach here, and even
                                // then the allowed sound list can be null.
                                var outsSound = fm.PossibleOutsSound;
                                // A null allowed list drops every stored sound output for this
                                // mapping.
                                if (outsSound != null)
                                {
                                    // Each stored sound id is looked up separately.
                                    foreach (var o in map.OutsSound)
                                    {
                                        // The inner loop has no break, so several allowed entries
                                        // with one Id would each be added.
                                        for (int s = 0; s < outsSound.Length; s++)
                                        {
                                            // Matching is by Id only.
                                            if (outsSound[s].Id == o)
                                            {
                                                // The allowed sound object is added, not the stored
                                                // id.
                                                fm.OutsSound.Add(outsSound[s]);
                                            }
                                        }
                                    }
                                }
                            }
                            // Called after every output list has been filled.
                            fm.Truncate();
                        }
                    }
                }
            }

            // Servo1
            if (decoderInternal is IServo1)
            {
                ((IServo1)decoderInternal).Servo1PositionA = Servo1PositionA;
                ((IServo1)decoderInternal).Servo1PositionB = Servo1PositionB;
                ((IServo1)decoderInternal).Servo1Speed = Servo1Speed;
                ((IServo1)decoderInternal).IsServo1PositionsSwapped = IsServo1PositionsSwapped;

                // A servo is driven by a connector when the decoder supports that, otherwise by a
                // function key. Only one of the two stored values is applied.
                if (((IServo1)decoderInternal).HasServo1MappedToConnector == true)
                    ((IServo1)decoderInternal).Servo1MappedToConnector = Servo1MappedToConnector;
                else
                    ((IServo1)decoderInternal).Servo1MappedToFunctionKey = Servo1MappedToFunctionKey;

                ((IServo1)decoderInternal).IsServo1ValueByConnectorStateEnabled = IsServo1ValueByConnectorStateEnabled;
                // The RailCom flag and value are copied only when on, like the DCC analog channel below.
                if(IsServo1ValueByRailComConsumptionEnabled)
                {
                    ((IServo1)decoderInternal).IsServo1ValueByRailComConsumptionEnabled = IsServo1ValueByRailComConsumptionEnabled;
                    ((IServo1)decoderInternal).Servo1ValueByRailComConsumption = Servo1ValueByRailComConsumption;
                }

                // The DCC analog channel flag and value are copied only when on, so a stored false
                // leaves the decoder's flag as it was.
                if (IsServo1ValueByDccAnalogChannelEnabled)
                {
                    ((IServo1)decoderInternal).IsServo1ValueByDccAnalogChannelEnabled = IsServo1ValueByDccAnalogChannelEnabled;
                    ((IServo1)decoderInternal).Servo1ValueByDccAnalogChannel = Servo1ValueByDccAnalogChannel;
                }
            }

            // Servo2
            if (decoderInternal is IServo2)
            {
                ((IServo2)decoderInternal).Servo2PositionA = Servo2PositionA;
                ((IServo2)decoderInternal).Servo2PositionB = Servo2PositionB;
                ((IServo2)decoderInternal).Servo2Speed = Servo2Speed;
                ((IServo2)decoderInternal).IsServo2PositionsSwapped = IsServo2PositionsSwapped;

                // Servo2 follows the Servo1 rules. Positions, speed and swap are always copied,
                // then either the connector or the key, then the two optional value sources.
                if (((IServo2)decoderInternal).HasServo2MappedToConnector == true)
                    ((IServo2)decoderInternal).Servo2MappedToConnector = Servo2MappedToConnector;
                else
                    ((IServo2)decoderInternal).Servo2MappedToFunctionKey = Servo2MappedToFunctionKey;

                ((IServo2)decoderInternal).IsServo2ValueByConnectorStateEnabled = IsServo2ValueByConnectorStateEnabled;
                // Skipped entirely when the stored flag is false, leaving the decoder's own
                // RailCom consumption flag and value as they were.
                if (IsServo2ValueByRailComConsumptionEnabled)
                {
                    ((IServo2)decoderInternal).IsServo2ValueByRailComConsumptionEnabled = IsServo2ValueByRailComConsumptionEnabled;
                    ((IServo2)decoderInternal).Servo2ValueByRailComConsumption = Servo2ValueByRailComConsumption;
                }

                // The DCC analog channel source for servo 2 is guarded the same way.
                if (IsServo2ValueByDccAnalogChannelEnabled)
                {
                    ((IServo2)decoderInternal).IsServo2ValueByDccAnalogChannelEnabled = IsServo2ValueByDccAnalogChannelEnabled;
                    ((IServo2)decoderInternal).Servo2ValueByDccAnalogChannel = Servo2ValueByDccAnalogChannel;
                }
            }

            // Servo3
            if (decoderInternal is IServo3)
            {
                ((IServo3)decoderInternal).Servo3PositionA = Servo3PositionA;
                ((IServo3)decoderInternal).Servo3PositionB = Servo3PositionB;
                ((IServo3)decoderInternal).Servo3Speed = Servo3Speed;
                ((IServo3)decoderInternal).IsServo3PositionsSwapped = IsServo3PositionsSwapped;

                // Servo3 uses the connector when the decoder supports it, otherwise the function
                // key. The other stored value is ignored.
                if (((IServo3)decoderInternal).HasServo3MappedToConnector == true)
                    ((IServo3)decoderInternal).Servo3MappedToConnector = Servo3MappedToConnector;
                else
                    ((IServo3)decoderInternal).Servo3MappedToFunctionKey = Servo3MappedToFunctionKey;

                ((IServo3)decoderInternal).IsServo3ValueByConnectorStateEnabled = IsServo3ValueByConnectorStateEnabled;
                // Copied only if the project enables RailCom consumption for servo 3.
                if (IsServo3ValueByRailComConsumptionEnabled)
                {
                    ((IServo3)decoderInternal).IsServo3ValueByRailComConsumptionEnabled = IsServo3ValueByRailComConsumptionEnabled;
                    ((IServo3)decoderInternal).Servo3ValueByRailComConsumption = Servo3ValueByRailComConsumption;
                }
                // Copied only if the project enables the DCC analog channel for servo 3. The two
                // optional sources are independent, so both can be applied.
                if (IsServo3ValueByDccAnalogChannelEnabled)
                {
                    ((IServo3)decoderInternal).IsServo3ValueByDccAnalogChannelEnabled = IsServo3ValueByDccAnalogChannelEnabled;
                    ((IServo3)decoderInternal).Servo3ValueByDccAnalogChannel = Servo3ValueByDccAnalogChannel;
                }
            }

            // Servo4
            if (decoderInternal is IServo4)
            {
                ((IServo4)decoderInternal).Servo4PositionA = Servo4PositionA;
                ((IServo4)decoderInternal).Servo4PositionB = Servo4PositionB;
                ((IServo4)decoderInternal).Servo4Speed = Servo4Speed;
                ((IServo4)decoderInternal).IsServo4PositionsSwapped = IsServo4PositionsSwapped;

                // Servo4 chooses between connector and key in the same way.
                if (((IServo4)decoderInternal).HasServo4MappedToConnector == true)
                    ((IServo4)decoderInternal).Servo4MappedToConnector = Servo4MappedToConnector;
                else
                    ((IServo4)decoderInternal).Servo4MappedToFunctionKey = Servo4MappedToFunctionKey;

                ((IServo4)decoderInternal).IsServo4ValueByConnectorStateEnabled = IsServo4ValueByConnectorStateEnabled;
                // The RailCom consumption source for servo 4 is applied only when stored true.
                if (IsServo4ValueByRailComConsumptionEnabled)
                {
                    ((IServo4)decoderInternal).IsServo4ValueByRailComConsumptionEnabled = IsServo4ValueByRailComConsumptionEnabled;
                    ((IServo4)decoderInternal).Servo4ValueByRailComConsumption = Servo4ValueByRailComConsumption;
                }

                // The DCC analog channel source for servo 4 is applied only when stored true.
                if (IsServo4ValueByDccAnalogChannelEnabled)
                {
                    ((IServo4)decoderInternal).IsServo4ValueByDccAnalogChannelEnabled = IsServo4ValueByDccAnalogChannelEnabled;
                    ((IServo4)decoderInternal).Servo4ValueByDccAnalogChannel = Servo4ValueByDccAnalogChannel;
                }
            }

            // Servo5
            if (decoderInternal is IServo5)
            {
                ((IServo5)decoderInternal).Servo5PositionA = Servo5PositionA;
                ((IServo5)decoderInternal).Servo5PositionB = Servo5PositionB;
                ((IServo5)decoderInternal).Servo5Speed = Servo5Speed;
                ((IServo5)decoderInternal).IsServo5PositionsSwapped = IsServo5PositionsSwapped;

                // Servo5 chooses between connector and key in the same way.
                if (((IServo5)decoderInternal).HasServo5MappedToConnector == true)
                    ((IServo5)decoderInternal).Servo5MappedToConnector = Servo5MappedToConnector;
                else
                    ((IServo5)decoderInternal).Servo5MappedToFunctionKey = Servo5MappedToFunctionKey;

                ((IServo5)decoderInternal).IsServo5ValueByConnectorStateEnabled = IsServo5ValueByConnectorStateEnabled;
                // The RailCom source for servo 5, copied only when enabled.
                if (IsServo5ValueByRailComConsumptionEnabled)
                {
                    ((IServo5)decoderInternal).IsServo5ValueByRailComConsumptionEnabled = IsServo5ValueByRailComConsumptionEnabled;
                    ((IServo5)decoderInternal).Servo5ValueByRailComConsumption = Servo5ValueByRailComConsumption;
                }
                // The DCC analog channel source for servo 5, copied only when enabled.
                if (IsServo5ValueByDccAnalogChannelEnabled)
                {
                    ((IServo5)decoderInternal).IsServo5ValueByDccAnalogChannelEnabled = IsServo5ValueByDccAnalogChannelEnabled;
                    ((IServo5)decoderInternal).Servo5ValueByDccAnalogChannel = Servo5ValueByDccAnalogChannel;
                }
            }

            // Servo6
            if (decoderInternal is IServo6)
            {
                ((IServo6)decoderInternal).Servo6PositionA = Servo6PositionA;
                ((IServo6)decoderInternal).Servo6PositionB = Servo6PositionB;
                ((IServo6)decoderInternal).Servo6Speed = Servo6Speed;
                ((IServo6)decoderInternal).IsServo6PositionsSwapped = IsServo6PositionsSwapped;

                // Servo6, the last numbered servo, uses the same choice between connector and key.
                if (((IServo6)decoderInternal).HasServo6MappedToConnector == true)
                    ((IServo6)decoderInternal).Servo6MappedToConnector = Servo6MappedToConnector;
                else
                    ((IServo6)decoderInternal).Servo6MappedToFunctionKey = Servo6MappedToFunctionKey;

                ((IServo6)decoderInternal).IsServo6ValueByConnectorStateEnabled = IsServo6ValueByConnectorStateEnabled;
                // The RailCom source for servo 6, copied only when enabled.
                if (IsServo6ValueByRailComConsumptionEnabled)
                {
                    ((IServo6)decoderInternal).IsServo6ValueByRailComConsumptionEnabled = IsServo6ValueByRailComConsumptionEnabled;
                    ((IServo6)decoderInternal).Servo6ValueByRailComConsumption = Servo6ValueByRailComConsumption;
                }

                // The DCC analog channel source for servo 6, copied only when enabled.
                if (IsServo6ValueByDccAnalogChannelEnabled)
                {
                    ((IServo6)decoderInternal).IsServo6ValueByDccAnalogChannelEnabled = IsServo6ValueByDccAnalogChannelEnabled;
                    ((IServo6)decoderInternal).Servo6ValueByDccAnalogChannel = Servo6ValueByDccAnalogChannel;
                }
            }

            // Applies each consumption value only when the decoder reports it has it.
            if (decoderInternal is IConsumption1 && (decoderInternal as IConsumption1).HasConsumption1)
            {
                // Each value has its own Has flag inside the outer HasConsumption1 check. Example:
                // HasConsumption1 true and HasConsumption1Time false copies only the empty speed.
                if ((decoderInternal as IConsumption1).HasConsumption1Time)
                    (decoderInternal as IConsumption1).Consumption1Time = Consumption1Time;

                // The empty speed is guarded separately from the time.
                if ((decoderInternal as IConsumption1).HasConsumption1EmptySpeed)
                    (decoderInternal as IConsumption1).Consumption1EmptySpeed = Consumption1EmptySpeed;
            }

            // Watchdog
            if (decoderInternal is IWatchdog && ((IWatchdog)decoderInternal).HasWatchdog == true)
            {
                ((IWatchdog)decoderInternal).WatchdogTemperature = WatchdogTemperature;
                ((IWatchdog)decoderInternal).WatchdogAuxiliaryCurrent = WatchdogAuxiliaryCurrent;
                ((IWatchdog)decoderInternal).WatchdogEngineCurrent = WatchdogEngineCurrent;
            }

            // Functionkey-Event-Trigger1
            if (decoderInternal is IFunctionKeyEventTrigger1 && ((IFunctionKeyEventTrigger1)decoderInternal).HasFunctionKeyEventTrigger1 == true)
            {
                // The trigger's function key is always copied, but the enable flag only when the
                // decoder allows switching it.
                if(((IFunctionKeyEventTrigger1)decoderInternal).CanFunctionKeyEventTrigger1Enabled == true)
                    ((IFunctionKeyEventTrigger1)decoderInternal).IsFunctionKeyEventTrigger1Enabled = IsFunctionKeyEventTrigger1Enabled;
                
                ((IFunctionKeyEventTrigger1)decoderInternal).FunctionKeyEventTrigger1FunctionKey = FunctionKeyEventTrigger1FunctionKey;                
            }

            // Functionkey-Event-Trigger2
            if (decoderInternal is IFunctionKeyEventTrigger2 && ((IFunctionKeyEventTrigger2)decoderInternal).HasFunctionKeyEventTrigger2 == true)
            {
                // The enable flag needs CanFunctionKeyEventTrigger2Enabled, but the trigger key
                // below is written whenever HasFunctionKeyEventTrigger2 is true.
                if (((IFunctionKeyEventTrigger2)decoderInternal).CanFunctionKeyEventTrigger2Enabled == true)
                    ((IFunctionKeyEventTrigger2)decoderInternal).IsFunctionKeyEventTrigger2Enabled = IsFunctionKeyEventTrigger2Enabled;

                ((IFunctionKeyEventTrigger2)decoderInternal).FunctionKeyEventTrigger2FunctionKey = FunctionKeyEventTrigger2FunctionKey;
            }

            // Only the function key that drives the fader is copied.
            if (decoderInternal is ISoundFader)
            {
                ((ISoundFader)decoderInternal).FunctionKeyForSoundFader = FunctionKeyForSoundFader;
            }

            // The key and three volume steps are copied for every decoder with this interface.
            if (decoderInternal is ISoundVolumeControl)
            {
                ((ISoundVolumeControl)decoderInternal).FunctionKeyForVolumeControl = FunctionKeyForVolumeControl;

                ((ISoundVolumeControl)decoderInternal).VolumeControlStep1 = VolumeControlStep1;
                ((ISoundVolumeControl)decoderInternal).VolumeControlStep2 = VolumeControlStep2;
                ((ISoundVolumeControl)decoderInternal).VolumeControlStep3 = VolumeControlStep3;

                // Potentiometer volume control is copied only when the decoder supports it. The
                // three steps are always copied.
                if (((ISoundVolumeControl)decoderInternal).HasVolumeControlByPotentiometer == true)
                    ((ISoundVolumeControl)decoderInternal).IsVolumeControlByPotentiometer = IsVolumeControlByPotentiometer;
            }

            // The load control enable flag, zero offsets, hysteresis, gradient, peak-load values
            // and configuration are copied together, with no capability check.
            if (decoderInternal is ILoadControl)
            {
                ((ILoadControl)decoderInternal).IsLoadControlEnabled = IsLoadControlEnabled;
                ((ILoadControl)decoderInternal).LoadControlZeroOffsetSlow = LoadControlZeroOffsetSlow;
                ((ILoadControl)decoderInternal).LoadControlZeroOffsetFast = LoadControlZeroOffsetFast;

                ((ILoadControl)decoderInternal).LoadControlZeroHysteresis = LoadControlZeroHysteresis;
                ((ILoadControl)decoderInternal). LoadControlSensitivityGradient = LoadControlSensitivityGradient;

                ((ILoadControl)decoderInternal).LoadControlPeakLoadThreshold = LoadControlPeakLoadThreshold;
                ((ILoadControl)decoderInternal).LoadControlPeakLoadTime = LoadControlPeakLoadTime;
                ((ILoadControl)decoderInternal).LoadControlConfiguration = LoadControlConfiguration;
            }

            // Attack, release and the two thresholds are copied as stored. Nothing here checks the
            // close threshold against the open one.
            if (decoderInternal is ISoundNoiseGate)
            {
                ((ISoundNoiseGate)decoderInternal).SoundNoiseGateAttack = SoundNoiseGateAttack;
                ((ISoundNoiseGate)decoderInternal).SoundNoiseGateRelease = SoundNoiseGateRelease;
                ((ISoundNoiseGate)decoderInternal).SoundNoiseGateThresholdClose = SoundNoiseGateThresholdClose;
                ((ISoundNoiseGate)decoderInternal).SoundNoiseGateThresholdOpen = SoundNoiseGateThresholdOpen;
            }

            // Only attack and release belong to ducking.
            if (decoderInternal is ISoundDucking)
            {
                ((ISoundDucking)decoderInternal).SoundDuckingAttack = SoundDuckingAttack;
                ((ISoundDucking)decoderInternal).SoundDuckingRelease = SoundDuckingRelease;
            }

            // Forty sound speed steps plus the curve squeal and brake noise speeds are copied one
            // to one. Unlike the 28-step motor table, no flag for an extended table is involved.
            if (decoderInternal is ISoundSpeedStep)
            {
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep1 = SoundSpeedStep1;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep2 = SoundSpeedStep2;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep3 = SoundSpeedStep3;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep4 = SoundSpeedStep4;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep5 = SoundSpeedStep5;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep6 = SoundSpeedStep6;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep7 = SoundSpeedStep7;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep8 = SoundSpeedStep8;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep9 = SoundSpeedStep9;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep10 = SoundSpeedStep10;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep11 = SoundSpeedStep11;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep12 = SoundSpeedStep12;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep13 = SoundSpeedStep13;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep14 = SoundSpeedStep14;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep15 = SoundSpeedStep15;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep16 = SoundSpeedStep16;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep17 = SoundSpeedStep17;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep18 = SoundSpeedStep18;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep19 = SoundSpeedStep19;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep20 = SoundSpeedStep20;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep21 = SoundSpeedStep21;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep22 = SoundSpeedStep22;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep23 = SoundSpeedStep23;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep24 = SoundSpeedStep24;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep25 = SoundSpeedStep25;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep26 = SoundSpeedStep26;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep27 = SoundSpeedStep27;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep28 = SoundSpeedStep28;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep29 = SoundSpeedStep29;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep30 = SoundSpeedStep30;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep31 = SoundSpeedStep31;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep32 = SoundSpeedStep32;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep33 = SoundSpeedStep33;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep34 = SoundSpeedStep34;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep35 = SoundSpeedStep35;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep36 = SoundSpeedStep36;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep37 = SoundSpeedStep37;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep38 = SoundSpeedStep38;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep39 = SoundSpeedStep39;
                (decoderInternal as ISoundSpeedStep).SoundSpeedStep40 = SoundSpeedStep40;

                (decoderInternal as ISoundSpeedStep).SoundSpeedCurveSqueal = SoundSpeedCurveSqueal;
                (decoderInternal as ISoundSpeedStep).SoundSpeedBrakeNoise = SoundSpeedBrakeNoise;
            }

            // Attached after all the copies so setting up does not raise change events on the
            // project. decoderInternal is never null at this point, which makes the following null
            // check always pass.
            decoderInternal.PropertyChanged += (sender, e) => { OnPropertyChanged(e.PropertyName); };
            // The handlers pass the new decoder's events on as this project's own, forwarding the
            // property name or the event arguments unchanged.
            if (decoderInternal != null)
                decoderInternal.StoreChangesStateChanged += (sender, e) => { OnStoreChangesStateChanged(e); };

            // Clears the changed flags that the copies above set, so a freshly loaded project does
            // not show every CV as pending.
            if (DecoderInternal is IConfigurationVariables)
                (DecoderInternal as IConfigurationVariables).ResetChangedConfigurationVariablesState();

            // This runs after the flag reset, so inverted-key changes made here are not cleared by
            // it.
            if (decoderInternal is BaseDecoder && decoderInternal.LocoProcessor.HasLocoProcessor)
            {
                // Each inverted key is looked up by number among the decoder's function keys.
                // Numbers the decoder lacks are skipped.
                var ilk = LocoProcessorInvertedFunctionKeys;
                // An empty array skips the lookup entirely.
                if(ilk.Length != 0)
                {
                    // At this point the decoder's function keys include those created from the
                    // project's key list and by the mappings.
                    var fks = decoderInternal.GetFunctionKeys();
                    // Each stored inverted key is handled in order.
                    for (int s = 0; s < ilk.Length; s++)
                    {
                        // Scans the decoder's keys for one with the same number.
                        for (int fk = 0; fk < fks.Length; fk++)
                        {
                            // Matching is by number, because the stored key object is not the
                            // decoder's own.
                            if (fks[fk].Number == ilk[s].Key.Number)
                            {
                                // The decoder's key object is stored together with the project's
                                // bool value.
                                decoderInternal.LocoProcessor.InvertedFunctionKeys.Add(new KeyValuePair<IFunctionKey, bool>(fks[fk], ilk[s].Value));
                                // Stops at the first key with this number, so each stored entry
                                // adds at most one pair.
                                break;
                            }
                        }
                    }
                }
            }

            // Cleared only when the method completes normally.
            IsInitDecoder = false;
        }

    }
}
