/*
 * SQLite table row for a manufacturer, with a lookup returning the row for an id or null when none
 * exists.
 */
using System.Threading.Tasks;
using SQLite;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// A decoder manufacturer by its NMRA id (CV8).
    /// </summary>
    public class NmraManufacturer
    {
        /// <summary>
        /// As primary key, Id is unique in the table.
        /// </summary>
        [PrimaryKey]
        public int Id { get; set; }

        public string Name { get; set; }

        public string Country { get; set; }

        public static async Task<NmraManufacturer> GetNmraManufacturer(int id)
        {
            return await App.Database.Table<NmraManufacturer>().Where(x => x.Id == id).FirstOrDefaultAsync();
        }
    }
}
