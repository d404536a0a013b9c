namespace PriteDor.Models.Implementions
{
    /// <summary>
    /// The programmer's own information: its WiFi network and the firmware published for it.
    /// </summary>
    public partial class SolderaSmartProgrammer
    {
        /// <summary>The version the product database holds for the programmer, once FirmwareCheckUpdate has looked.</summary>
        public string AvailableFirmware => availableFirmware?.Version;

        public string WiFiSsid { get => GetConfiguration(nameof(WiFiSsid)); set => SetConfiguration(nameof(WiFiSsid), value); }

        public string WiFiPassword { get => GetConfiguration(nameof(WiFiPassword)); set => SetConfiguration(nameof(WiFiPassword), value); }
    }
}
