using BrilaTor.Models.Abstracts;

namespace BrilaTor.Interfaces.Decoder
{
    /// <summary>
    /// A decoder that plays sound from sound slots.
    /// </summary>
    public interface ISoundDecoder
    {
        void AddSoundslot(iSoundSlot soundslot);
    }
}
