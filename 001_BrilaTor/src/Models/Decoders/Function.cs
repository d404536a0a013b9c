using BrilaTor.Enums.RailCom;
using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// A function key of a decoder. Switching it sends it through the car's command station.
    /// </summary>
    public partial class Function
    {
        private bool state;

        public iDecoder Decoder { get; }

        public byte Number { get; }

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
                state = value;
                Decoder.Car?.CommandStation?.SetFunction(Decoder.Car, Number, value);
            }
        }
    }
}
