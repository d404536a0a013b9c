/*
 * Loads PNG images embedded in the assembly in two ways: one image by folder and name through the
 * static Read, or a whole folder as a name-to-bytes enumeration through IResourceReader. Both
 * paths go through ReadResource, which copies the manifest stream into memory and returns the
 * bytes.
 */
using System.Collections;
using System.IO;
using System.Resources;

namespace BrilaTor.Resources
{
    /// <summary>
    /// Reads the images embedded in the library as "BrilaTor.Resources.&lt;folder&gt;.&lt;name&gt;.png".
    /// </summary>
    internal class EmbeddedImages : IResourceReader
    {
        private readonly string folder;

        public EmbeddedImages(string folder)
        {
            this.folder = folder;
        }

        public static byte[] Read(string folder, string name)
        {
            return ReadResource("BrilaTor.Resources." + folder + "." + name + ".png");
        }

        public IDictionaryEnumerator GetEnumerator()
        {
            var images = new Hashtable();
            var prefix = "BrilaTor.Resources." + folder + ".";
            foreach (var resource in typeof(EmbeddedImages).Assembly.GetManifestResourceNames())
            {
                if (resource.StartsWith(prefix) && resource.EndsWith(".png"))
                {
                    // Strips the prefix and the four characters of ".png". For example,
                    // BrilaTor.Resources.AppMenuIcons.ButtonOpen.png with the folder AppMenuIcons
                    // gives the key ButtonOpen.
                    images[resource.Substring(prefix.Length, resource.Length - prefix.Length - 4)] = ReadResource(resource);
                }
            }
            return images.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Close and Dispose do nothing, because each read opens and disposes its own stream.
        /// </summary>
        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private static byte[] ReadResource(string resource)
        {
            using (var stream = typeof(EmbeddedImages).Assembly.GetManifestResourceStream(resource))
            using (var memory = new MemoryStream())
            {
                stream.CopyTo(memory);
                return memory.ToArray();
            }
        }
    }
}
