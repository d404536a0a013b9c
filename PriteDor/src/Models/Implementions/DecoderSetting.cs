using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using PriteDor.Interfaces.Project.BrakeControl;
using PriteDor.Interfaces.Project.Protocol;

namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// One entry of a decoder class's CV table: where a setting lies (page CV31, bank CV32, index
    /// and bit) and how it reads. A bit type is a flag; a word takes the index (high byte) and the
    /// next CV (low byte); a text takes Length CVs, one character each, padded with 0.
    /// </summary>
    internal class DecoderSetting
    {
        public DecoderSetting(string name, ushort index, eConfigurationVariableType type = eConfigurationVariableType.Byte, byte defaultValue = 0, byte page = 0, byte bank = 0, byte length = 1)
        {
            Name = name;
            Index = index;
            Type = type;
            DefaultValue = defaultValue;
            Page = page;
            Bank = bank;
            Length = length;
        }

        public string Name { get; }
        public ushort Index { get; }
        public eConfigurationVariableType Type { get; }
        public byte DefaultValue { get; }
        public byte Page { get; }
        public byte Bank { get; }
        public byte Length { get; }

        /// <summary>
        /// The NMRA CVs the decoder classes share: CV27 (ABC), CV28 (RailCom channels) and CV29
        /// bit 3 (RailCom).
        /// </summary>
        public static readonly DecoderSetting[] Nmra =
        {
            new DecoderSetting(nameof(IABC.IsAbcLeftTrackPositiv), 27, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IABC.IsAbcRightTrackPositiv), 27, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IRailcom.IsRailcomChannel1AutoOffEnabled), 28, eConfigurationVariableType.Bit2),
            new DecoderSetting(nameof(IRailcom.IsRailcomChannel1Enabled), 28, eConfigurationVariableType.Bit0),
            new DecoderSetting(nameof(IRailcom.IsRailcomChannel2Enabled), 28, eConfigurationVariableType.Bit1),
            new DecoderSetting(nameof(IRailcom.IsRailcomEnabled), 29, eConfigurationVariableType.Bit3),
            new DecoderSetting(nameof(IRailcom.IsRailcomPlusEnabled), 28, eConfigurationVariableType.Bit7),
        };

        public static Dictionary<string, DecoderSetting> Table(params DecoderSetting[] settings)
        {
            return settings.ToDictionary(setting => setting.Name);
        }

        public static Dictionary<string, DecoderSetting> Table(IEnumerable<DecoderSetting> shared, params DecoderSetting[] settings)
        {
            return Table(shared.Concat(settings).ToArray());
        }

        public BrilaTor.Models.Decoders.ConfigurationVariable Get(iDecoder decoder, int offset = 0)
        {
            return decoder.GetConfigurationVariable(Page, Bank, (ushort)(Index + offset), offset == 0 ? Type : eConfigurationVariableType.Byte, Name, null, offset == 0 ? DefaultValue : (byte)0);
        }

        /// <summary>
        /// The value as the property's type: a bool is a flag, a ushort a word, a string a text,
        /// anything else a byte.
        /// </summary>
        public T Get<T>(iDecoder decoder)
        {
            if (typeof(T) == typeof(bool))
                return (T)(object)(GetByte(decoder) == 1);
            if (typeof(T) == typeof(ushort))
                return (T)(object)(ushort)((GetByte(decoder) << 8) | (Get(decoder, 1).Value ?? 0));
            if (typeof(T) == typeof(string))
                return (T)(object)GetText(decoder);
            return (T)(object)GetByte(decoder);
        }

        public void Set<T>(iDecoder decoder, T value)
        {
            if (value is bool flag)
            {
                Get(decoder).Value = (byte)(flag ? 1 : 0);
            }
            else if (value is ushort word)
            {
                Get(decoder).Value = (byte)(word >> 8);
                Get(decoder, 1).Value = (byte)word;
            }
            else if (typeof(T) == typeof(string))
            {
                var bytes = Encoding.ASCII.GetBytes((string)(object)value ?? string.Empty);
                for (int i = 0; i < Length; i++)
                    Get(decoder, i).Value = i < bytes.Length ? bytes[i] : (byte)0;
            }
            else
            {
                Get(decoder).Value = (byte)(object)value;
            }
        }

        private byte GetByte(iDecoder decoder)
        {
            var configurationVariable = Get(decoder);
            return configurationVariable.Value ?? configurationVariable.DefaultValue;
        }

        private string GetText(iDecoder decoder)
        {
            var text = new StringBuilder();
            for (int i = 0; i < Length; i++)
            {
                var character = Get(decoder, i).Value ?? 0;
                if (character == 0)
                    break;
                text.Append((char)character);
            }
            return text.ToString();
        }
    }
}
