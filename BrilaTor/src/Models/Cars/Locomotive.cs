using System.Linq;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Decoders;

namespace BrilaTor.Models.Cars
{
    /// <summary>
    /// A locomotive on a command station. It starts with a decoder of no known model, which a
    /// decoder model built on it replaces. An empty address is left 0, to be read from the decoder.
    /// </summary>
    public class Locomotive : iCar
    {
        private Speed speed = new Speed(0);

        public Locomotive(iCommandStation commandStation, string address, string name = null) : base(commandStation)
        {
            Name = name;
            new UnknowDecoder(this);
            if (!string.IsNullOrEmpty(address))
            {
                Decoder.Address = ushort.Parse(address);
            }
        }

        public string Name { get; }

        public Speed Speed
        {
            get
            {
                return speed;
            }
            set
            {
                speed = value;
                CommandStation?.SetSpeed(this, value);
                Decoder.OnLocomotiveSpeedChanged();
            }
        }

        public Function GetFunction(int number)
        {
            return Decoder.Functions.FirstOrDefault(function => function.Number == number);
        }

        public void Stop()
        {
            Speed = new Speed(0, Speed.Direction);
        }
    }
}
