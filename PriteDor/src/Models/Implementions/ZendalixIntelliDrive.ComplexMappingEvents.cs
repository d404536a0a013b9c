/*
 * Keeps one function mapping row in step with up to three backing stores: a complex mapping line
 * of configuration variables, a sound mapping line, and a list of loco-processor mapping lines.
 * The init methods attach or create those stores. The event handlers turn the row's Ons, Offs,
 * Driving and Direction into 0/1 configuration variable values and copy the key lists into each
 * loco line. After a complex line is attached, every handler is replayed once, so the new line
 * starts from the row's current state rather than waiting for the next edit. The sound-related
 * init code casts Decoder to SolderaSmartDecoder4_1Sound, so it needs a decoder of that type.
 */
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using BrilaTor.Enums;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.Project.Protocol;
using PriteDor.Interfaces.Project.Sound;
using System.Linq;
using System.Collections.Concurrent;
using PriteDor.ViewModels;
using BrilaTor;
using System.Text;
using Xamarin.Forms;
using Newtonsoft.Json;
using System.Collections.Specialized;
using System.ComponentModel;
using PriteDor.Models.Implementions;
using SolderaSmartDecoder4_1Sound = PriteDor.Models.Implementions.SolderaSmartDecoder4_1Sound;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive : BaseDecoder, 
        IDirectCurrent, 
        IRailcom, 
        IMfx, 
        ISelectrix,
        IMM, 
        IFunctionKeys,
        IFunctionKeyManipulation, 
        IIntellimatic, 
        IABC, 
        IDC, 
        IConstantBrakingDistance, 
        IShuntingTango, 
        IConnectors, 
        IAdvancedConnectorSettings, 
        IBlinkGenerator1, 
        IFade, 
        IEnergySavingLamp, 
        INeonLight,
        IFireboxesFlicker, 
        IExtendedBlinkGenerators, 
        ICoupling, 
        ISmokeUnit, 
        IServo1,
        IServo2,
        IBaseControlTheory,
        IDynamicPeriode,
        IAnalog, 
        ISX,
        IPID,
        IEngineDirectCurrent,
        ILissy,
        IFunctionMappings, 
        IErrorLog,
        IDecoderDetail,
        IPowerManagement, 
        INotifyPropertyChanged,
        ISimulation,
        IReset,
        IEngineSpeedRate2,
        IEngineSpeedRate3
    {
        #region FunctionComplexMapping
        public partial class ZendalixIntelliDriveFunctionComplexMapping : IFunctionMapping, INotifyPropertyChanged, IComparable<IFunctionMapping>
        {
            /// <summary>
            /// Claims the first free complex mapping slot for this row, trying slot numbers 1
            /// through 32 in order and building a candidate line for each. If a line is already
            /// attached, it returns at once. If every slot reports IsUsed,
            /// FunctionComplexMappingLine stays null and the handlers below skip their complex-line
            /// writes. Example: slots 1 and 2 are used and slot 3 is free, so the line for slot 3
            /// is attached and the loop ends.
            /// </summary>
            public void InitNewFunctionMappingLine()
            {
                if (FunctionComplexMappingLine != null) return;

                // The byte counter runs from 1 up to and including 32, because the loop stops at
                // 33.
                for (byte i = 1; i < 33; i++)
                {
                    var item = new ZendalixIntelliDriveFunctionComplexMappingLine(Decoder, i);
                    if (!item.IsUsed)
                    {
                        FunctionComplexMappingLine = item;

                        // Calling each handler directly with Reset makes it rewrite the new line's
                        // configuration variables from the row's current key lists. Without this,
                        // the line would keep its constructed values until Ons or Offs next
                        // changed.
                        Ons_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        Offs_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                        // Replays the Driving and Direction conditions into the new line's Go/Stop
                        // and Forward/Backward flags.
                        FunctionMapping_DirectionChanged(this, new EventArgs());
                        FunctionMapping_DrivingChanged(this, new EventArgs());

                        OutsPhysical_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                        OutsLogical_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                        // Returning here makes sure only one slot is claimed per call.
                        return;
                    }
                }
            }

            /// <summary>
            /// Attaches an existing sound mapping line and fills the row from it. An empty Ons list
            /// receives the sound line's key. Outputs are derived only for a simple row: exactly
            /// one on key, no off keys, and no Driving or Direction condition. Example: Ons = [F5]
            /// and the decoder's sound fader key is F5, so Mute is added to OutsLogical. Any
            /// soundslot whose Function is 5 is added to OutsSound.
            /// </summary>
            public void InitFromSoundMapping(SolderaSmartDecoder4_1SoundFunctionMapping smLine)
            {
                FunctionSoundMappingLine = smLine;

                if (Ons.Count == 0)
                {
                    Ons.Add(FunctionSoundMappingLine.FunctionKey);
                }

                if (Ons.Count == 1 && Offs.Count == 0)
                {
                    if (Driving == null)
                    {
                        if (Direction == null)
                        {
                            // This explicit cast throws InvalidCastException if Decoder is not a
                            // SolderaSmartDecoder4_1Sound. Nothing around it catches the
                            // exception.
                            if (((SolderaSmartDecoder4_1Sound)Decoder).FunctionKeyForVolumeControl != null)
                            {
                                // Keys are compared by Number, so a different key object carrying
                                // the same number still counts as a match.
                                if (((SolderaSmartDecoder4_1Sound)Decoder).FunctionKeyForVolumeControl.Number.Equals(Ons[0].Number))
                                {
                                    OutsLogical.Add(eConnectorLogical.VolumeControl);
                                }
                            }

                            if (((SolderaSmartDecoder4_1Sound)Decoder).FunctionKeyForSoundFader != null)
                            {
                                if (((SolderaSmartDecoder4_1Sound)Decoder).FunctionKeyForSoundFader.Number.Equals(Ons[0].Number))
                                {
                                    OutsLogical.Add(eConnectorLogical.Mute);
                                }
                            }

                            // The slot array is fetched once, and every slot is tested against the
                            // row's single on key.
                            ISoundslot[] sSlots = ((SolderaSmartDecoder4_1Sound)Decoder).GetSoundslots();

                            for (int i = 0; i < sSlots.Length; i++)
                            {
                                // The cast to Soundslot throws for a slot of another type. The
                                // empty catch swallows that exception, so the slot is skipped and
                                // the loop goes on with the rest.
                                try
                                {
                                    if (((SolderaSmartDecoder4_1Sound.Soundslot)sSlots[i]).Function == Ons[0].Number)
                                    {
                                        OutsSound.Add(sSlots[i]);
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Creates a sound mapping line only if none is attached yet and the decoder implements
            /// ISounds with HasSound set. The row must also be simple: exactly one on key, no off
            /// keys, and Driving and Direction both null. Otherwise the method returns without
            /// changing anything.
            /// </summary>
            public void InitNewSoundMappingLine()
            {
                if (FunctionSoundMappingLine != null) return;

                if (!(Decoder is ISounds))
                {
                    return;
                }

                if (!(Decoder as ISounds).HasSound)
                {
                    return;
                }

                if (Ons.Count == 1 && Offs.Count == 0)
                {
                    if (Driving == null)
                    {
                        if (Direction == null)
                        {
                            // The new line is built around Ons[0], which is the one on key the
                            // checks above allow. The two Reset replays then push the row's
                            // current logical sound outputs and sound slots into it.
                            FunctionSoundMappingLine = new SolderaSmartDecoder4_1SoundFunctionMapping(Decoder, Ons[0]);
                            OutsLogical_Sound_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
                            OutsSound_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));

                        }
                    }
                }
            }

            /// <summary>
            /// Adds a loco-processor line to LocoMappingLines and merges that line's first physical
            /// output into OutsPhysical. lmLine.OutsPhysical must hold at least one entry. The
            /// coprocessor handlers are detached first, so the Add below does not fire
            /// OutsPhysical_CoProcessor_CollectionChanged during setup. The -= then += pair also
            /// leaves at most one subscription of each handler from this method across repeated
            /// calls.
            /// </summary>
            public void InitFromLocoMapping(SolderaLocoProcessor.SolderaLocoProcessorFunctionMapping lmLine, bool firstInit = false)
            {
                OutsPhysical.CollectionChanged -= OutsPhysical_CoProcessor_CollectionChanged;
                DirectionChanged -= FunctionMapping_CoProcessor_DirectionChanged;

                LocoMappingLines.Add(lmLine);

                // The Contains check keeps an output from being listed twice when several loco
                // lines share it.
                if (!OutsPhysical.Contains(lmLine.OutsPhysical[0]))
                {
                    OutsPhysical.Add(lmLine.OutsPhysical[0]);
                }

                // With firstInit true, both handlers stay detached after the call, even if an
                // earlier call had attached them.
                if (!firstInit)
                {
                    OutsPhysical.CollectionChanged += OutsPhysical_CoProcessor_CollectionChanged;
                    DirectionChanged += FunctionMapping_CoProcessor_DirectionChanged;
                }
            }

            #region Events
            /// <summary>
            /// Maps the nullable Driving value onto the Go/Stop flag pair. True gives Go=1 and
            /// Stop=0, false gives Go=0 and Stop=1, and null gives 0 and 0, meaning no driving
            /// condition. Both flags are never 1 at the same time.
            /// </summary>
            private void FunctionMapping_DrivingChanged(object sender, EventArgs e)
            {
                if (FunctionComplexMappingLine != null)
                {
                    if (Driving == true)
                    {
                        FunctionComplexMappingLine.DrivingGoConfigurationVariable.Value = 1;
                        FunctionComplexMappingLine.DrivingStopConfigurationVariable.Value = 0;
                    }
                    else if (Driving == false)
                    {
                        FunctionComplexMappingLine.DrivingGoConfigurationVariable.Value = 0;
                        FunctionComplexMappingLine.DrivingStopConfigurationVariable.Value = 1;
                    }
                    else
                    {
                        FunctionComplexMappingLine.DrivingGoConfigurationVariable.Value = 0;
                        FunctionComplexMappingLine.DrivingStopConfigurationVariable.Value = 0;
                    }
                }
            }

            /// <summary>
            /// Maps Direction onto the Forward/Backward flag pair. Forwards gives 1 and 0,
            /// Backwards gives 0 and 1, and any other value, including null, clears both flags.
            /// </summary>
            private void FunctionMapping_DirectionChanged(object sender, EventArgs e)
            {
                if (FunctionComplexMappingLine != null)
                {
                    if (Direction == eDirections.Forwards)
                    {
                        FunctionComplexMappingLine.DirectionForwardConfigurationVariable.Value = 1;
                        FunctionComplexMappingLine.DirectionBackwardConfigurationVariable.Value = 0;
                    }
                    else if (Direction == eDirections.Backwards)
                    {
                        FunctionComplexMappingLine.DirectionForwardConfigurationVariable.Value = 0;
                        FunctionComplexMappingLine.DirectionBackwardConfigurationVariable.Value = 1;
                    }
                    else
                    {
                        FunctionComplexMappingLine.DirectionForwardConfigurationVariable.Value = 0;
                        FunctionComplexMappingLine.DirectionBackwardConfigurationVariable.Value = 0;
                    }
                }
            }

            /// <summary>
            /// Copies the row's Direction into every attached loco line. With no loco lines
            /// attached, it does nothing.
            /// </summary>
            private void FunctionMapping_CoProcessor_DirectionChanged(object sender, EventArgs e)
            {
                for (int i = 0; i < LocoMappingLines.Count; i++)
                {
                    LocoMappingLines[i].Direction = Direction;
                }
            }

            /// <summary>
            /// The event arguments are ignored. The whole Ons list is read again and every derived
            /// store is rewritten from it, so adds, removes and resets all reach the same result.
            /// </summary>
            private void Ons_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                byte[] functions = Ons.GetList();

                if (FunctionComplexMappingLine != null)
                {
                    // Each flag is 1 when its function number appears anywhere in the list,
                    // because IndexOf returns -1 when the number is absent. Example: Ons = {0, 3}
                    // sets OnF0 and OnF3 to 1 and the other 27 flags to 0. Numbers above 28 have
                    // no flag and are not written here.
                    FunctionComplexMappingLine.OnF0ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)0) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF1ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)1) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF2ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)2) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF3ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)3) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF4ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)4) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF5ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)5) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF6ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)6) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF7ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)7) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF8ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)8) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF9ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)9) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF10ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)10) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF11ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)11) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF12ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)12) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF13ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)13) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF14ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)14) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF15ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)15) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF16ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)16) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF17ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)17) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF18ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)18) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF19ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)19) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF20ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)20) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF21ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)21) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF22ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)22) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF23ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)23) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF24ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)24) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF25ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)25) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF26ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)26) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF27ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)27) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OnF28ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)28) < 0 ? 0 : 1);
                }

                if (FunctionSoundMappingLine != null)
                {
                    // A sound line carries a single function key. Exactly one on key sets that
                    // key. Zero keys clear it to null. Two or more keys leave the previous key in
                    // place.
                    if (functions.Length == 1)
                    {
                        FunctionSoundMappingLine.FunctionKey = Decoder.GetFunctionKey(functions[0]);
                        // Replays the current sound slots as new items against an empty old-items
                        // list, so the slot outputs are written again under the newly set key.
                        OutsSound_CollectionChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Replace, OutsSound.ToArray(), new ISoundslot[0]));
                    }
                    else if (functions.Length == 0)
                    {
                        FunctionSoundMappingLine.FunctionKey = null;
                    }
                }

                // Each loco line's Ons is cleared and refilled in the row's order, so it becomes
                // an exact copy. SetFunctionKeyConfigurationVariable runs only after the copy is
                // complete.
                for (int i = 0; i < LocoMappingLines.Count; i++)
                {
                    LocoMappingLines[i].Ons.Clear();

                    for (int i2 = 0; i2 < Ons.Count; i2++)
                    {
                        LocoMappingLines[i].Ons.Add(Ons[i2]);
                    }

                    LocoMappingLines[i].SetFunctionKeyConfigurationVariable();
                }

                // Raised last, so listeners only see the change after every backing store has been
                // updated.
                OnPropertyChanged(nameof(Ons));
            }

            /// <summary>
            /// Does for Offs what the Ons handler does for Ons: it rewrites the 29 off flags and
            /// the loco lines' Offs lists from the full list. The sound mapping line is not touched
            /// here.
            /// </summary>
            private void Offs_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                byte[] functions = Offs.GetList();

                if (FunctionComplexMappingLine != null)
                {
                    // Same membership test as the on flags. Example: Offs = {2} sets OffF2 to 1
                    // and every other off flag to 0.
                    FunctionComplexMappingLine.OffF0ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)0) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF1ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)1) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF2ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)2) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF3ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)3) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF4ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)4) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF5ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)5) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF6ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)6) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF7ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)7) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF8ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)8) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF9ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)9) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF10ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)10) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF11ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)11) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF12ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)12) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF13ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)13) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF14ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)14) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF15ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)15) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF16ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)16) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF17ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)17) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF18ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)18) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF19ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)19) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF20ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)20) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF21ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)21) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF22ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)22) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF23ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)23) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF24ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)24) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF25ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)25) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF26ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)26) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF27ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)27) < 0 ? 0 : 1);
                    FunctionComplexMappingLine.OffF28ConfigurationVariable.Value = (byte)(Array.IndexOf(functions, (byte)28) < 0 ? 0 : 1);
                }

                // Offs is copied the same way as Ons: each loco line's list is cleared and
                // refilled in the row's order, then its function key configuration variable is
                // recomputed.
                for (int i = 0; i < LocoMappingLines.Count; i++)
                {
                    LocoMappingLines[i].Offs.Clear();

                    for (int i2 = 0; i2 < Offs.Count; i2++)
                    {
                        LocoMappingLines[i].Offs.Add(Offs[i2]);
                    }

                    LocoMappingLines[i].SetFunctionKeyConfigurationVariable();
                }
                OnPropertyChanged(nameof(Offs));
            }
            #endregion
        } 
        #endregion
    }
}
