using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Enums.RailCom;
using BrilaTor.EventArgs;
using BrilaTor.Models.DataStore;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;

namespace BrilaTor.Models.Abstracts
{
    /// <summary>
    /// A decoder in a car. It keeps one storage per CV (ConfigurationVariableValue) that all the
    /// ConfigurationVariable objects seeing that CV (whole byte or single bits) share, and reads and
    /// writes it through the car's command station.
    /// </summary>
    public abstract class iDecoder
    {
        private readonly Dictionary<uint, ConfigurationVariableValue> storages = new Dictionary<uint, ConfigurationVariableValue>();
        private readonly Dictionary<(uint, eConfigurationVariableType), ConfigurationVariable> configurationVariables = new Dictionary<(uint, eConfigurationVariableType), ConfigurationVariable>();

        protected iDecoder(iCar car, ConfigurationVariable[] configurationVariables)
        {
            Car = car;
            if (car != null)
            {
                // A decoder model built on a car takes the place of its former decoder and its address.
                Address = car.Decoder?.Address ?? 0;
                car.Decoder = this;
            }

            // F0 (the light) to the last supported function.
            for (uint number = 0; number < NumberOfSupportedFunctions; number++)
            {
                Functions.Add(new Function(this, (byte)number, new TranslationDictionary("F" + number), number == 0 ? eFunctionIcon.FunctionLight : eFunctionIcon.F, false, false));
            }

            // Known values of another decoder's CVs become this decoder's values.
            foreach (ConfigurationVariable configurationVariable in configurationVariables ?? new ConfigurationVariable[0])
            {
                byte? value = ConfigurationVariable.GetFullByteCV(configurationVariable);
                if (value != null)
                {
                    ConfigurationVariableValue storage = GetConfigurationVariableStorage(configurationVariable.Page, configurationVariable.Bank, configurationVariable.Index);
                    storage.Decoder = value;
                    storage.Original = value;
                }
            }
        }

        public iCar Car { get; }

        public virtual uint NumberOfSupportedFunctions { get; }

        public string Name { get; set; }

        public DecoderModel Model { get; set; }

        public string FirmwareVersion { get; set; }

        public ushort Address { get; set; }

        public bool IsSupportingRailcom { get; set; }

        public bool AutoRefreshFunctionMappings { get; set; }

        /// <summary>
        /// When set, reading a CV whose value is not known reads it from the decoder.
        /// </summary>
        public bool AutomaticReadConfigurationVariable { get; set; }

        /// <summary>
        /// When set, a CV is written to the decoder as soon as it is set; otherwise it is kept
        /// temporary until WriteChangedConfigurationVariables.
        /// </summary>
        public bool AutomaticWriteConfigurationVariable { get; set; }

        public ObservableCollection<Connector> Connectors { get; } = new ObservableCollection<Connector>();

        public IList<Function> Functions { get; } = new List<Function>();

        public IList<FunctionMapping> FunctionMappings { get; } = new List<FunctionMapping>();

        public event EventHandler LocomotiveSpeedChanged;

        public event EventHandler<ConfigurationVariableValueChangedEventArgs> ConfigurationVariableValueChanged;

        public Connector GetConnectorByName(eConnectorName name)
        {
            return Connectors.FirstOrDefault(connector => connector.Name == name);
        }

        /// <summary>
        /// The CV at this index (page and bank count only above index 256), seen as the given type.
        /// The same object is returned for the same CV and type.
        /// </summary>
        public ConfigurationVariable GetConfigurationVariable(byte page, byte bank, ushort index, eConfigurationVariableType type, string name = null, string description = null, byte defaultValue = 0)
        {
            (uint, eConfigurationVariableType) key = (GetKey(page, bank, index), type);
            lock (configurationVariables)
            {
                if (!configurationVariables.TryGetValue(key, out ConfigurationVariable configurationVariable))
                {
                    configurationVariable = new ConfigurationVariable(this, page, bank, index, type, name, description, defaultValue);
                    configurationVariables[key] = configurationVariable;
                }

                return configurationVariable;
            }
        }

        public ConfigurationVariableValue GetConfigurationVariableStorage(byte page, byte bank, ushort index)
        {
            uint key = GetKey(page, bank, index);
            lock (storages)
            {
                if (!storages.TryGetValue(key, out ConfigurationVariableValue storage))
                {
                    storage = index > 256 ? new ConfigurationVariableValue(page, bank, index) : new ConfigurationVariableValue(0, 0, index);
                    storages[key] = storage;
                }

                return storage;
            }
        }

