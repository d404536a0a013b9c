/*
 * Gathers the sound slots tied to one function key, and builds a complex function mapping from up
 * to three mapping lines. OutsSoundCv checks all 32 sound slot configuration variables against the
 * key's number and returns copies of those that match. The
 * ZendalixIntelliDriveFunctionComplexMapping constructor takes a function mapping line, a sound
 * mapping line and a loco processor mapping line, and copies data only from those that are not
 * null. It then loads the switchable function keys from the decoder and subscribes the change
 * handlers last, so the initial copying into Ons and Offs runs before any of these handlers are
 * attached.
 */
using System.Collections.Generic;
using BrilaTor.Enums;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.Project.Protocol;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System;
using IFunctionMapping = PriteDor.Interfaces.Project.IFunctionMapping;
using IFunctionMappingOffs = PriteDor.Interfaces.Project.IFunctionMappingOffs;
using IFunctionMappingOns = PriteDor.Interfaces.Project.IFunctionMappingOns;
using IFunctionMappingOutsLogical = PriteDor.Interfaces.Project.IFunctionMappingOutsLogical;
using IFunctionMappingOutsPhysical = PriteDor.Interfaces.Project.IFunctionMappingOutsPhysical;
using IFunctionMappingOutsSound = PriteDor.Interfaces.Project.IFunctionMappingOutsSound;
using IFunctionKey = PriteDor.Interfaces.Project.IFunctionKey;


