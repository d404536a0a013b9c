using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// An event reported to the product server, e.g. "app.crash".
    /// </summary>
    public class Telemetry
    {
        public string Name { get; set; }

        public DateTime Date { get; set; }

        public Dictionary<string, string> Fields { get; set; }

        /// <summary>
        /// Sends the entry in the background; an entry that cannot be sent is dropped, so the
        /// caller (often an error handler) never sees an exception.
        /// </summary>
        public static void CreateEntry(string name, Dictionary<string, string> fields)
        {
            var entry = new Telemetry() { Name = name, Date = DateTime.UtcNow, Fields = fields };
            Task.Run(async () =>
            {
                try
                {
                    await ProductDatabase.Post("telemetry", entry);
                }
                catch (Exception)
                {
                }
            });
        }
    }
}
