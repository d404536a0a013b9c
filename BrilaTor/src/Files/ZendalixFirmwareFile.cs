using System;
using System.IO;
using System.Text;

namespace BrilaTor.Files
{
    /// <summary>
    /// A decoder firmware image as published for the older decoders: the ASCII mark "ZXFW", the
    /// image length as a 32-bit little-endian number, then the image.
    /// </summary>
    public class ZendalixFirmwareFile
    {
        public const string Mark = "ZXFW";

        public byte[] FirmwareData { get; private set; }

        /// <summary>
        /// Throws InvalidDataException when the data is not such a file.
        /// </summary>
        public static ZendalixFirmwareFile Load(byte[] data)
        {
            if (data == null || data.Length < 8 || Encoding.ASCII.GetString(data, 0, 4) != Mark)
            {
                throw new InvalidDataException("Not a firmware file.");
            }
            uint length = BitConverter.ToUInt32(data, 4);
            if (length != data.Length - 8)
            {
                throw new InvalidDataException("The firmware file is cut short or too long.");
            }
            var firmwareData = new byte[length];
            Buffer.BlockCopy(data, 8, firmwareData, 0, firmwareData.Length);
            return new ZendalixFirmwareFile() { FirmwareData = firmwareData };
        }
    }
}
