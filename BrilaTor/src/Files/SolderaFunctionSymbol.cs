using System;
using System.IO;
using BrilaTor.Enums;

namespace BrilaTor.Files
{
    /// <summary>
    /// Paths of the function symbol images shipped in the program folder, as
    /// Icons/SolderaFunctionSymbol/&lt;symbol&gt;_&lt;on|off&gt;_&lt;color&gt;.png.
    /// </summary>
    public static class SolderaFunctionSymbol
    {
        public static string GetSolderaFunctionSymbolIconPath(int symbol, bool isOn, eIconColor color)
        {
            return Path.Combine(AppContext.BaseDirectory, "Icons", "SolderaFunctionSymbol", symbol + (isOn ? "_on_" : "_off_") + MaterialDesignIcon.GetColorName(color) + ".png");
        }
    }
}
