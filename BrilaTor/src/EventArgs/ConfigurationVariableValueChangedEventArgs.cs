namespace BrilaTor.EventArgs
{
    /// <summary>
    /// A CV's stored value changed; IsTemporary tells that it is not written to the decoder yet.
    /// </summary>
    public class ConfigurationVariableValueChangedEventArgs : System.EventArgs
    {
        public ConfigurationVariableValueChangedEventArgs(byte page, byte bank, ushort index, bool isTemporary)
        {
            Page = page;
            Bank = bank;
            Index = index;
            IsTemporary = isTemporary;
        }

        public byte Page { get; }

        public byte Bank { get; }

        public ushort Index { get; }

        public bool IsTemporary { get; }
    }
}
