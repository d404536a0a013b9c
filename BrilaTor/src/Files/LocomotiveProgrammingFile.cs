using System.Collections.Generic;
using System.IO;
using System.Text;
using BrilaTor.Enums;
using BrilaTor.Interfaces.Decoder;
using BrilaTor.Models.Abstracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BrilaTor.Files
{
    /// <summary>
    /// A locomotive programming (project) file: the decoder it is meant for, its settings by name,
    /// its outputs, function keys, function mappings, sound files and sound slots. Stored as JSON.
    /// </summary>
    public class LocomotiveProgrammingFile
    {
        public eDecoderModel DecoderType { get; set; }

        public eConnectorPlug ConnectorPlug { get; set; }

        public int? DecoderSerial { get; set; }

        /// <summary>
        /// Project settings by their property name.
        /// </summary>
        public Dictionary<string, JToken> Settings { get; set; } = new Dictionary<string, JToken>();

        public List<Connector> Connectors { get; set; } = new List<Connector>();

        public List<FunctionKey> FunctionKeys { get; set; } = new List<FunctionKey>();

        public List<Mapping> Mappings { get; set; } = new List<Mapping>();

        public List<Soundfile> Soundfiles { get; set; } = new List<Soundfile>();

        public Dictionary<byte, Soundslot> Soundslots { get; set; } = new Dictionary<byte, Soundslot>();

        /// <summary>
        /// Function keys the loco processor inverts, by key number.
        /// </summary>
        public Dictionary<byte, bool> LocoProcessorInvertedFunctionKeys { get; set; } = new Dictionary<byte, bool>();

        /// <summary>
        /// Reads a file; null when the stream holds no project file.
        /// </summary>
        public static LocomotiveProgrammingFile LoadFromStream(Stream stream)
        {
            try
            {
                using (var reader = new JsonTextReader(new StreamReader(stream, Encoding.UTF8, true, 4096, true)))
                {
                    return JsonSerializer.CreateDefault().Deserialize<LocomotiveProgrammingFile>(reader);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public byte[] Save()
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)))
                {
                    JsonSerializer.CreateDefault().Serialize(writer, this);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// One output with its settings by property name.
        /// </summary>
        public class Connector
        {
            public eConnectorName Name { get; set; }

            public Dictionary<string, JToken> Settings { get; set; } = new Dictionary<string, JToken>();
        }

        /// <summary>
        /// One function key with its settings by property name.
        /// </summary>
        public class FunctionKey
        {
            public byte Number { get; set; }

            public Dictionary<string, JToken> Settings { get; set; } = new Dictionary<string, JToken>();
        }

        /// <summary>
        /// One function mapping: keys by number, outputs by name, sound slots by id; a null
        /// Direction or Driving is no condition, true is forward or driving.
        /// </summary>
        public class Mapping
        {
            public Translation.TranslationDictionary Name { get; set; } = new Translation.TranslationDictionary();

            public List<byte> Ons { get; set; } = new List<byte>();

            public List<byte> Offs { get; set; } = new List<byte>();

            public List<eConnectorName> OutsPhysical { get; set; } = new List<eConnectorName>();

            public List<eConnectorName> OutsLogical { get; set; } = new List<eConnectorName>();

            public List<byte> OutsSound { get; set; } = new List<byte>();

            public bool? Direction { get; set; }

            public bool? Driving { get; set; }
        }

        public class Soundfile
        {
            public byte Id { get; set; }

            public string Name { get; set; }

            public byte[] Data { get; set; }
        }

        /// <summary>
        /// A sound slot: its name and the ids of the sound files it plays.
        /// </summary>
        public class Soundslot : iSoundSlot
        {
            public byte Id { get; set; }

            public string Name { get; set; }

            public List<byte> Soundfiles { get; set; } = new List<byte>();

            /// <summary>
            /// A copy of this slot for the decoder.
            /// </summary>
            public iSoundSlot ToSoundslot(ISoundDecoder decoder)
            {
                return new Soundslot { Id = Id, Name = Name, Soundfiles = new List<byte>(Soundfiles) };
            }
        }
    }
}
