using System.Globalization;
using System.Resources;

namespace BrilaTor.Resources
{
    /// <summary>
    /// The pictures of the command stations (PNG), keyed by the station's class name.
    /// </summary>
    public static class CommandStationsResource
    {
        public static ResourceManager ResourceManager { get; } = new ImageResourceManager();

        public static byte[] SolderaSmartMeasureCar => EmbeddedImages.Read("CommandStations", nameof(SolderaSmartMeasureCar));

        private class ImageResourceManager : ResourceManager
        {
            private ResourceSet resourceSet;

            /// <summary>
            /// The pictures are the same in every language.
            /// </summary>
            public override ResourceSet GetResourceSet(CultureInfo culture, bool createIfNotExists, bool tryParents)
            {
                lock (this)
                {
                    if (resourceSet == null)
                    {
                        resourceSet = new ResourceSet(new EmbeddedImages("CommandStations"));
                    }
                    return resourceSet;
                }
            }
        }
    }
}
