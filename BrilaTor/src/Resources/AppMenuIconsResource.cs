/*
 * Exposes the start-menu button images as byte arrays. Each getter calls EmbeddedImages.Read with
 * the folder AppMenuIcons and its own property name, so that name must match the embedded file
 * name.
 */
namespace BrilaTor.Resources
{
    /// <summary>
    /// The images of the start menu's buttons (PNG).
    /// </summary>
    public static class AppMenuIconsResource
    {
        /// <summary>
        /// Every access reads the resource again; nothing is cached between calls.
        /// </summary>
        public static byte[] ButtonDecoderSoldera => EmbeddedImages.Read("AppMenuIcons", nameof(ButtonDecoderSoldera));

        public static byte[] ButtonDecoderSolderaSound => EmbeddedImages.Read("AppMenuIcons", nameof(ButtonDecoderSolderaSound));

        public static byte[] ButtonDecoderDefault => EmbeddedImages.Read("AppMenuIcons", nameof(ButtonDecoderDefault));

        public static byte[] ButtonOpen => EmbeddedImages.Read("AppMenuIcons", nameof(ButtonOpen));
    }
}