        /// <summary>
        /// Writes every CV set while AutomaticWriteConfigurationVariable was off. A CV whose write
        /// fails stays temporary.
        /// </summary>
        public async Task WriteChangedConfigurationVariables()
        {
            ConfigurationVariableValue[] changed;
            lock (storages)
            {
                changed = storages.OrderBy(entry => entry.Key).Select(entry => entry.Value).Where(storage => storage.Temporary != null).ToArray();
            }

            foreach (ConfigurationVariableValue storage in changed)
            {
                byte value = storage.Temporary.Value;
                if (Car?.CommandStation != null && await Car.CommandStation.WriteConfigurationVariable(this, storage.Page, storage.Bank, storage.Index, value))
                {
                    storage.Decoder = value;
                    storage.Temporary = null;
                    OnConfigurationVariableValueChanged(storage);
                }
            }
        }

        /// <summary>
        /// Reads the CV from the decoder now, whatever is known of it; null when it does not answer.
        /// </summary>
        public async Task<byte?> ReadConfigurationVariable(byte page, byte bank, ushort index)
        {
            byte? value = Car?.CommandStation == null ? null : await Car.CommandStation.ReadConfigurationVariable(this, page, bank, index);
            if (value != null)
            {
                ConfigurationVariableValue storage = GetConfigurationVariableStorage(page, bank, index);
                storage.Decoder = value;
                storage.Original = storage.Original ?? value;
                OnConfigurationVariableValueChanged(storage);
            }

            return value;
        }

        /// <summary>
        /// Writes the CV to the decoder now; false when it was not acknowledged, and then the CV
        /// is left as it was.
        /// </summary>
        public async Task<bool> WriteConfigurationVariable(byte page, byte bank, ushort index, byte value)
        {
            if (Car?.CommandStation == null || !await Car.CommandStation.WriteConfigurationVariable(this, page, bank, index, value))
            {
                return false;
            }

            ConfigurationVariableValue storage = GetConfigurationVariableStorage(page, bank, index);
            storage.Decoder = value;
            storage.Temporary = null;
            OnConfigurationVariableValueChanged(storage);
            return true;
        }

        /// <summary>
        /// The CVs with a known value (set, read or known before), each seen as a whole byte, by
        /// page, bank and index; with changedOnly, those whose value is not the one first read.
        /// </summary>
        public ConfigurationVariable[] GetConfigurationVariables(bool changedOnly = false)
        {
            ConfigurationVariableValue[] known;
            lock (storages)
            {
                known = storages.OrderBy(entry => entry.Key).Select(entry => entry.Value)
                    .Where(storage => (storage.Temporary ?? storage.Decoder) != null && (!changedOnly || (storage.Temporary ?? storage.Decoder) != storage.Original)).ToArray();
            }

            return known.Select(storage => GetConfigurationVariable(storage.Page, storage.Bank, storage.Index, eConfigurationVariableType.Byte, defaultValue: storage.Default ?? 0)).ToArray();
        }

        /// <summary>
        /// The values held now count as the ones read: no CV is changed any more.
        /// </summary>
        public void ResetChangedConfigurationVariables()
        {
            lock (storages)
            {
                foreach (ConfigurationVariableValue storage in storages.Values)
                {
                    storage.Original = storage.Temporary ?? storage.Decoder;
                }
            }
        }

        /// <summary>
        /// Writes the serial number to CV265 (low byte) to CV268 (high byte).
        /// </summary>
        public void SetSerial(int serial)
        {
            for (int i = 0; i < 4; i++)
            {
                GetConfigurationVariable(0, 0xFF, (ushort)(265 + i), eConfigurationVariableType.Byte).Value = (byte)(serial >> (8 * i));
            }
        }

        /// <summary>
        /// The long address held in CV17 (high six bits, with the top two bits set) and CV18.
        /// </summary>
        public static ushort ConvertLongAddress(byte cv17, byte cv18)
        {
            return (ushort)(((cv17 & 0x3F) << 8) | cv18);
        }

        /// <summary>
        /// CV17 (key) and CV18 (value) for a long address.
        /// </summary>
        public static KeyValuePair<byte, byte> ConvertLongAddress(ushort address)
        {
            return new KeyValuePair<byte, byte>((byte)(0xC0 | ((address >> 8) & 0x3F)), (byte)(address & 0xFF));
        }

        internal void OnLocomotiveSpeedChanged()
        {
            LocomotiveSpeedChanged?.Invoke(this, System.EventArgs.Empty);
        }

        internal void OnConfigurationVariableValueChanged(ConfigurationVariableValue storage)
        {
            foreach (ConfigurationVariable configurationVariable in storage.ConfigurationVariables.ToArray())
            {
                configurationVariable.OnPropertyChanged(nameof(ConfigurationVariable.Value));
            }

            ConfigurationVariableValueChanged?.Invoke(this, new ConfigurationVariableValueChangedEventArgs(storage.Page, storage.Bank, storage.Index, storage.Temporary != null));
        }

        /// <summary>
        /// CVs up to 256 are the same CV on every page and bank.
        /// </summary>
        private static uint GetKey(byte page, byte bank, ushort index)
        {
            return index > 256 ? ((uint)page << 24) | ((uint)bank << 16) | index : index;
        }
    }
}
