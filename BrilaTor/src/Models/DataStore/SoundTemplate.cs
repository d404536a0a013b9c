using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// A sound template of the product server's catalogue; its sound, a WAV file at 22050 Hz,
    /// 16-bit, mono, is downloaded on demand.
    /// </summary>
    public class SoundTemplate
    {
        public string Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The catalogue; throws when the server cannot deliver it.
        /// </summary>
        public static async Task<List<SoundTemplate>> GetSoundTemplates()
        {
            return JsonConvert.DeserializeObject<List<SoundTemplate>>(Encoding.UTF8.GetString(await ProductDatabase.GetBytes("soundtemplates"))) ?? new List<SoundTemplate>();
        }

        public Task<byte[]> GetData()
        {
            return ProductDatabase.GetBytes("soundtemplates/" + Uri.EscapeDataString(Id));
        }
    }
}