namespace PriteDor.Models.Implementions
{
  /// <summary>
  /// This class represents the Zendalix IntelliDrive Configuration and Simulation
  /// </summary>
  public partial class ZendalixIntelliDrive : BaseDecoder, IDirectCurrent, IRailcom, IMfx, ISelectrix, IMM,
    IFunctionKeys, IFunctionKeyManipulation, IIntellimatic, IABC, IDC, IConstantBrakingDistance, IShuntingTango,
    IConnectors, IAdvancedConnectorSettings, IBlinkGenerator1, IFade, IEnergySavingLamp, INeonLight, IFireboxesFlicker,
    IExtendedBlinkGenerators, ICoupling, ISmokeUnit, IServo1, IServo2, IBaseControlTheory, IDynamicPeriode, IAnalog,
    ISX, IPID, IEngineDirectCurrent, ILissy, IFunctionMappings, IErrorLog, IDecoderDetail, IPowerManagement,
    INotifyPropertyChanged, ISimulation, IReset, IEngineSpeedRate2, IEngineSpeedRate3
  {
    /// <summary>
    /// Represents the IntelliDrive function mapping
    /// </summary>
    public partial class SolderaSmartDecoder4_1SoundFunctionMapping
    {
      /// <summary>
      /// Returns copies of those of the 32 sound slot configuration variables whose effective value
      /// equals FunctionKey.Number, in slot order. For example, with FunctionKey.Number 5 and only
      /// slots 03 and 17 holding 5, the array holds two entries: the copy of slot 03, then the copy
      /// of slot 17.
      /// </summary>
      public ConfigurationVariable[] OutsSoundCv
      {
        get
        {
          // A new list is built on every read, so the returned array is a snapshot and later slot
          // edits are not reflected in it.
          var ansOutsSoundCv = new List<ConfigurationVariable>();
          // With no function key assigned, nothing is compared and an empty array is returned
          // rather than null.
          if (FunctionKey != null)
          {
            // The effective value is Value, or DefaultValue when Value is null; if both are null
            // the Equals call is made on null and throws. Equals compares the boxed values, so the
            // slot value and the key number must match in both type and value to count as equal.
            if ((Soundslot01ConfigurationVariable.Value ?? Soundslot01ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              // The slot is wrapped in a new ConfigurationVariable built from it with the flag
              // true, rather than the slot object itself being added to the list.
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot01ConfigurationVariable, true));
            }
            if ((Soundslot02ConfigurationVariable.Value ?? Soundslot02ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot02ConfigurationVariable, true));
            }
            if ((Soundslot03ConfigurationVariable.Value ?? Soundslot03ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot03ConfigurationVariable, true));
            }
            if ((Soundslot04ConfigurationVariable.Value ?? Soundslot04ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot04ConfigurationVariable, true));
            }
            if ((Soundslot05ConfigurationVariable.Value ?? Soundslot05ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot05ConfigurationVariable, true));
            }
            if ((Soundslot06ConfigurationVariable.Value ?? Soundslot06ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot06ConfigurationVariable, true));
            }
            if ((Soundslot07ConfigurationVariable.Value ?? Soundslot07ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot07ConfigurationVariable, true));
            }
            if ((Soundslot08ConfigurationVariable.Value ?? Soundslot08ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot08ConfigurationVariable, true));
            }
            if ((Soundslot09ConfigurationVariable.Value ?? Soundslot09ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot09ConfigurationVariable, true));
            }
            if ((Soundslot10ConfigurationVariable.Value ?? Soundslot10ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot10ConfigurationVariable, true));
            }
            if ((Soundslot11ConfigurationVariable.Value ?? Soundslot11ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot11ConfigurationVariable, true));
            }
            if ((Soundslot12ConfigurationVariable.Value ?? Soundslot12ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot12ConfigurationVariable, true));
            }
            if ((Soundslot13ConfigurationVariable.Value ?? Soundslot13ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot13ConfigurationVariable, true));
            }
            if ((Soundslot14ConfigurationVariable.Value ?? Soundslot14ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot14ConfigurationVariable, true));
            }
            if ((Soundslot15ConfigurationVariable.Value ?? Soundslot15ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot15ConfigurationVariable, true));
            }
            if ((Soundslot16ConfigurationVariable.Value ?? Soundslot16ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot16ConfigurationVariable, true));
            }
            if ((Soundslot17ConfigurationVariable.Value ?? Soundslot17ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot17ConfigurationVariable, true));
            }
            if ((Soundslot18ConfigurationVariable.Value ?? Soundslot18ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot18ConfigurationVariable, true));
            }
            if ((Soundslot19ConfigurationVariable.Value ?? Soundslot19ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot19ConfigurationVariable, true));
            }
            if ((Soundslot20ConfigurationVariable.Value ?? Soundslot20ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot20ConfigurationVariable, true));
            }
            if ((Soundslot21ConfigurationVariable.Value ?? Soundslot21ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot21ConfigurationVariable, true));
            }
            if ((Soundslot22ConfigurationVariable.Value ?? Soundslot22ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot22ConfigurationVariable, true));
            }
            if ((Soundslot23ConfigurationVariable.Value ?? Soundslot23ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot23ConfigurationVariable, true));
            }
            if ((Soundslot24ConfigurationVariable.Value ?? Soundslot24ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot24ConfigurationVariable, true));
            }
            if ((Soundslot25ConfigurationVariable.Value ?? Soundslot25ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot25ConfigurationVariable, true));
            }
            if ((Soundslot26ConfigurationVariable.Value ?? Soundslot26ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot26ConfigurationVariable, true));
            }
            if ((Soundslot27ConfigurationVariable.Value ?? Soundslot27ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot27ConfigurationVariable, true));
            }
            if ((Soundslot28ConfigurationVariable.Value ?? Soundslot28ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot28ConfigurationVariable, true));
            }
            if ((Soundslot29ConfigurationVariable.Value ?? Soundslot29ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot29ConfigurationVariable, true));
            }
            if ((Soundslot30ConfigurationVariable.Value ?? Soundslot30ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot30ConfigurationVariable, true));
            }
            if ((Soundslot31ConfigurationVariable.Value ?? Soundslot31ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot31ConfigurationVariable, true));
            }
            // Slot 32 is the last one checked; a slot beyond it would need its own block here to
            // be included in the result.
            if ((Soundslot32ConfigurationVariable.Value ?? Soundslot32ConfigurationVariable.DefaultValue).Equals(FunctionKey.Number))
            {
              ansOutsSoundCv.Add(new ConfigurationVariable(Soundslot32ConfigurationVariable, true));
            }
          }
          // The result is a fresh array, so callers cannot add to or remove from the internal list
          // through it.
          return ansOutsSoundCv.ToArray();
        }
      }
    }

    public partial class ZendalixIntelliDriveFunctionComplexMapping : IFunctionMapping, INotifyPropertyChanged, IComparable<IFunctionMapping>
    {
      /// <summary>
      /// Nullable, so null stands for no driving condition; the constructor leaves it unset.
      /// </summary>
      private bool? driving;
      /// <summary>
      /// Nullable; the constructor fills it only from a loco processor mapping line, otherwise it
      /// stays null.
      /// </summary>
      private eDirections? direction;

      /// <summary>
      /// Set once in the constructor, before anything else reads it. The constructor needs it to
      /// load the switchable function keys and to decide whether the co-processor handlers are
      /// attached.
      /// </summary>
      public ZendalixIntelliDrive Decoder { get; private set; }
      public ZendalixIntelliDriveFunctionComplexMappingLine FunctionComplexMappingLine { get; private set; }
      public SolderaSmartDecoder4_1SoundFunctionMapping FunctionSoundMappingLine { get; private set; }
      /// <summary>
      /// Starts as an empty collection, so it is never null after construction even when no loco
      /// processor line is given.
      /// </summary>
      public ObservableCollection<SolderaLocoProcessor.SolderaLocoProcessorFunctionMapping> LocoMappingLines { get; private set; } = new ObservableCollection<SolderaLocoProcessor.SolderaLocoProcessorFunctionMapping>();

      /// <summary>
      /// Each of these collections is created when the object is constructed. The constructor
      /// attaches its handlers to these exact instances, so they must already exist before the
      /// subscriptions run.
      /// </summary>
      public IFunctionMappingOns Ons { get; } = new ZendalixIntelliDriveFunctionComplexMappingOns();
      public IFunctionMappingOffs Offs { get; } = new ZendalixIntelliDriveFunctionComplexMappingOffs();
      public IFunctionMappingOutsPhysical OutsPhysical { get; } = new ZendalixIntelliDriveFunctionComplexMappingOutsPhysical();
      public IFunctionMappingOutsLogical OutsLogical { get; } = new ZendalixIntelliDriveFunctionComplexMappingOutsLogical();
      /// <summary>
      /// Unlike the other collections, this one has a private setter. The handler attached in the
      /// constructor is bound to the instance that exists at that time.
      /// </summary>
      public IFunctionMappingOutsSound OutsSound { get; private set; } = new ZendalixIntelliDriveFunctionComplexMappingOutsSound();

      /// <summary>
      /// Any of fmLine, smLine and lmLine may be null, and each null line is simply skipped. When
      /// several lines are given they are applied in a fixed order: function mapping, then sound
      /// mapping, then loco processor mapping.
      /// </summary>
      public ZendalixIntelliDriveFunctionComplexMapping(ZendalixIntelliDrive decoder, ZendalixIntelliDriveFunctionComplexMappingLine fmLine, SolderaSmartDecoder4_1SoundFunctionMapping smLine, SolderaLocoProcessor.SolderaLocoProcessorFunctionMapping lmLine)
      {
        // Index starts at zero before any line data is applied.
        Index = 0;
        this.Decoder = decoder;
        if (fmLine != null)
        {
          // Runs before the handlers are attached, so whatever it adds to the mapping raises none
          // of the change handlers subscribed below.
          this.InitFromFunctionMappingLine(fmLine);
        }
        if (smLine != null)
        {
          this.InitFromSoundMapping(smLine);
        }
        if (lmLine != null)
        {
          // The Ons and Offs of the loco line are copied item by item through Count, the indexer
          // and Add. This appends to the mapping's own collections rather than sharing the loco
          // line's collections.
          for (var i = 0; i < lmLine.Ons.Count; i++)
          {
            this.Ons.Add(lmLine.Ons[i]);
          }
          for (var i = 0; i < lmLine.Offs.Count; i++)
          {
            this.Offs.Add(lmLine.Offs[i]);
          }
          // Written straight to the field, before the DirectionChanged handlers are subscribed.
          this.direction = lmLine.Direction;
          // Applied after Ons, Offs and direction have been copied from the same line.
          this.InitFromLocoMapping(lmLine, true);
        }
        // Loaded from the decoder after the lines have been applied, and before the handlers are
        // attached.
        PossibleSwitchingFunctions = this.Decoder.GetFunctionKeys();
        // The handlers are subscribed only after initialization, so edits made later by callers
        // are seen by them but the initial filling is not.
        this.Ons.CollectionChanged += Ons_CollectionChanged;
        this.Offs.CollectionChanged += Offs_CollectionChanged;
        this.DirectionChanged += FunctionMapping_DirectionChanged;
        this.DrivingChanged += FunctionMapping_DrivingChanged;
        this.OutsPhysical.CollectionChanged += OutsPhysical_CollectionChanged;
        this.OutsLogical.CollectionChanged += OutsLogical_CollectionChanged;
        // OutsLogical gets two handlers here, one general and one for sound, so a single change to
        // it runs both.
        this.OutsLogical.CollectionChanged += OutsLogical_Sound_CollectionChanged;
        this.OutsSound.CollectionChanged += OutsSound_CollectionChanged;
        // The co-processor handlers for physical outputs and direction are attached only when the
        // decoder reports a loco processor. Otherwise those changes reach only the handlers
        // already subscribed above.
        if (this.Decoder.LocoProcessor.HasLocoProcessor)
        {
          this.OutsPhysical.CollectionChanged += OutsPhysical_CoProcessor_CollectionChanged;
          this.DirectionChanged += FunctionMapping_CoProcessor_DirectionChanged;
        }
      }
    }
  }
}
