/*
 * Holds one function key of a decoder: its number, translated name, RailCom icon and momentary and
 * inverse flags. Its on/off state has a setter that both stores the value and forwards it to the
 * car's command station.
 */
using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// A function key of a decoder. Switching it sends it through the car's command station.
    /// </summary>
    public class Function
    {
        private bool state;

        public Function(iDecoder decoder, byte number, TranslationDictionary name, eFunctionIcon railcomIcon, bool isMoment, bool isInverse)
        {
            Decoder = decoder;
            Number = number;
            Name = name;
            RailcomIcon = railcomIcon;
            IsMoment = isMoment;
            IsInverse = isInverse;
        }

        public iDecoder Decoder { get; }

        public byte Number { get; }

        public TranslationDictionary Name { get; set; }

        public eFunctionIcon RailcomIcon { get; set; }

        public bool IsMoment { get; set; }

        public bool IsInverse { get; set; }

        public bool State
        {
            get
            {
                return state;
            }
            set
            {
                // The value is stored first, so the getter reports it even when no car or command
                // station is attached and the null-conditional chain skips sending.
                state = value;
                Decoder.Car?.CommandStation?.SetFunction(Decoder.Car, Number, value);
            }
        }
    }
}
