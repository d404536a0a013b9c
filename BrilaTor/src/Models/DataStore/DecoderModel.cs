using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// A decoder model of the product database, keyed by the 8-hex-digit manufacturer (CV257 to
    /// CV260) and product (CV261 to CV264) codes.
    /// </summary>
    public class DecoderModel
    {
        public string Manufacturer { get; set; }

        public string Model { get; set; }

        public string Name { get; set; }

        public string Class { get; set; }

        public string Socket { get; set; }

        public string FirmwareId { get; set; }

        /// <summary>
        /// Product code of the same decoder with a sound module fitted.
        /// </summary>
        public string ModelAsSound { get; set; }

        public bool HasFeatureSolderaSound { get; set; }

        public static async Task<DecoderModel> GetDecoderModel(string manufacturer, string model)
        {
            return await App.Database.Table<DecoderModel>().Where(x => x.Manufacturer == manufacturer && x.Model == model).FirstOrDefaultAsync();
        }

        public static async Task<IEnumerable<DecoderModel>> GetDecoderModels()
        {
            return await App.Database.Table<DecoderModel>().ToListAsync();
        }
    }
}
