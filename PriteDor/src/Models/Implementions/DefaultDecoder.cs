/*
 * Concrete decoder with no behaviour of its own; it passes its iDecoder to BaseDecoder.
 */
using BrilaTor.Models.Abstracts;

namespace PriteDor.Models.Implementions
{
    public class DefaultDecoder : BaseDecoder
    {
        public DefaultDecoder(iDecoder decoder) : base(decoder)
        {
            
        }
    }
}
