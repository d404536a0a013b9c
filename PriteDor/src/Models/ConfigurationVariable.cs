/*
 * Wraps a decoder configuration variable as a display model that holds page and bank addressing
 * (CV 31 and CV 32, or CV 1021), an index, a bit position and the current and full-byte values.
 * The constructor that takes a BrilaTor decoder variable copies its address and builds
 * IndexString. When withValue is set, it also reads the decoder's storage for the full byte and
 * subscribes to the source's PropertyChanged, so that Value, ValueFull, ValueString and the "*"
 * marker follow the source. ToString turns these fields into a "CV n: value" line, and returns
 * empty text when the Datastore info-box flag is off or Index is null.
 */
using BrilaTor.Enums;
using BrilaTor.EventArgs;
using BrilaTor.Models;
using BrilaTor.Models.Decoders;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace PriteDor.Models
{
    public class ConfigurationVariable : INotifyPropertyChanged
    {
        public byte? Cv31 { get; set; }
        public byte? Cv32 { get; set; }
        public byte? Cv1021 { get; set; }
        public ushort? Index { get; set; }
        public byte? IndexBit { get; set; }
        public byte? Value { get; set; }
        public byte? ValueFull { get; set; }
        /// <summary>
        /// Holds "*" when the value is temporary or not yet written, and empty text otherwise;
        /// ToString appends it after the value.
        /// </summary>
        public string ValueOld { get; set; } = string.Empty;
        public string ValueOriginal { get; set; } = string.Empty;
        public bool HasValueOriginal => !string.IsNullOrEmpty(ValueOriginal);

        public ConfigurationVariable()
        {
        }

        /// <summary>
        /// The type enum is cast straight into IndexBit, and ToString appends ".n" only when that
        /// cast gives 0 through 7. A null valueOriginal becomes empty text, which makes
        /// HasValueOriginal false.
        /// </summary>
        public ConfigurationVariable(byte cv31, byte cv32, ushort index, eConfigurationVariableType type = eConfigurationVariableType.Byte, byte? value = null, byte? valueFull = null, byte? valueOriginal = null)
        {
            Cv31 = cv31;
            Cv32 = cv32;
            Index = index;
            IndexBit = (byte?)type;
            Value = value;
            ValueFull = valueFull;
            ValueOriginal = valueOriginal.HasValue ? valueOriginal.ToString() : string.Empty;
        }

        /// <summary>
        /// Cv31 and Cv32 stay null here, so above index 256 ToString prints the "CV 1021" prefix
        /// instead.
        /// </summary>
        public ConfigurationVariable(byte cv1021, ushort index, byte? value = null)
        {
            Cv1021 = cv1021;
            Index = index;
            Value = value;
        }

        public ConfigurationVariable(BrilaTor.Models.Decoders.ConfigurationVariable cv, bool withValue = false)
        {
            if (cv is not null)
            {
                // Page and bank are stored only above index 256, which matches the Index <= 256
                // test that suppresses the prefix in ToString.
                if (cv.Index > 256)
                {
                    Cv31 = cv.Page;
                    Cv32 = cv.Bank;
                }
                Index = cv.Index;
                IndexBit = (byte?)cv.Type;
                IndexString = $"{Index}";
                // For example, index 29 with IndexBit 3 gives "29.3"; with no bit it stays "29".
                if (IndexBit is not null and < 10)
                {
                    IndexString = $"{Index}.{IndexBit}";
                }
                if (withValue)
                {
                    ConfigurationVariableValue storage = cv.Decoder.GetConfigurationVariableStorage(cv.Page, cv.Bank, cv.Index);
                    Value = cv.Value ?? cv.DefaultValue;
                    // For Byte and MultipleDecodersInOne the full value is Value itself. For other
                    // types it comes from storage, taking Temporary first, then Decoder, then
                    // Default, and 0 when none of them is set.
                    if (cv.Type is eConfigurationVariableType.Byte or eConfigurationVariableType.MultipleDecodersInOne)
                    {
                        ValueFull = Value;
                    }
                    else
                    {
                        ValueFull = storage?.Temporary ?? storage?.Decoder ?? storage?.Default ?? 0;
                    }
                    // For example, IndexBit 5, Value 1 and ValueFull 32 give "1 (CV = 32)".
                    ValueString = string.Format(IndexBit is not null and >= 0 and <= 7
                        ? "{0} (CV = {1})"
                        : "{0}", Value, ValueFull);
                    if (storage?.Temporary is not null)
                    {
                        ValueOld = "*";
                    }
                    ValueOriginal = cv.ValueOriginal is null
                        ? string.Empty
                        : cv.ValueOriginal.ToString();
                    // The lambda captures both cv and this, so the source keeps this object
                    // reachable for as long as it lives. On each change it recomputes the fields,
                    // using GetFullByteCV on the sender for non-byte types. It then sets ValueOld
                    // to "*" when the sender is not written, and notifies only ValueString.
                    cv.PropertyChanged += (sender, e) =>
                    {
                        BrilaTor.Models.Decoders.ConfigurationVariable model = sender as BrilaTor.Models.Decoders.ConfigurationVariable;
                        Value = cv.Value ?? cv.DefaultValue;
                        if (cv.Type is eConfigurationVariableType.Byte or eConfigurationVariableType.MultipleDecodersInOne)
                        {
                            ValueFull = Value;
                        }
                        else
                        {
                            ValueFull = BrilaTor.Models.Decoders.ConfigurationVariable.GetFullByteCV(model);
                        }
                        ValueString = string.Format(IndexBit is not null and >= 0 and <= 7
                            ? "{0} (CV = {1})"
                            : "{0}", Value, ValueFull);
                        ValueOld = "";
                        ValueOriginal = cv.ValueOriginal is null
                            ? string.Empty
                            : cv.ValueOriginal.ToString();
                        if (model is not null && !model.IsWritten)
                        {
                            ValueOld = "*";
                        }
                        OnPropertyChanged(nameof(ValueString));
                    };
                }
            }
        }

        /// <summary>
        /// Compares page, bank and index, treating a null Cv31, Cv32 or Index as 0. Because of
        /// CallerMemberName, the raised property name is this method's own name.
        /// </summary>
        private void Decoder_ConfigurationVariableValueChanged(object sender, ConfigurationVariableValueChangedEventArgs e)
        {
            if (e.Page == Cv31.GetValueOrDefault())
            {
                if (e.Bank == Cv32.GetValueOrDefault())
                {
                    if (e.Index == Index.GetValueOrDefault())
                    {
                        ValueOld = e.IsTemporary ? "*" : "";
                        OnPropertyChanged();
                    }
                }
            }
        }

        public string IndexString { get; private set; }
        public string ValueString { get; private set; }

        /// <summary>
        /// Gives the same result as ToString(false).
        /// </summary>
        public override string ToString()
        {
            if (!Datastore.IsShowCvInfoBoxEnabled || Index is null)
            {
                return string.Empty;
            }

            return ToString(false);
        }

        public string ToString(bool asFullByte = false)
        {
            if (!Datastore.IsShowCvInfoBoxEnabled || Index is null)
            {
                return string.Empty;
            }

            if (asFullByte)
            {
                // The page prefix appears only above index 256. It uses CV 31 and CV 32 when
                // Cv31 is set and CV 1021 otherwise. For example, index 300, Cv31 0, Cv32 1 and
                // ValueFull 12 give "(CV 31: 0, CV 32: 1) CV 300: 12".
                return string.Format(
                    (Index <= 256 ? "" : "(" + (Cv31 is not null ? "CV 31: {0}, CV 32: {1}" : "CV 1021: {2}") + ") ")
                    + "CV {3}"
                    + (Value is not null ? ": {4}" : "")
                    + "{5}"
                    , Cv31, Cv32, Cv1021, Index, ValueFull, ValueOld);
            }
            else
            {
                // For example, index 29, IndexBit 3, Value 1, ValueFull 8 and ValueOld "*" give
                // "CV 29.3: 1 (CV = 8*)". When ValueFull is null, ValueOld follows the value
                // directly.
                return string.Format(
                    (Index <= 256 ? "" : "(" + (Cv31 is not null ? "CV 31: {0}, CV 32: {1}" : "CV 1021: {2}") + ") ")
                    + "CV {3}"
                    + (IndexBit is not null and >= 0 and <= 7
                        ? ".{4}"
                        : ""
                    )
                    + (Value is not null ? ": {5}" : "")
                    + (ValueFull is not null ? " (CV = {6}{7})" : "{7}")
                    , Cv31, Cv32, Cv1021, Index, IndexBit, Value, ValueFull, ValueOld);
            }
        }

        /// <summary>
        /// Starting with an empty delegate lets OnPropertyChanged invoke the event without a null
        /// check.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged = delegate { };

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "") => PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}
