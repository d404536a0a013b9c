// Stands in for the desktop's clipboard: the text copied is shown on the console.
using System;
using PriteDor.Interfaces.Common;

namespace HeadlessStart
{
    public class ConsoleClipboard : IClipboard
    {
        public void SetText(string text)
        {
            Console.WriteLine("[clipboard] " + text.Replace("\n", " | "));
        }
    }
}
