using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// A decoder of no known model.
    /// </summary>
    public class UnknowDecoder : iDecoder
    {
        public UnknowDecoder(iCar car) : base(car, null)
        {
            Name = "Unknown decoder";
        }
    }
}
