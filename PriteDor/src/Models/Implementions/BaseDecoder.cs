using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.Helpers;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using PriteDor.Interfaces.Project.Sound;
using SolderaLocoProcessor;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// Base of the decoder models: wraps the library decoder and holds its function keys, its
    /// function mappings and whether changed CVs still wait to be stored.
    /// </summary>
    public abstract partial class BaseDecoder : IDecoder, IFunctionKeys, IFunctionMappings, IConfigurationVariables, IPrint, INotifyPropertyChanged
    {
        private readonly List<IFunctionKey> functionKeys = new List<IFunctionKey>();
        private readonly List<IFunctionMapping> functionMappings = new List<IFunctionMapping>();
        private bool isComplexMappingEnabled;
        private bool storeChangesState = true;

        protected BaseDecoder(iDecoder decoder)
        {
            Decoder = decoder;
            LocoProcessor = new LocoProcessor(this);
            Decoder.ConfigurationVariableValueChanged += (sender, e) =>
            {
                if (e.IsTemporary)
                    StoreChangesState = false;
            };
        }

        public iDecoder Decoder { get; private set; }

        public LocoProcessor LocoProcessor { get; private set; }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Settings

        /// <summary>
        /// The entry of a property in the settings table of the decoder class; a class with a table
        /// looks there first, then in its base class's, which holds the NMRA engine settings.
        /// </summary>
        internal virtual DecoderSetting GetSetting(string name)
        {
            return Engine.TryGetValue(name, out var setting) ? setting : throw new KeyNotFoundException(name);
        }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            return GetSetting(name).Get<T>(Decoder);
        }

        protected void Set<T>(T value, [CallerMemberName] string name = null)
        {
            GetSetting(name).Set(Decoder, value);
            OnPropertyChanged(name);
        }

        #endregion

        #region IDecoder

        public event EventHandler StoreChangesStateChanged;

        /// <summary>
        /// Storing is offered only while CVs are not written at once.
        /// </summary>
        public virtual bool HasStoreChangesState => !Decoder.AutomaticWriteConfigurationVariable;

        /// <summary>
        /// False while changed CVs wait to be written to the decoder, as the pages read it.
        /// </summary>
        public bool StoreChangesState
        {
            get => storeChangesState;
            set
            {
                if (storeChangesState == value)
                    return;
                storeChangesState = value;
                OnPropertyChanged();
                StoreChangesStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Writes the changed CVs on the programming track; the station's power mode is restored
        /// afterwards (the hub keeps a programmer's track off).
        /// </summary>
        public virtual async Task OnStoreChangesCommand()
        {
            iCommandStation commandStation = Decoder.Car.CommandStation;
            ushort powerMode = commandStation.PowerMode;
            commandStation.PowerMode = (ushort)Models.PowerMode.ProgrammingTrack;
            await Decoder.WriteChangedConfigurationVariables();
            commandStation.PowerMode = powerMode;
            StoreChangesState = true;
        }

        #endregion

        public void ResetChangedConfigurationVariablesState()
        {
            Decoder.ResetChangedConfigurationVariables();
        }

        #region Decoder details

        public virtual string ManufacturerId => Decoder.Model?.Manufacturer == null ? string.Empty : Convert.ToInt32(Decoder.Model.Manufacturer.Substring(0, 2), 16).ToString();

        public virtual string ManufacturerName
        {
            get
            {
                if (!int.TryParse(ManufacturerId, out int id))
                    return string.Empty;
                return AsyncHelpers.RunSync(() => NmraManufacturer.GetNmraManufacturer(id))?.Name ?? string.Empty;
            }
        }

        #endregion

        #region IFunctionKeys

        /// <summary>
        /// One key for each function of the decoder, ordered by number. Each number below
        /// NumberOfSupportedFunctions gets its function in the library decoder first.
        /// </summary>
        public virtual IFunctionKey[] GetFunctionKeys()
        {
            for (uint number = 0; number < Decoder.NumberOfSupportedFunctions && number <= byte.MaxValue; number++)
            {
                if (!Decoder.Functions.Any(function => function.Number == number))
                    Decoder.Functions.Add(new Function(Decoder, (byte)number, new TranslationDictionary(), eFunctionIcon.F, false, false));
            }

            foreach (var function in Decoder.Functions.ToArray())
            {
                if (!functionKeys.Any(key => key.Number == function.Number))
                    functionKeys.Add(CreateFunctionKey(function));
            }

            return functionKeys.OrderBy(key => key.Number).ToArray();
        }

        /// <summary>
        /// The key with this number; null for a number the decoder does not support.
        /// </summary>
        public virtual IFunctionKey GetFunctionKey(byte number)
        {
            return GetFunctionKeys().FirstOrDefault(key => key.Number == number);
        }

        public virtual IFunctionKey AddFunctionKey(byte number)
        {
            return GetFunctionKey(number);
        }

        protected virtual IFunctionKey CreateFunctionKey(Function function)
        {
            return new BaseDecoderFunctionKey(function);
        }

        #endregion

        #region ISounds

        private readonly List<ISoundfile> soundfiles = new List<ISoundfile>();

        /// <summary>
        /// The sound files of the decoder classes that declare ISounds.
        /// </summary>
        public ISoundfile[] GetSoundfiles()
        {
            return soundfiles.ToArray();
        }

        public ISoundfile AddSoundfile(byte id)
        {
            return DecoderSoundfile.Add(soundfiles, id);
        }

        public virtual ISoundslot[] GetSoundslots()
        {
            return DecoderSoundslot.GetSoundslots(Decoder);
        }

        #endregion

        #region IFunctionMappings

        public virtual bool HasFunctionMapping => false;

        public virtual bool IsComplexMappingSupported => false;

        public virtual bool IsComplexMappingEnabled
        {
            get => isComplexMappingEnabled;
            set
            {
                isComplexMappingEnabled = value;
                OnPropertyChanged();
            }
        }

        public virtual IFunctionMapping[] GetFunctionMappings()
        {
            return functionMappings.ToArray();
        }

        /// <summary>
        /// Adds a new, empty mapping; null when the decoder has no room for one.
        /// </summary>
        public virtual IFunctionMapping AddFunctionMapping()
        {
            var functionMapping = CreateFunctionMapping();
            if (functionMapping != null)
                functionMappings.Add(functionMapping);
            return functionMapping;
        }

        /// <summary>
        /// Removes the mapping from the list and clears it in the decoder.
        /// </summary>
        public virtual void RemoveFunctionMapping(IFunctionMapping functionMapping)
        {
            if (functionMappings.Remove(functionMapping))
                functionMapping.Remove();
        }

        /// <summary>
        /// Builds an empty mapping of the decoder's kind; null where the decoder has none.
        /// </summary>
        protected virtual IFunctionMapping CreateFunctionMapping()
        {
            return null;
        }

        public virtual Task<bool> ConvertSimpleMappingToComplexMapping()
        {
            return Task.FromResult(IsComplexMappingEnabled);
        }

        #endregion

        #region Print

        /// <summary>
        /// Fills the decoder sheet from the decoder's name, address, outputs, mappings and sound slots.
        /// </summary>
        internal virtual DecoderInformationDocument PreparePdfDocument()
        {
            var document = new DecoderInformationDocument
            {
                Name = Decoder.Name ?? string.Empty,
                Address = Decoder.Address,
                IsComplexFunctionMapping = IsComplexMappingEnabled
            };

            foreach (var connector in Decoder.Connectors)
            {
                if (connector.Name is eConnectorPhysical physical)
                    document.Connectors.Add(new PdfDecoderDocument.PdfDocumentConnector { Name = physical });
            }

            AddFunctions(document, GetFunctionMappings());

            if (this is ISounds sounds)
            {
                foreach (var soundslot in sounds.GetSoundslots())
                    document.Soundslots.Add(new PdfDecoderDocument.PdfDocumentSoundslot { Number = soundslot.Id });
            }

            return document;
        }

        /// <summary>
        /// The sheet's function table: one row per mapping.
        /// </summary>
        internal static void AddFunctions(PdfDecoderDocument document, IFunctionMapping[] functionMappings)
        {
            foreach (var functionMapping in functionMappings)
            {
                var function = new PdfDecoderDocument.PdfDocumentFunctions
                {
                    Name = functionMapping.Name,
                    IsDriving = functionMapping.HasDriving ? functionMapping.Driving : null,
                    IsDirection = functionMapping.HasDirection ? functionMapping.Direction : null
                };
                function.KeysOn.AddRange(functionMapping.Ons.GetList());
                if (functionMapping.HasOffs && functionMapping.Offs != null)
                    function.KeysOff.AddRange(functionMapping.Offs.GetList());
                if (functionMapping.OutsPhysical != null)
                    function.Connectors.AddRange(functionMapping.OutsPhysical.GetList().OfType<eConnectorPhysical>());
                if (functionMapping.OutsLogical != null)
                    function.Logics.AddRange(functionMapping.OutsLogical.GetList().OfType<eConnectorLogical>());
                if (functionMapping.OutsSound != null)
                    function.Sounds.AddRange(functionMapping.OutsSound.GetList());
                document.Functions.Add(function);
            }
        }

        #endregion

        #region IErrorLog and IReset, for the decoder classes that declare them

        /// <summary>
        /// The settings of the decoder class's CV table.
        /// </summary>
        internal virtual IEnumerable<DecoderSetting> GetSettings()
        {
            return Enumerable.Empty<DecoderSetting>();
        }

        /// <summary>
        /// One entry for each flag set in the decoder's error flags (ErrorLog in its CV table).
        /// </summary>
        public string[] GetErrorLog()
        {
            byte flags = Get<byte>("ErrorLog");
            return Enumerable.Range(0, 8).Where(bit => (flags & (1 << bit)) != 0).Select(bit => string.Format(Translation.GetTranslation("label.decoderError"), bit + 1)).ToArray();
        }

        public void ClearErrorLog()
        {
            Set((byte)0, "ErrorLog");
        }

        public bool ResetDecoder()
        {
            return AsyncHelpers.RunSync(() => Decoder.Car.CommandStation.WriteConfigurationVariable(Decoder, 0, 0, 8, 8));
        }

        public bool HasOverwriteFactorySettings => true;

        /// <summary>
        /// Each setting of the CV table gets the default value the table holds for it.
        /// </summary>
        public void OverwriteFactorySettings()
        {
            foreach (DecoderSetting setting in GetSettings())
                setting.Get(Decoder).Value = setting.DefaultValue;
        }

        #endregion
    }
}
