/*
 * Reads a whole file into memory, checks the RIFF/WAVE tags and splits everything after them into
 * chunks, each with its four-letter header and its own copy of the payload. A chunk whose declared
 * size runs past the end of the data makes the whole read return null rather than a partial
 * result.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace BrilaTor.Files
{
    /// <summary>
    /// A RIFF/WAVE file split into its chunks ("fmt ", "data", ...).
    /// </summary>
    public class RiffWaveAudio
    {
        public Chunk[] Chunks { get; private set; }

        /// <summary>
        /// Reads the file; returns null when it is not a RIFF/WAVE file.
        /// </summary>
        public static async Task<RiffWaveAudio> CreateFromFile(string path)
        {
            byte[] data;
            using (var stream = File.OpenRead(path))
            {
                data = new byte[stream.Length];
                int read = 0;
                // ReadAsync may return fewer bytes than asked, so reading repeats until the buffer
                // is full; a zero return ends it early and leaves the rest of the buffer zero.
                while (read < data.Length)
                {
                    int n = await stream.ReadAsync(data, read, data.Length - read);
                    if (n == 0)
                    {
                        break;
                    }
                    read += n;
                }
            }
            // Bytes 4 to 7, the declared RIFF size, are not checked.
            if (data.Length < 12 || Encoding.ASCII.GetString(data, 0, 4) != "RIFF" || Encoding.ASCII.GetString(data, 8, 4) != "WAVE")
            {
                return null;
            }

            var chunks = new List<Chunk>();
            int position = 12;
            // A tail shorter than a chunk header (8 bytes) is ignored.
            while (position + 8 <= data.Length)
            {
                string header = Encoding.ASCII.GetString(data, position, 4);
                // BitConverter reads in the machine's byte order; size is a long so that a value
                // near uint.MaxValue compares without overflow.
                long size = BitConverter.ToUInt32(data, position + 4);
                position += 8;
                if (size > data.Length - position)
                {
                    return null;
                }
                var chunkData = new byte[size];
                Buffer.BlockCopy(data, position, chunkData, 0, (int)size);
                chunks.Add(new Chunk() { Header = header, Data = chunkData });
                // Chunks start on even offsets: an odd-sized chunk is followed by a pad byte.
                position += (int)size + (int)(size & 1);
            }
            return new RiffWaveAudio() { Chunks = chunks.ToArray() };
        }

        public class Chunk
        {
            public string Header { get; set; }

            public byte[] Data { get; set; }
        }
    }
}
