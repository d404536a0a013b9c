/*
 * Keeps a complex function mapping's stored configuration in step with its output collections.
 * When physical or logical outputs change, the handlers first make sure a mapping line exists,
 * then write a 1 or 0 flag for each connector into its configuration variables. Afterwards they
 * drop the line again if it is left unused, unless the change was a reset. A separate co-processor
 * handler removes co-processor mapping lines whose connector is no longer selected, and seeds
 * newly available ones with this mapping's Ons, Offs and Direction. The sound handler assigns or
 * releases the mute and volume-control function slots, and each handler raises change
 * notifications so bound views re-read the affected properties.
 */
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.ComponentModel;
using Newtonsoft.Json.Linq;
using System;
using System.Linq;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.Protocol;
using BrilaTor.Enums;
using PriteDor.Models.Implementions;
using SolderaLocoProcessor;
using System.Collections.Generic;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive
    {
        public partial class ZendalixIntelliDriveFunctionComplexMapping : IFunctionMapping, INotifyPropertyChanged, IComparable<IFunctionMapping>
        {
            #region OutsPhysical
            /// <summary>
            /// Rebuilds the physical-output flags on the complex mapping line from the current
            /// OutsPhysical contents. InitNewFunctionMappingLine runs first so that a line is
            /// available to write into when outputs are added; the null checks below cover the case
            /// where FunctionComplexMappingLine is still null afterwards.
            /// </summary>
            private void OutsPhysical_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                InitNewFunctionMappingLine();

                if (FunctionComplexMappingLine != null)
                {
                    // Each flag is 1 when its connector is in OutsPhysical and 0 otherwise, so the
                    // whole set is rewritten on every change instead of being adjusted for the
                    // added or removed items. For example, with AUX1 and SUSICLK selected, those
                    // two variables become 1 and the other seventeen become 0.
                    FunctionComplexMappingLine.OutAUX1ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX1) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX2ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX3ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX3) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX4ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX4) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX5ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX5) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX6ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX6) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX7ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX7) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX8ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX8) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX0_FRONTConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX0_FRONT) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX0_REARConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.AUX0_REAR) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSICLKConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSICLK) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIDATAConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIDATA) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF22ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF22) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF23ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF23) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF24ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF24) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF25ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF25) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF26ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF26) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF27ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF27) ? 1 : 0);
                    FunctionComplexMappingLine.OutSUSIF28ConfigurationVariable.Value = (byte)(OutsPhysical.Contains(BrilaTor.Enums.eConnectorPhysical.SUSIF28) ? 1 : 0);
                }

                // A line that is not in use after the update, for example because its last output
                // was removed, is cleared and released. A Reset action is excluded, so clearing
                // the collection wholesale leaves the line in place.
                if (FunctionComplexMappingLine != null &&
                    e.Action != NotifyCollectionChangedAction.Reset &&
                    FunctionComplexMappingLine.IsUsed == false)
                {
                    FunctionComplexMappingLine.Clear();

                    FunctionComplexMappingLine = null;

                    // Raised after the line is released so that bindings re-read the CV numbers.
                    OnPropertyChanged(nameof(OnsCv));
                    OnPropertyChanged(nameof(OffsCv));
                }

                // OutsPhysical is notified on every call, including when no line exists.
                OnPropertyChanged(nameof(OutsPhysical));
            }

            /// <summary>
            /// Keeps the co-processor mapping lines matching the selected outputs. Each line's
            /// connector is read as its OutsPhysical[0]; a line whose connector is no longer in
            /// OutsPhysical is told to Remove itself and is then dropped from LocoMappingLines.
            /// </summary>
            private void OutsPhysical_CoProcessor_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                var propertyHasChanged = false;

                // A change carrying neither new nor old items, such as a Reset, skips the
                // synchronisation and only raises OutsPhysical.
                if (e.NewItems != null || e.OldItems != null)
                {
                    // Removals are collected first and applied after the loop, because removing
                    // from LocoMappingLines while indexing it by i would skip the element that
                    // shifts into the freed slot.
                    var removeList = new List<SolderaLocoProcessorFunctionMapping>();

                    for (int i = 0; i < LocoMappingLines.Count; i++)
                    {
                        if (OutsPhysical.Contains(LocoMappingLines[i].OutsPhysical[0]) == false)
                        {
                            LocoMappingLines[i].Remove();

                            removeList.Add(LocoMappingLines[i]);

                            propertyHasChanged = true;
                        }
                    }

                    for (int i = 0; i < removeList.Count; i++)
                    {
                        LocoMappingLines.Remove(removeList[i]);
                    }

                    // Replacement co-processor mappings are created only when the decoder reports
                    // a co-processor and outputs were added; otherwise the lines that no longer
                    // match an output are removed and none take their place.
                    if (Decoder.LocoProcessor.HasLocoProcessor && e.NewItems != null)
                    {
                        // New items are cast to eConnectorName, so this handler must be attached
                        // to a collection of that element type; any other type makes the foreach
                        // throw an InvalidCastException.
                        foreach (eConnectorName item in e.NewItems)
                        {
                            var functionMapping = Decoder.LocoProcessor.GetFunctionMappingForConnector(item) as SolderaLocoProcessorFunctionMapping;

                            // Only a mapping that exists for the connector and is not already used
                            // is taken over. It receives this mapping's Ons and Offs, appended to
                            // whatever it already holds, plus its Direction, and is then passed to
                            // InitFromLocoMapping with false.
                            if (functionMapping != null && functionMapping.IsUsed == false)
                            {
                                for (int i = 0; i < Ons.Count; i++)
                                {
                                    functionMapping.Ons.Add(Ons[i]);
                                }

                                for (int i = 0; i < Offs.Count; i++)
                                {
                                    functionMapping.Offs.Add(Offs[i]);
                                }

                                functionMapping.Direction = Direction;

                                InitFromLocoMapping(functionMapping, false);

                                propertyHasChanged = true;
                            }
                        }
                    }
                }

                // CV notifications are raised only when a line was removed or taken over.
                if (propertyHasChanged)
                {
                    OnPropertyChanged(nameof(OnsCv));
                    OnPropertyChanged(nameof(OffsCv));
                }

                OnPropertyChanged(nameof(OutsPhysical));
            }
            #endregion

            #region OutsLogical
            /// <summary>
            /// Follows the same flow as the physical handler, applied to the thirteen logical
            /// connectors.
            /// </summary>
            private void OutsLogical_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                InitNewFunctionMappingLine();

                if (FunctionComplexMappingLine != null)
                {
                    // For example, with only CROSS selected, OutCROSS becomes 1 and the other
                    // twelve flags become 0.
                    FunctionComplexMappingLine.OutABV1ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.ABV1) ? 1 : 0);
                    FunctionComplexMappingLine.OutABV2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.ABV2) ? 1 : 0);
                    FunctionComplexMappingLine.OutABV3ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.ABV3) ? 1 : 0);
                    FunctionComplexMappingLine.OutStagingConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.Staging) ? 1 : 0);
                    FunctionComplexMappingLine.OutCROSSConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.CROSS) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX0_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX0_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX1_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX1_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX2_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX2_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX3_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX3_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX4_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX4_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX5_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX5_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX6_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX6_P2) ? 1 : 0);
                    FunctionComplexMappingLine.OutAUX7_P2ConfigurationVariable.Value = (byte)(OutsLogical.Contains(eConnectorLogical.AUX7_P2) ? 1 : 0);
                }

                // As above, a Reset keeps the line even when it is unused.
                if (FunctionComplexMappingLine != null &&
                    e.Action != NotifyCollectionChangedAction.Reset &&
                    FunctionComplexMappingLine.IsUsed == false)
                {
                    FunctionComplexMappingLine.Clear();

                    FunctionComplexMappingLine = null;

                    // As for the physical outputs, the CV numbers shown are refreshed.
                    OnPropertyChanged(nameof(OnsCv));
                    OnPropertyChanged(nameof(OffsCv));
                }

                OnPropertyChanged(nameof(OutsLogical));
            }

            /// <summary>
            /// Stores this mapping's function number, Ons[0].Number, in the sound line's mute and
            /// volume regulation variables when the matching logical output is selected. Ons must
            /// hold at least one entry, since Ons[0] is read without a check.
            /// </summary>
            private void OutsLogical_Sound_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                InitNewSoundMappingLine();

                if (FunctionSoundMappingLine != null)
                {
                    if (OutsLogical.Contains(eConnectorLogical.Mute))
                    {
                        FunctionSoundMappingLine.VolumeMuteConfigurationVariable.Value = Ons[0].Number;
                    }
                    else
                    {
                        // Deselecting releases the slot only when it currently holds this
                        // mapping's function number, falling back to DefaultValue when Value is
                        // unset, so an assignment made by another function is left alone. For
                        // example, with Ons[0].Number 5, a mute variable holding 5 becomes 0xFF,
                        // while one holding 7 stays 7.
                        if ((FunctionSoundMappingLine.VolumeMuteConfigurationVariable.Value ?? FunctionSoundMappingLine.VolumeMuteConfigurationVariable.DefaultValue) == Ons[0].Number)
                        {
                            FunctionSoundMappingLine.VolumeMuteConfigurationVariable.Value = 0xFF;
                        }
                    }

                    // Volume control follows the same assign-or-release rule as mute.
                    if (OutsLogical.Contains(eConnectorLogical.VolumeControl))
                    {
                        FunctionSoundMappingLine.VolumeRegulationConfigurationVariable.Value = Ons[0].Number;
                    }
                    else
                    {
                        if ((FunctionSoundMappingLine.VolumeRegulationConfigurationVariable.Value ?? FunctionSoundMappingLine.VolumeRegulationConfigurationVariable.DefaultValue) == Ons[0].Number)
                        {
                            FunctionSoundMappingLine.VolumeRegulationConfigurationVariable.Value = 0xFF;
                        }
                    }
                }

                // An unused sound line is cleared and released, and only HasOffs is raised here;
                // OutsLogical is not notified by this handler.
                if (FunctionSoundMappingLine != null &&
                    e.Action != NotifyCollectionChangedAction.Reset &&
                    FunctionSoundMappingLine.IsUsed == false)
                {
                    FunctionSoundMappingLine.Clear();

                    FunctionSoundMappingLine = null;

                    OnPropertyChanged(nameof(HasOffs));
                }
            }
            #endregion
        }
    }
}
