using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Effects;
using PriteDor.Interfaces.Project.MotorControlTheory;
using PriteDor.Interfaces.Project.Protocol;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

namespace PriteDor.Models.Implementions
{
    public partial class ZendalixIntelliDrive : BaseDecoder, IDirectCurrent, IRailcom, IMfx, ISelectrix, IMM, IFunctionKeys, IFunctionKeyManipulation, IIntellimatic, IABC, IDC, IConstantBrakingDistance, IShuntingTango, IConnectors, IAdvancedConnectorSettings, IBlinkGenerator1, IFade, IEnergySavingLamp, INeonLight, IFireboxesFlicker, IExtendedBlinkGenerators, ICoupling, ISmokeUnit, IServo1, IServo2, IBaseControlTheory, IDynamicPeriode, IAnalog, ISX, IPID, IEngineDirectCurrent, ILissy, IFunctionMappings, IErrorLog, IDecoderDetail, IPowerManagement, INotifyPropertyChanged, ISimulation, IReset, IEngineSpeedRate2, IEngineSpeedRate3
    {
        public partial class ZendalixIntelliDriveFunctionComplexMapping : IFunctionMapping, INotifyPropertyChanged, IComparable<IFunctionMapping>
        {
            /// <summary>
            /// Fills this mapping from one stored row of the decoder's function-mapping table. Each
            /// flag on the row is read as its Value, or as its DefaultValue when Value is null. A
            /// flag counts as set only when that result equals exactly 1, so 0, any other number,
            /// or null in both places leaves it unset. Ons, Offs, OutsPhysical and OutsLogical are
            /// only added to and never cleared here, so calling this twice on the same object lists
            /// each key or output twice.
            /// </summary>
            public void InitFromFunctionMappingLine(ZendalixIntelliDriveFunctionComplexMappingLine line)
            {
                // The row is stored first because every check below reads it through
                // FunctionComplexMappingLine, not through the line parameter. The property also
                // stays set afterwards, which lets DirectionCv, DrivingCv, OnsCv, OffsCv and
                // OutsCv find this row's CVs.
                FunctionComplexMappingLine = line;

                // Pads the decoder's mapping list with empty mappings until its Count reaches this
                // row's Index. For example, with Index 5 and Count 2, three empty mappings are
                // appended, giving Count 5. When Index is at or below Count, nothing is added.
                // Entries already in the list are never replaced or removed.
                while (Decoder.Decoder.FunctionMappings.Count < FunctionComplexMappingLine.Index)
                {
                    // Each padding entry has no conditions, no outputs and no sound slots. That
                    // keeps it a placeholder that switches nothing until its own row is loaded.
                    Decoder.Decoder.FunctionMappings.Add(new FunctionMapping(new FunctionMapping.Condition[0], new Connector[0], new Connector[0], new iSoundSlot[0]));
                    Task.Delay(50);
                }

                // The driving and direction flags share two fields, and the checks run in a fixed
                // order: go, forward, stop, backward. A later flag overwrites an earlier one. When
                // both go and stop are set, driving ends up false. When both forward and backward
                // are set, direction ends up Backwards. When neither flag of a pair is set, the
                // field keeps whatever value it had before this call. Reordering these four blocks
                // changes the result for rows that set both flags of a pair.
                if ((FunctionComplexMappingLine.DrivingGoConfigurationVariable.Value ?? FunctionComplexMappingLine.DrivingGoConfigurationVariable.DefaultValue) == 1)
                {
                    // This sets the backing field directly instead of the Driving property, so
                    // neither PropertyChanged nor DrivingChanged is raised while a row is read.
                    // Listeners see no change until something sets the property itself.
                    driving = true;
                }

                // Each flag test uses Value ?? DefaultValue, so the default counts only when Value
                // is null. Value 0 with DefaultValue 1 gives 0 and leaves the flag unset, while
                // Value null with DefaultValue 1 gives 1 and sets it. A Value of 2 or 255 also
                // fails the == 1 test.
                if ((FunctionComplexMappingLine.DirectionForwardConfigurationVariable.Value ?? FunctionComplexMappingLine.DirectionForwardConfigurationVariable.DefaultValue) == 1)
                {
                    // Like driving, direction is written through its field, so the Direction
                    // setter's equality check and its DirectionChanged event are bypassed here.
                    direction = eDirections.Forwards;
                }

                // Stop runs after go on purpose, so a stop flag always overrides a go flag on the
                // same row.
                if ((FunctionComplexMappingLine.DrivingStopConfigurationVariable.Value ?? FunctionComplexMappingLine.DrivingStopConfigurationVariable.DefaultValue) == 1)
                {
                    // With go and stop both at 1, driving is set to true and then to false here.
                    // With go at 1 and stop at 0, it stays true.
                    driving = false;
                }

                // Backward runs after forward, so a row with both direction flags set resolves to
                // Backwards.
                if ((FunctionComplexMappingLine.DirectionBackwardConfigurationVariable.Value ?? FunctionComplexMappingLine.DirectionBackwardConfigurationVariable.DefaultValue) == 1)
                {
                    // Example: forward 1 and backward 1 give Backwards, and forward 0 with
                    // backward 1 also gives Backwards. Both at 0 leave the earlier direction
                    // untouched.
                    direction = eDirections.Backwards;
                }

                // F0 to F28 are read in ascending order, so Ons lists the keys in key-number
                // order. GetFunctionKey receives the key number itself, 0 for F0 through 28 for
                // F28.
                if ((FunctionComplexMappingLine.OnF0ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF0ConfigurationVariable.DefaultValue) == 1)
                {
                    // Whatever GetFunctionKey returns for the key number is added as it is. Each
                    // Add raises the ObservableCollection's CollectionChanged event once.
                    Ons.Add(Decoder.GetFunctionKey(0));
                }

                // Example: a row with OnF1, OnF4 and OnF12 at 1 ends with Ons holding F1, F4 and
                // F12 in that order. When no name was set, the mapping's Name then becomes those
                // keys' names joined with commas.
                if ((FunctionComplexMappingLine.OnF1ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF1ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(1));
                }

                // Only the exact value 1 counts, so OnF2 stored as 3 is treated like 0 and F2 is
                // not added.
                if ((FunctionComplexMappingLine.OnF2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF2ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(2));
                }

                if ((FunctionComplexMappingLine.OnF3ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF3ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(3));
                }

                if ((FunctionComplexMappingLine.OnF4ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF4ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(4));
                }

                if ((FunctionComplexMappingLine.OnF5ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF5ConfigurationVariable.DefaultValue) == 1)
                {
                    // For a row whose CVs have not been read yet, every Value is null, so the
                    // result depends entirely on each flag's DefaultValue.
                    Ons.Add(Decoder.GetFunctionKey(5));
                }

                if ((FunctionComplexMappingLine.OnF6ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF6ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(6));
                }

                if ((FunctionComplexMappingLine.OnF7ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF7ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(7));
                }

                if ((FunctionComplexMappingLine.OnF8ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF8ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(8));
                }

                if ((FunctionComplexMappingLine.OnF9ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF9ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(9));
                }

                if ((FunctionComplexMappingLine.OnF10ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF10ConfigurationVariable.DefaultValue) == 1)
                {
                    // The number passed is the same as the number in the CV property's name, with
                    // no offset, unlike the simple mapping where CV35 stands for F1.
                    Ons.Add(Decoder.GetFunctionKey(10));
                }

                if ((FunctionComplexMappingLine.OnF11ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF11ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(11));
                }

                if ((FunctionComplexMappingLine.OnF12ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF12ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(12));
                }

                if ((FunctionComplexMappingLine.OnF13ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF13ConfigurationVariable.DefaultValue) == 1)
                {
                    // Example: if only OnF13 is at 1 and driving and direction stay null, Ons
                    // holds one key and Offs none. GetFunctionMappings may then attach F13's sound
                    // line to this row.
                    Ons.Add(Decoder.GetFunctionKey(13));
                }

                if ((FunctionComplexMappingLine.OnF14ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF14ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(14));
                }

                if ((FunctionComplexMappingLine.OnF15ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF15ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(15));
                }

                if ((FunctionComplexMappingLine.OnF16ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF16ConfigurationVariable.DefaultValue) == 1)
                {
                    // F16 is checked at the place its number gives it in the sequence. Moving any
                    // key check out of order would change the order of Ons and so the derived
                    // Name.
                    Ons.Add(Decoder.GetFunctionKey(16));
                }

                if ((FunctionComplexMappingLine.OnF17ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF17ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(17));
                }

                if ((FunctionComplexMappingLine.OnF18ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF18ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(18));
                }

                if ((FunctionComplexMappingLine.OnF19ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF19ConfigurationVariable.DefaultValue) == 1)
                {
                    // Each test stands alone, so any mix of keys from F0 to F28 can switch the
                    // same mapping, and nothing limits how many keys Ons collects.
                    Ons.Add(Decoder.GetFunctionKey(19));
                }

                if ((FunctionComplexMappingLine.OnF20ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF20ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(20));
                }

                if ((FunctionComplexMappingLine.OnF21ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF21ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(21));
                }

                if ((FunctionComplexMappingLine.OnF22ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF22ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(22));
                }

                if ((FunctionComplexMappingLine.OnF23ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF23ConfigurationVariable.DefaultValue) == 1)
                {
                    // A key above F28 added here would be removed again by Truncate, which drops
                    // every key numbered above 28 from Ons and Offs.
                    Ons.Add(Decoder.GetFunctionKey(23));
                }

                if ((FunctionComplexMappingLine.OnF24ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF24ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(24));
                }

                if ((FunctionComplexMappingLine.OnF25ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF25ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(25));
                }

                if ((FunctionComplexMappingLine.OnF26ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF26ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(26));
                }

                if ((FunctionComplexMappingLine.OnF27ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF27ConfigurationVariable.DefaultValue) == 1)
                {
                    Ons.Add(Decoder.GetFunctionKey(27));
                }

                if ((FunctionComplexMappingLine.OnF28ConfigurationVariable.Value ?? FunctionComplexMappingLine.OnF28ConfigurationVariable.DefaultValue) == 1)
                {
                    // F28 is the last on key read. Since no key above 28 enters Ons here, Truncate
                    // leaves a freshly read mapping unchanged.
                    Ons.Add(Decoder.GetFunctionKey(28));
                }

                // The off keys are read separately from the on keys. Nothing here stops the same
                // key from landing in both Ons and Offs when both of its flags are set. Offs also
                // keeps ascending key-number order, from F0 to F28.
                if ((FunctionComplexMappingLine.OffF0ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF0ConfigurationVariable.DefaultValue) == 1)
                {
                    // Offs is filled even when the mapping later carries a sound line. HasOffs,
                    // which is false for sound mappings, plays no part in what is read here.
                    Offs.Add(Decoder.GetFunctionKey(0));
                }

                if ((FunctionComplexMappingLine.OffF1ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF1ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(1));
                }

                if ((FunctionComplexMappingLine.OffF2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF2ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(2));
                }

                if ((FunctionComplexMappingLine.OffF3ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF3ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(3));
                }

                if ((FunctionComplexMappingLine.OffF4ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF4ConfigurationVariable.DefaultValue) == 1)
                {
                    // An off key with no on keys is still recorded, so a row with only OffF4 set
                    // ends with Ons empty and Offs holding F4.
                    Offs.Add(Decoder.GetFunctionKey(4));
                }

                if ((FunctionComplexMappingLine.OffF5ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF5ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(5));
                }

                if ((FunctionComplexMappingLine.OffF6ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF6ConfigurationVariable.DefaultValue) == 1)
                {
                    // Off keys are looked up through the same GetFunctionKey as on keys, by key
                    // number 0 to 28.
                    Offs.Add(Decoder.GetFunctionKey(6));
                }

                if ((FunctionComplexMappingLine.OffF7ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF7ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(7));
                }

                if ((FunctionComplexMappingLine.OffF8ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF8ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(8));
                }

                if ((FunctionComplexMappingLine.OffF9ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF9ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(9));
                }

                // Example: OffF3 and OffF10 at 1 give Offs F3 then F10. OffsCv later points at the
                // row's GetCv(4, 4) CVs, apart from the on keys' GetCv(0, 4).
                if ((FunctionComplexMappingLine.OffF10ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF10ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(10));
                }

                if ((FunctionComplexMappingLine.OffF11ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF11ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(11));
                }

                if ((FunctionComplexMappingLine.OffF12ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF12ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(12));
                }

                if ((FunctionComplexMappingLine.OffF13ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF13ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(13));
                }

                if ((FunctionComplexMappingLine.OffF14ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF14ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(14));
                }

                if ((FunctionComplexMappingLine.OffF15ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF15ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(15));
                }

                if ((FunctionComplexMappingLine.OffF16ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF16ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(16));
                }

                // A row is a single-key line for sound only while Offs stays empty. Any off flag
                // set here, such as OffF17, keeps GetFunctionMappings from attaching a sound line
                // to this row.
                if ((FunctionComplexMappingLine.OffF17ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF17ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(17));
                }

                if ((FunctionComplexMappingLine.OffF18ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF18ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(18));
                }

                if ((FunctionComplexMappingLine.OffF19ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF19ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(19));
                }

                if ((FunctionComplexMappingLine.OffF20ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF20ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(20));
                }

                if ((FunctionComplexMappingLine.OffF21ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF21ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(21));
                }

                if ((FunctionComplexMappingLine.OffF22ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF22ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(22));
                }

                if ((FunctionComplexMappingLine.OffF23ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF23ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(23));
                }

                if ((FunctionComplexMappingLine.OffF24ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF24ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(24));
                }

                if ((FunctionComplexMappingLine.OffF25ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF25ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(25));
                }

                if ((FunctionComplexMappingLine.OffF26ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF26ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(26));
                }

                if ((FunctionComplexMappingLine.OffF27ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF27ConfigurationVariable.DefaultValue) == 1)
                {
                    Offs.Add(Decoder.GetFunctionKey(27));
                }

                if ((FunctionComplexMappingLine.OffF28ConfigurationVariable.Value ?? FunctionComplexMappingLine.OffF28ConfigurationVariable.DefaultValue) == 1)
                {
                    // After F28 the key flags are done, and everything below fills output lists
                    // instead of key lists.
                    Offs.Add(Decoder.GetFunctionKey(28));
                }

                // Physical outputs are stored as eConnectorName values, the base type of
                // eConnectorPhysical.
                if ((FunctionComplexMappingLine.OutAUX1ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX1ConfigurationVariable.DefaultValue) == 1)
                {
                    // AUX1 is the first physical output checked, so when it is set it is the first
                    // entry this call adds to OutsPhysical.
                    OutsPhysical.Add(eConnectorPhysical.AUX1);
                }

                if ((FunctionComplexMappingLine.OutAUX2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX2ConfigurationVariable.DefaultValue) == 1)
                {
                    // Each flag is taken as it is. Nothing here checks the pin against
                    // Decoder.Decoder.Connectors, the list PossibleOutsPhysical is built from.
                    OutsPhysical.Add(eConnectorPhysical.AUX2);
                }

                if ((FunctionComplexMappingLine.OutAUX3ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX3ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.AUX3);
                }

                if ((FunctionComplexMappingLine.OutAUX4ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX4ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.AUX4);
                }

                if ((FunctionComplexMappingLine.OutAUX5ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX5ConfigurationVariable.DefaultValue) == 1)
                {
                    // Example: AUX2, AUX5 and AUX0_FRONT set give OutsPhysical AUX2, AUX5,
                    // AUX0_FRONT, with AUX0_FRONT after the numbered pins.
                    OutsPhysical.Add(eConnectorPhysical.AUX5);
                }

                if ((FunctionComplexMappingLine.OutAUX6ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX6ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.AUX6);
                }

                if ((FunctionComplexMappingLine.OutAUX7ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX7ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.AUX7);
                }

                if ((FunctionComplexMappingLine.OutAUX8ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX8ConfigurationVariable.DefaultValue) == 1)
                {
                    // AUX8 closes the numbered physical block, while the logical _P2 outputs
                    // further down stop at AUX7_P2.
                    OutsPhysical.Add(eConnectorPhysical.AUX8);
                }

                // The two AUX0 ends, front and rear, each have their own flag and their own
                // physical entry. They are added after AUX1 to AUX8, and that order carries
                // through to OutsPhysical.
                if ((FunctionComplexMappingLine.OutAUX0_FRONTConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX0_FRONTConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.AUX0_FRONT);
                }

                if ((FunctionComplexMappingLine.OutAUX0_REARConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX0_REARConfigurationVariable.DefaultValue) == 1)
                {
                    // With both AUX0 flags set, both ends are listed, front before rear.
                    OutsPhysical.Add(eConnectorPhysical.AUX0_REAR);
                }

                // The SUSI clock and data lines are driven as physical outputs in the same way as
                // the AUX pins.
                if ((FunctionComplexMappingLine.OutSUSICLKConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSICLKConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSICLK);
                }

                if ((FunctionComplexMappingLine.OutSUSIDATAConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIDATAConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSIDATA);
                }

                // Logical outputs are kept in their own list, separate from the physical
                // outputs.
                if ((FunctionComplexMappingLine.OutABV1ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutABV1ConfigurationVariable.DefaultValue) == 1)
                {
                    // ABV1 goes into OutsLogical, the kind PossibleOutsLogical offers.
                    // PossibleOutsPhysical leaves out every eConnectorLogical name.
                    OutsLogical.Add(eConnectorLogical.ABV1);
                }

                if ((FunctionComplexMappingLine.OutABV2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutABV2ConfigurationVariable.DefaultValue) == 1)
                {
                    // ABV2 is a plain row flag here. In the simple mapping, ABV2 is instead tied
                    // to a key through CV148, which holds a key number.
                    OutsLogical.Add(eConnectorLogical.ABV2);
                }

                if ((FunctionComplexMappingLine.OutABV3ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutABV3ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.ABV3);
                }

                if ((FunctionComplexMappingLine.OutStagingConfigurationVariable.Value ?? FunctionComplexMappingLine.OutStagingConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.Staging);
                }

                if ((FunctionComplexMappingLine.OutCROSSConfigurationVariable.Value ?? FunctionComplexMappingLine.OutCROSSConfigurationVariable.DefaultValue) == 1)
                {
                    // Example: ABV1, CROSS and AUX3_P2 set give OutsLogical ABV1, CROSS, AUX3_P2,
                    // in the order the checks run.
                    OutsLogical.Add(eConnectorLogical.CROSS);
                }

                // The _P2 variants of AUX0 to AUX7 are logical outputs, not physical ones, even
                // though they share the base pin names. Moving them into the physical list would
                // mix the two kinds of output.
                if ((FunctionComplexMappingLine.OutAUX0_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX0_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    // AUX0_P2 has a single flag, unlike the physical AUX0, which splits into front
                    // and rear.
                    OutsLogical.Add(eConnectorLogical.AUX0_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX1_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX1_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.AUX1_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX2_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX2_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.AUX2_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX3_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX3_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.AUX3_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX4_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX4_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    // Each _P2 flag adds only the _P2 value of the same number. OutAUX4_P2 adds
                    // AUX4_P2 and leaves AUX4 in OutsPhysical as it was.
                    OutsLogical.Add(eConnectorLogical.AUX4_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX5_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX5_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.AUX5_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX6_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX6_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsLogical.Add(eConnectorLogical.AUX6_P2);
                }

                if ((FunctionComplexMappingLine.OutAUX7_P2ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutAUX7_P2ConfigurationVariable.DefaultValue) == 1)
                {
                    // AUX7_P2 is the last logical output checked. A logical flag read after it
                    // would land at the end of OutsLogical.
                    OutsLogical.Add(eConnectorLogical.AUX7_P2);
                }

                // SUSIF22 to SUSIF28 are read after the logical block, but they are added to
                // OutsPhysical. As a result, these entries always come after SUSIDATA in the
                // physical list.
                if ((FunctionComplexMappingLine.OutSUSIF22ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF22ConfigurationVariable.DefaultValue) == 1)
                {
                    // Example: SUSICLK, AUX1_P2 and SUSIF22 set give OutsPhysical SUSICLK, SUSIF22
                    // and OutsLogical AUX1_P2.
                    OutsPhysical.Add(eConnectorPhysical.SUSIF22);
                }

                if ((FunctionComplexMappingLine.OutSUSIF23ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF23ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSIF23);
                }

                if ((FunctionComplexMappingLine.OutSUSIF24ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF24ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSIF24);
                }

                if ((FunctionComplexMappingLine.OutSUSIF25ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF25ConfigurationVariable.DefaultValue) == 1)
                {
                    // The SUSIF flags are separate from the F25 key flags. OutSUSIF25 adds an
                    // output and does not put F25 into Ons or Offs.
                    OutsPhysical.Add(eConnectorPhysical.SUSIF25);
                }

                if ((FunctionComplexMappingLine.OutSUSIF26ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF26ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSIF26);
                }

                if ((FunctionComplexMappingLine.OutSUSIF27ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF27ConfigurationVariable.DefaultValue) == 1)
                {
                    OutsPhysical.Add(eConnectorPhysical.SUSIF27);
                }

                if ((FunctionComplexMappingLine.OutSUSIF28ConfigurationVariable.Value ?? FunctionComplexMappingLine.OutSUSIF28ConfigurationVariable.DefaultValue) == 1)
                {
                    // This is the last flag read. Because the fields were written directly, no
                    // event reports the new Driving or Direction, so callers must read the
                    // properties after the call.
                    OutsPhysical.Add(eConnectorPhysical.SUSIF28);
                }
            }
        }
    }
}
