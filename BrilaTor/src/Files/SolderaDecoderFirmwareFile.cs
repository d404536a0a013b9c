using System;
using System.Text;

namespace BrilaTor.Files
{
    /// <summary>
    /// A decoder firmware image as published: the ASCII mark "SDFW", the image length as a
    /// 32-bit little-endian number, then the image.
    /// </summary>
    public class SolderaDecoderFirmwareFile
    {
        public const string Mark = "SDFW";

        public byte[] FileData { get; private set; }

        /// <summary>
        /// Returns null when the data is not such a file.
        /// </summary>
        public static SolderaDecoderFirmwareFile Load(byte[] data)
        {
            if (data == null || data.Length < 8 || Encoding.ASCII.GetString(data, 0, 4) != Mark)
            {
                return null;
            }
            uint length = BitConverter.ToUInt32(data, 4);
            if (length != data.Length - 8)
            {
                return null;
            }
            var fileData = new byte[length];
            Buffer.BlockCopy(data, 8, fileData, 0, fileData.Length);
            return new SolderaDecoderFirmwareFile() { FileData = fileData };
        }
    }
}
