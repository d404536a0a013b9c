/*
 * Edits a locomotive programming file as a project that stands in for a decoder. The file's fields
 * and lists are exposed through the project interfaces, and every edit clears FileSaveState until
 * a save succeeds. Settings go through a ProjectSettings over the file's settings that looks up
 * the matching decoder object, the twin, only when it is needed. Nested wrappers do the same for
 * each output and each function key. DecoderInternal builds the decoder lazily, and while
 * InitDecoder runs, IsInitDecoder stops lookups from starting another build and stops the lists
 * from seeding themselves from the decoder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Files;
using BrilaTor.Helpers;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using Xamarin.Forms;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// A project: a locomotive programming file opened for editing. Its decoder is built by
    /// InitDecoder when first needed; from then on the settings show and change the decoder.
    /// </summary>
    public partial class ProjectFile
    {
        /// <summary>
        /// Serves every property of the project itself; it was built with all interfaces the
        /// runtime type implements, so one instance covers them all.
        /// </summary>
        private readonly ProjectSettings settings;
        /// <summary>
        /// Null until DecoderInternal first builds the decoder; Twin reads this field directly
        /// while InitDecoder runs.
        /// </summary>
        private BaseDecoder decoderInternal;
        /// <summary>
        /// Starts true for a file that was opened and false for a new project.
        /// </summary>
        private bool fileSaveState;
        /// <summary>
        /// Caches of wrappers over the file's lists; they stay null until first requested and are
        /// then grown by the Add methods together with the file.
        /// </summary>
        private List<ProjectConnector> connectors;
        private List<ProjectFunctionKey> functionKeys;
        private List<ProjectFunctionMapping> functionMappings;

        public ProjectFile(LocomotiveProgrammingFile file)
        {
            File = file;
            fileSaveState = true;
            // The twin getter is a lambda, so the decoder is looked up when a setting needs it,
            // not while the project is constructed. Property changes from the settings are raised
            // on the project.
            settings = new ProjectSettings(GetType().GetInterfaces(), file.Settings, this, () => Twin<object>(), name => OnPropertyChanged(name));
        }

        /// <summary>
        /// A new, unsaved project for a decoder model.
        /// </summary>
        public ProjectFile(eDecoderModel decoderType) : this(new LocomotiveProgrammingFile { DecoderType = decoderType })
        {
            // The chained constructor has set true; a new project exists only in memory, so it
            // starts unsaved.
            fileSaveState = false;
        }

        public LocomotiveProgrammingFile File { get; }

        public eDecoderModel DecoderType => File.DecoderType;

        public eConnectorPlug ConnectorPlug => File.ConnectorPlug;

        public int? DecoderSerial => File.DecoderSerial;

        /// <summary>
        /// True while InitDecoder copies the project onto its decoder.
        /// </summary>
        public bool IsInitDecoder { get; private set; }

        /// <summary>
        /// The decoder the project is for, built with the project's settings on first use.
        /// </summary>
        public BaseDecoder DecoderInternal
        {
            get
            {
                // The IsInitDecoder check stops a read made from within InitDecoder from starting
                // a second build. Such a read gets the field as it stands, which may still be
                // null.
                if (decoderInternal == null && !IsInitDecoder)
                {
                    // The line after this uses the field directly, so InitDecoder has to have
                    // assigned it by the time RunSync returns.
                    AsyncHelpers.RunSync(InitDecoder);
                    // A freshly built decoder holds just the project: nothing waits to be stored.
                    decoderInternal.StoreChangesState = true;
                }
                return decoderInternal;
            }
        }

        /// <summary>
        /// The decoder where it implements T; while InitDecoder runs, the one being built.
        /// </summary>
        internal T Twin<T>() where T : class
        {
            // Outside InitDecoder, going through DecoderInternal builds the decoder on first use.
            // A decoder that does not implement T gives null through as.
            return (IsInitDecoder ? decoderInternal : DecoderInternal) as T;
        }

        public KeyValuePair<IFunctionKey, bool>[] LocoProcessorInvertedFunctionKeys
        {
            // Each stored number becomes a key through AddFunctionKey, so reading adds any key the
            // file lacks and then clears FileSaveState; each bool is carried over unchanged.
            get => File.LocoProcessorInvertedFunctionKeys.Select(k => new KeyValuePair<IFunctionKey, bool>(AddFunctionKey(k.Key), k.Value)).ToArray();
            set
            {
                // Only key numbers are stored. Two keys with the same number make ToDictionary
                // throw before anything is written.
                File.LocoProcessorInvertedFunctionKeys = value.ToDictionary(k => k.Key.Number, k => k.Value);
                FileSaveState = false;
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region IProject

        public bool HasFileSaveState => true;

        /// <summary>
        /// True while the file holds every change.
        /// </summary>
        public bool FileSaveState
        {
            get => fileSaveState;
            set
            {
                // An unchanged value returns early, so setting false again and again raises the
                // event only once.
                if (fileSaveState == value)
                    return;
                fileSaveState = value;
                OnPropertyChanged();
            }
        }

        public async Task OnFileSaveCommand()
        {
            // Without a registered IFileAccess nothing is saved and the state stays as it is. The
            // state turns true only when SaveDataToFile reports success.
            IFileAccess fileAccess = DependencyService.Get<IFileAccess>();
            if (fileAccess != null && await fileAccess.SaveDataToFile(FilePickerOptions.ProjectFileOpen, File.Save(), RailComLocomotiveName))
                FileSaveState = true;
        }

        #endregion

        #region IDecoder

        public event EventHandler StoreChangesStateChanged;

        /// <summary>
        /// Raises both the event and PropertyChanged for StoreChangesState, so bound views refresh
        /// as well.
        /// </summary>
        protected void OnStoreChangesStateChanged(EventArgs e)
        {
            StoreChangesStateChanged?.Invoke(this, e);
            OnPropertyChanged(nameof(StoreChangesState));
        }

        /// <summary>
        /// Reading DecoderInternal builds the decoder if needed. The fallbacks only apply while
        /// InitDecoder runs and the field is still null.
        /// </summary>
        public bool HasStoreChangesState => DecoderInternal?.HasStoreChangesState ?? false;

        public bool StoreChangesState
        {
            get => DecoderInternal?.StoreChangesState ?? false;
            set
            {
                if (DecoderInternal != null)
                    DecoderInternal.StoreChangesState = value;
            }
        }

        public Task OnStoreChangesCommand()
        {
            // Without a decoder this completes at once and nothing is stored.
            return DecoderInternal?.OnStoreChangesCommand() ?? Task.CompletedTask;
        }

        #endregion

        public void ResetChangedConfigurationVariablesState()
        {
            // Forwards to the decoder when it implements IConfigurationVariables; otherwise does
            // nothing.
            Twin<IConfigurationVariables>()?.ResetChangedConfigurationVariablesState();
        }

        BrilaTor.Models.Abstracts.iDecoder IConfigurationVariables.Decoder => Twin<IConfigurationVariables>()?.Decoder;

        #region IConnectors

        /// <summary>
        /// The project's outputs; a project without any takes the names of its decoder's.
        /// </summary>
        public ProjectConnector[] GetConnectors()
        {
            // Seeding happens only while the file holds no outputs, and never during InitDecoder,
            // which would otherwise read a half-built decoder. For example, an empty file and a
            // decoder with four outputs give four name-only entries on the first call.
            if (File.Connectors.Count == 0 && !IsInitDecoder && DecoderInternal != null)
            {
                foreach (var connector in DecoderInternal.Decoder.Connectors)
                    File.Connectors.Add(new LocomotiveProgrammingFile.Connector { Name = connector.Name });
            }

            // The cache is rebuilt only when its size differs from the file's list, which covers
            // first use and seeding. Rebuilding makes new wrappers, so earlier ones are no longer
            // returned.
            if (connectors == null || connectors.Count != File.Connectors.Count)
                connectors = File.Connectors.Select(c => new ProjectConnector(this, c)).ToList();
            return connectors.ToArray();
        }

        IConnector[] IConnectors.GetConnectors() => GetConnectors();

        #endregion

        #region IFunctionKeys

        /// <summary>
        /// The project's function keys; a project without any takes the numbers of its decoder's.
        /// </summary>
        public ProjectFunctionKey[] GetFunctionKeys()
        {
            // As with outputs, keys are seeded from the decoder only when the file has none and
            // InitDecoder is not running. Clearing the cache makes the next step rebuild it with
            // the new entries.
            if (File.FunctionKeys.Count == 0 && !IsInitDecoder && DecoderInternal is IFunctionKeys decoder)
            {
                foreach (var functionKey in decoder.GetFunctionKeys())
                    File.FunctionKeys.Add(new LocomotiveProgrammingFile.FunctionKey { Number = functionKey.Number });
                functionKeys = null;
            }

            if (functionKeys == null)
                functionKeys = File.FunctionKeys.Select(k => new ProjectFunctionKey(this, k)).ToList();
            // The cache keeps file order, but callers always get keys sorted by number: keys 5, 0
            // and 2 come back as 0, 2, 5.
            return functionKeys.OrderBy(k => k.Number).ToArray();
        }

        IFunctionKey[] IFunctionKeys.GetFunctionKeys() => GetFunctionKeys();

        public IFunctionKey GetFunctionKey(byte number)
        {
            return GetFunctionKeys().FirstOrDefault(k => k.Number == number);
        }

        public IFunctionKey AddFunctionKey(byte number)
        {
            // GetFunctionKey goes through GetFunctionKeys, which fills functionKeys, so the Add
            // below always has a list to append to.
            var functionKey = GetFunctionKey(number);
            if (functionKey == null)
            {
                // A new key goes into both the file and the cache, so the next lookup finds the
                // same wrapper. A number that is already known changes nothing and keeps the save
                // state.
                var entry = new LocomotiveProgrammingFile.FunctionKey { Number = number };
                File.FunctionKeys.Add(entry);
                functionKey = new ProjectFunctionKey(this, entry);
                functionKeys.Add((ProjectFunctionKey)functionKey);
                FileSaveState = false;
            }
            return functionKey;
        }

        #endregion

        #region IFunctionMappings

        public IFunctionMapping[] GetFunctionMappings()
        {
            // Each mapping wrapper's constructor turns its on and off numbers into keys through
            // AddFunctionKey, so this first build can add keys to the file.
            if (functionMappings == null)
                functionMappings = File.Mappings.Select(m => new ProjectFunctionMapping(this, m)).ToList();
            return functionMappings.ToArray();
        }

        public IFunctionMapping AddFunctionMapping()
        {
            // Building the cache first matters. Otherwise the list would be null, or, if built
            // after the file add, it would already hold the new mapping and then get a second
            // wrapper.
            GetFunctionMappings();
            var mapping = new LocomotiveProgrammingFile.Mapping();
            File.Mappings.Add(mapping);
            var functionMapping = new ProjectFunctionMapping(this, mapping);
            functionMappings.Add(functionMapping);
            FileSaveState = false;
            return functionMapping;
        }

        public void RemoveFunctionMapping(IFunctionMapping functionMapping)
        {
            GetFunctionMappings();
            // A mapping that did not come from this cache, or is of another type, gives false here
            // and leaves the file untouched.
            if (functionMappings.Remove(functionMapping as ProjectFunctionMapping))
            {
                File.Mappings.Remove(((ProjectFunctionMapping)functionMapping).Mapping);
                FileSaveState = false;
            }
        }

        /// <summary>
        /// The project keeps every mapping in full; only the decoder built from it converts.
        /// </summary>
        public Task<bool> ConvertSimpleMappingToComplexMapping()
        {
            // Always reports success at once, with no decoder involved.
            IsComplexMappingEnabled = true;
            return Task.FromResult(true);
        }

        #endregion

        #region ISounds

        public ISoundfile[] GetSoundfiles()
        {
            // New wrappers are made on every call; they share the file entries, so edits through
            // any of them reach the file.
            return File.Soundfiles.Select(s => new ProjectSoundfile(this, s)).ToArray();
        }

        /// <summary>
        /// The sound file of this id; the sound slot of the same id plays it.
        /// </summary>
        public ISoundfile AddSoundfile(byte id)
        {
            // Ids are unique: an existing entry is wrapped again without marking the project
            // changed.
            var soundfile = File.Soundfiles.FirstOrDefault(s => s.Id == id);
            if (soundfile == null)
            {
                soundfile = new LocomotiveProgrammingFile.Soundfile { Id = id };
                File.Soundfiles.Add(soundfile);
                // Links the new file to the slot with the same id, once. For id 3 and a slot 3
                // that lists 1, the slot then lists 1 and 3; without a slot 3 nothing is linked.
                if (File.Soundslots.TryGetValue(id, out var soundslot) && !soundslot.Soundfiles.Contains(id))
                    soundslot.Soundfiles.Add(id);
                FileSaveState = false;
            }
            return new ProjectSoundfile(this, soundfile);
        }

        /// <summary>
        /// The project's sound slots; a project without any takes its decoder's.
        /// </summary>
        public ISoundslot[] GetSoundslots()
        {
            // The slots are keyed by id, so a decoder slot id that repeats overwrites the earlier
            // entry instead of adding one.
            if (File.Soundslots.Count == 0 && !IsInitDecoder && DecoderInternal is ISounds decoder)
            {
                foreach (var soundslot in decoder.GetSoundslots())
                    File.Soundslots[soundslot.Id] = new LocomotiveProgrammingFile.Soundslot { Id = soundslot.Id };
            }

            // Slots come back in id order as fresh wrappers that hold only the id, so two calls
            // never return the same objects.
            return File.Soundslots.Keys.OrderBy(id => id).Select(id => new ProjectSoundslot(id)).ToArray();
        }

        #endregion

        /// <summary>
        /// One function key of the project; its twin is the decoder's key of the same number.
        /// </summary>
        public class ProjectFunctionKey : IRailcomFunction, IMfxFunction
        {
            private readonly ProjectFile project;
            private readonly ProjectSettings settings;

            internal ProjectFunctionKey(ProjectFile project, LocomotiveProgrammingFile.FunctionKey functionKey)
            {
                this.project = project;
                Number = functionKey.Number;
                // The twin is the decoder's key with this number, looked up on each use. Changes
                // are raised on this key, not on the project.
                settings = new ProjectSettings(new[] { typeof(IFunctionKey), typeof(IRailcomFunction), typeof(IMfxFunction) }, functionKey.Settings, project, () => project.Twin<IFunctionKeys>()?.GetFunctionKey(Number), name => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name)));
            }

            public event PropertyChangedEventHandler PropertyChanged;

            public byte Number { get; }
            public string Name { get => settings.Get<string>(); set => settings.Set(value); }
            public bool CanEnabledAtDirectCurrent => settings.Get<bool>(true);
            public bool EnabledAtDirectCurrent { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsControlledByConsistAddress { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsControlledByConsistAddressBackwards { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool HasRailcomFunction => settings.Get<bool>(true);
            public eFunctionType FunctionRailComType { get => settings.Get<eFunctionType>(); set => settings.Set(value); }
            public bool IsFunctionInverse { get => settings.Get<bool>(); set => settings.Set(value); }
            public bool IsFunctionMoment { get => settings.Get<bool>(); set => settings.Set(value); }
            public eFunctionIcon FunctionRailComIcon { get => settings.Get<eFunctionIcon>(); set => settings.Set(value); }
            public bool HasMfxFunction => settings.Get<bool>(true);
            public byte FunctionMfxIcon { get => settings.Get<byte>(); set => settings.Set(value); }
        }

        /// <summary>
        /// One function mapping of the project, kept in the file as key numbers, output names and
        /// sound slot ids.
        /// </summary>
        public class ProjectFunctionMapping : IFunctionMapping
        {
            private readonly ProjectFile project;

            internal ProjectFunctionMapping(ProjectFile project, LocomotiveProgrammingFile.Mapping mapping)
            {
                this.project = project;
                Mapping = mapping;
                // Stored numbers become key objects through AddFunctionKey, so a mapping that
                // names a key missing from the file adds that key.
                Ons = new KeyList(mapping.Ons.Select(project.AddFunctionKey));
                Offs = new KeyList(mapping.Offs.Select(project.AddFunctionKey));
                OutsPhysical = new OutList(mapping.OutsPhysical);
                OutsLogical = new OutList(mapping.OutsLogical);
                OutsSound = new SoundList(mapping.OutsSound.Select(id => new ProjectSoundslot(id)));
                // On any change, each handler writes the whole list back to the file entry and
                // then marks the project unsaved. The file keeps only numbers, names and ids,
                // never the wrappers.
                Ons.CollectionChanged += (s, e) => Changed(() => mapping.Ons = Ons.GetList().ToList());
                Offs.CollectionChanged += (s, e) => Changed(() => mapping.Offs = Offs.GetList().ToList());
                OutsPhysical.CollectionChanged += (s, e) => Changed(() => mapping.OutsPhysical = OutsPhysical.ToList());
                OutsLogical.CollectionChanged += (s, e) => Changed(() => mapping.OutsLogical = OutsLogical.ToList());
                OutsSound.CollectionChanged += (s, e) => Changed(() => mapping.OutsSound = OutsSound.GetList().ToList());
            }

            public event PropertyChangedEventHandler PropertyChanged;

            internal LocomotiveProgrammingFile.Mapping Mapping { get; }

            /// <summary>
            /// Position in the file's list, so ordering follows the file; a mapping that has been
            /// removed from the file gives -1.
            /// </summary>
            public int Index => project.File.Mappings.IndexOf(Mapping);

            public string Name
            {
                get => Mapping.Name.Translation;
                set => Changed(() => Mapping.Name.Translation = value);
            }

            public bool HasDirection => true;

            /// <summary>
            /// Kept as true for forward, false for backward.
            /// </summary>
            public eDirections? Direction
            {
                // true reads as AnyVorwarts, false as AnyRuckwarts, and null as no direction.
                get => Mapping.Direction == null ? (eDirections?)null : Mapping.Direction.Value ? eDirections.AnyVorwarts : eDirections.AnyRuckwarts;
                // Only the listed backward values store false, and every other value stores true.
                // So Reverse reads back as AnyRuckwarts, and any value not listed reads back as
                // AnyVorwarts.
                set => Changed(() => Mapping.Direction = value == null ? (bool?)null : !(value == eDirections.Backward || value == eDirections.BACKWARD || value == eDirections.backward || value == eDirections.Backwards || value == eDirections.Reverse || value == eDirections.Down || value == eDirections.AnyRuckwarts));
            }

            public ConfigurationVariable[] DirectionCv => new ConfigurationVariable[0];

            public bool HasDriving => true;

            public bool? Driving
            {
                get => Mapping.Driving;
                set => Changed(() => Mapping.Driving = value);
            }

            public ConfigurationVariable[] DrivingCv => new ConfigurationVariable[0];

            public IFunctionMappingOns Ons { get; }

            public ConfigurationVariable[] OnsCv => new ConfigurationVariable[0];

            public bool IsOnsMultiSelect => true;

            public bool HasOffs => true;

            public IFunctionMappingOffs Offs { get; }

            public ConfigurationVariable[] OffsCv => new ConfigurationVariable[0];

            public IFunctionMappingOutsPhysical OutsPhysical { get; }

            /// <summary>
            /// Outputs are split by type: names that are eConnectorPhysical go here and all others
            /// go to the logical list. Both read GetConnectors, which may seed the file.
            /// </summary>
            public eConnectorName[] PossibleOutsPhysical => project.GetConnectors().Select(c => c.Name).OfType<eConnectorPhysical>().ToArray();

            public IFunctionMappingOutsLogical OutsLogical { get; }

            public eConnectorName[] PossibleOutsLogical => project.GetConnectors().Select(c => c.Name).Where(n => !(n is eConnectorPhysical)).ToArray();

            public IFunctionMappingOutsSound OutsSound { get; }

            public ISoundslot[] PossibleOutsSound => project.GetSoundslots();

            public ConfigurationVariable[] OutsCv => new ConfigurationVariable[0];

            public IFunctionKey[] PossibleSwitchingFunctions => project.GetFunctionKeys();

            public bool HasFunctionMappingInfo => false;

            public string FunctionMappingInfo => string.Empty;

            /// <summary>
            /// A project holds every mapping in full: nothing to drop.
            /// </summary>
            public void Truncate()
            {
            }

            public void Remove()
            {
                // Clearing each list raises its CollectionChanged, so the handlers write empty
                // lists to the file entry. The entry itself stays in the file's mappings.
                Ons.Clear();
                Offs.Clear();
                OutsPhysical.Clear();
                OutsLogical.Clear();
                OutsSound.Clear();
            }

            public int CompareTo(IFunctionMapping other)
            {
                // Orders mappings by their position in the file's list.
                return Index.CompareTo(other.Index);
            }

            private void Changed(Action change, [CallerMemberName] string propertyName = "")
            {
                // The change runs before the save state and the event, so listeners already read
                // the new value.
                change();
                project.FileSaveState = false;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public class KeyList : ObservableCollection<IFunctionKey>, IFunctionMappingOns, IFunctionMappingOffs
        {
            public KeyList(IEnumerable<IFunctionKey> keys) : base(keys)
            {
            }

            /// <summary>
            /// The file keeps key numbers, so this reduces the keys to their numbers in list order.
            /// </summary>
            public byte[] GetList() => this.Select(k => k.Number).ToArray();
        }

        public class OutList : ObservableCollection<eConnectorName>, IFunctionMappingOutsPhysical, IFunctionMappingOutsLogical
        {
            public OutList(IEnumerable<eConnectorName> outs) : base(outs)
            {
            }

            public eConnectorName[] GetList() => this.ToArray();
        }

        public class SoundList : ObservableCollection<ISoundslot>, IFunctionMappingOutsSound
        {
            public SoundList(IEnumerable<ISoundslot> soundslots) : base(soundslots)
            {
            }

            /// <summary>
            /// Reduces slots to their ids in list order, the form the file keeps.
            /// </summary>
            public byte[] GetList() => this.Select(s => s.Id).ToArray();
        }

        /// <summary>
        /// A slot is known to the project only by its id.
        /// </summary>
        public class ProjectSoundslot : ISoundslot
        {
            public ProjectSoundslot(byte id)
            {
                Id = id;
            }

            public byte Id { get; }
        }

        public class ProjectSoundfile : ISoundfile
        {
            private readonly ProjectFile project;
            private readonly LocomotiveProgrammingFile.Soundfile soundfile;

            internal ProjectSoundfile(ProjectFile project, LocomotiveProgrammingFile.Soundfile soundfile)
            {
                this.project = project;
                this.soundfile = soundfile;
            }

            public byte Id => soundfile.Id;

            public string Name
            {
                get => soundfile.Name;
                set
                {
                    // Writes go straight to the file's soundfile entry and clear the project's
                    // save state; Data below works the same way.
                    soundfile.Name = value;
                    project.FileSaveState = false;
                }
            }

            public byte[] Data
            {
                get => soundfile.Data;
                set
                {
                    soundfile.Data = value;
                    project.FileSaveState = false;
                }
            }

            /// <summary>
            /// Plays the project's own samples, which the decoder gets only when it is built.
            /// </summary>
            public Task Play(CancellationToken cancellationToken)
            {
                return DecoderSoundfile.Play(this, cancellationToken);
            }
        }
    }
}
