/*
 * Copies the given text to the Windows clipboard through WPF's System.Windows.Clipboard.
 */
using PriteDor.Interfaces.Common;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// The desktop's clipboard.
    /// </summary>
    public class Clipboard : IClipboard
    {
        public void SetText(string text)
        {
            System.Windows.Clipboard.SetText(text);
        }
    }
}
