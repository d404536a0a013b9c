using System.Collections.Generic;
using System.Linq;
using System.Text;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;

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

        public static Dictionary<string, DecoderSetting> Table(params DecoderSetting[] settings)
        {
            return settings.ToDictionary(setting => setting.Name);
        }

        public BrilaTor.Models.Decoders.ConfigurationVariable Get(iDecoder decoder, int offset = 0)
        {
            return decoder.GetConfigurationVariable(Page, Bank, (ushort)(Index + offset), offset == 0 ? Type : eConfigurationVariableType.Byte, Name, null, offset == 0 ? DefaultValue : (byte)0);
        }

        public byte GetByte(iDecoder decoder)
        {
            var configurationVariable = Get(decoder);
            return configurationVariable.Value ?? configurationVariable.DefaultValue;
        }

        public void SetByte(iDecoder decoder, byte value)
        {
            Get(decoder).Value = value;
        }

        public bool GetBool(iDecoder decoder)
        {
            return GetByte(decoder) == 1;
        }

        public void SetBool(iDecoder decoder, bool value)
        {
            SetByte(decoder, (byte)(value ? 1 : 0));
        }

        public ushort GetWord(iDecoder decoder)
        {
            return (ushort)((GetByte(decoder) << 8) | (Get(decoder, 1).Value ?? 0));
        }

        public void SetWord(iDecoder decoder, ushort value)
        {
            SetByte(decoder, (byte)(value >> 8));
            Get(decoder, 1).Value = (byte)value;
        }

        public string GetText(iDecoder decoder)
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

        public void SetText(iDecoder decoder, string value)
        {
            var bytes = Encoding.ASCII.GetBytes(value ?? string.Empty);
            for (int i = 0; i < Length; i++)
                Get(decoder, i).Value = i < bytes.Length ? bytes[i] : (byte)0;
        }
    }
}
