namespace PriteDor.Interfaces.Common
{
    /// <summary>
    /// The platform's clipboard.
    /// </summary>
    public interface IClipboard
    {
        void SetText(string text);
    }
}
