using System.ComponentModel;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// One CV of a decoder, seen as a whole byte or, for the bit types, as the single bit at the
    /// type's position. Above index 256 the CV lies on the page (CV31) and bank (CV32) given.
    /// </summary>
    public class ConfigurationVariable : INotifyPropertyChanged
    {
        public ConfigurationVariable(iDecoder decoder, ushort index, string name = null)
            : this(decoder, 0, 0, index, eConfigurationVariableType.Byte, name, null, 0)
        {
        }

        internal ConfigurationVariable(iDecoder decoder, byte page, byte bank, ushort index, eConfigurationVariableType type, string name, string description, byte defaultValue)
        {
            Decoder = decoder;
            Page = page;
            Bank = bank;
            Index = index;
            Type = type;
            Name = name;
            Description = description;
            DefaultValue = defaultValue;

            Storage = decoder.GetConfigurationVariableStorage(page, bank, index);
            lock (Storage)
            {
                Storage.ConfigurationVariables.Add(this);
                Storage.Default = IsBit ? SetBit(Storage.Default ?? 0, defaultValue) : defaultValue;
            }
        }

        public iDecoder Decoder { get; }

        public byte Page { get; }

        public byte Bank { get; }

        public ushort Index { get; }

        public eConfigurationVariableType Type { get; }

        public string Name { get; }

        public string Description { get; }

        public byte DefaultValue { get; }

        private ConfigurationVariableValue Storage { get; }

        private bool IsBit => (byte)Type <= 7;

        /// <summary>
        /// The value set and not yet written, else the value in the decoder. When neither is known
        /// and AutomaticReadConfigurationVariable is on, it is read from the decoder (and waits for
        /// it). Null when unknown.
        /// </summary>
        public byte? Value
        {
            get
            {
                return Extract(Storage.Temporary ?? Storage.Decoder ?? ReadFromDecoder());
            }
            set
            {
                byte? full = value;
                if (value != null && IsBit)
                {
                    full = SetBit(Storage.Temporary ?? Storage.Decoder ?? ReadFromDecoder() ?? Storage.Default ?? 0, value.Value);
                }

                if (full != null && Decoder.AutomaticWriteConfigurationVariable && WriteToDecoder(full.Value))
                {
                    Storage.Decoder = full;
                    Storage.Temporary = null;
                }
                else
                {
                    Storage.Temporary = full;
                }

                Decoder.OnConfigurationVariableValueChanged(Storage);
            }
        }

        /// <summary>
        /// The value first read from the decoder.
        /// </summary>
        public byte? ValueOriginal => Extract(Storage.Original);

        /// <summary>
        /// False while a value set is not written to the decoder.
        /// </summary>
        public bool IsWritten => Storage.Temporary == null;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The whole byte of the CV behind this one (also for a bit type): temporary, else decoder,
        /// else default.
        /// </summary>
        public static byte? GetFullByteCV(ConfigurationVariable configurationVariable)
        {
            if (configurationVariable == null)
            {
                return null;
            }

            ConfigurationVariableValue storage = configurationVariable.Storage;
            return storage.Temporary ?? storage.Decoder ?? storage.Default;
        }

        internal void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private byte? Extract(byte? full)
        {
            if (full == null || !IsBit)
            {
                return full;
            }

            return (byte)((full.Value >> (byte)Type) & 1);
        }

        private byte SetBit(byte full, byte bit)
        {
            byte mask = (byte)(1 << (byte)Type);
            return (byte)(bit != 0 ? full | mask : full & ~mask);
        }

        private byte? ReadFromDecoder()
        {
            iCommandStation commandStation = Decoder.Car?.CommandStation;
            if (!Decoder.AutomaticReadConfigurationVariable || commandStation == null)
            {
                return null;
            }

            byte? value = Task.Run(() => commandStation.ReadConfigurationVariable(Decoder, Page, Bank, Index)).GetAwaiter().GetResult();
            if (value != null)
            {
                Storage.Decoder = value;
                Storage.Original = Storage.Original ?? value;
            }

            return value;
        }

        private bool WriteToDecoder(byte value)
        {
            iCommandStation commandStation = Decoder.Car?.CommandStation;
            return commandStation != null && Task.Run(() => commandStation.WriteConfigurationVariable(Decoder, Page, Bank, Index, value)).GetAwaiter().GetResult();
        }
    }
}
