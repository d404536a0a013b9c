using System.Threading.Tasks;
using BrilaTor.Translation;
using Newtonsoft.Json;
using SQLite;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// The current firmware published for a firmware id; its image is downloaded from the
    /// product server on demand.
    /// </summary>
    public class SoftwareVersion
    {
        [PrimaryKey]
        public string FirmwareId { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// The release notes as stored: a JSON object of language and text.
        /// </summary>
        [JsonIgnore]
        public string ReleaseNotesText { get; set; }

        [Ignore]
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public TranslationDictionary ReleaseNotes
        {
            get
            {
                return string.IsNullOrEmpty(ReleaseNotesText) ? new TranslationDictionary() : JsonConvert.DeserializeObject<TranslationDictionary>(ReleaseNotesText);
            }
            set
            {
                ReleaseNotesText = JsonConvert.SerializeObject(value);
            }
        }

        /// <summary>
        /// Returns null when the firmware id is not in the database.
        /// </summary>
        public static async Task<SoftwareVersion> GetSoftwareVersion(string firmwareId)
        {
            return await App.Database.Table<SoftwareVersion>().Where(x => x.FirmwareId == firmwareId).FirstOrDefaultAsync();
        }

        /// <summary>
        /// Downloads the firmware image; throws when the server cannot deliver it.
        /// </summary>
        public async Task<byte[]> GetData()
        {
            return await ProductDatabase.GetBytes("firmware/" + System.Uri.EscapeDataString(FirmwareId));
        }
    }
}
