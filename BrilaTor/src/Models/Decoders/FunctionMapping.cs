using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.Decoders
{
    /// <summary>
    /// One line of a decoder's function mapping: when its conditions hold, it switches its
    /// physical and logical outputs and its sound slots.
    /// </summary>
    public class FunctionMapping
    {
        public FunctionMapping(Condition[] conditions, Connector[] connectorsPhysical, Connector[] connectorsLogical, iSoundSlot[] soundSlots)
        {
            Conditions = conditions;
            ConnectorsPhysical = connectorsPhysical;
            ConnectorsLogical = connectorsLogical;
            SoundSlots = soundSlots;
        }

        public Condition[] Conditions { get; }

        public Connector[] ConnectorsPhysical { get; }

        public Connector[] ConnectorsLogical { get; }

        public iSoundSlot[] SoundSlots { get; }

        /// <summary>
        /// A condition of a mapping line.
        /// </summary>
        public class Condition
        {
        }
    }
}
