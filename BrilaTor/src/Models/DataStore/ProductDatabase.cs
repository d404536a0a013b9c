/*
 * Creates the product tables and refreshes them from the product server. The rows for the four
 * tables are fetched as JSON lists one after another, and only when all of them have arrived are
 * the tables emptied and refilled in one transaction. Every request builds its URL from the
 * current setting, so a changed address takes effect on the next call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using Newtonsoft.Json;
using SQLite;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// The product database's tables and their update from the product server, whose address
    /// is the setting "ProductServerAddress" (an http URL).
    /// </summary>
    public static class ProductDatabase
    {
        public const string ServerAddressSetting = "ProductServerAddress";

        /// <summary>
        /// One client serves every request; its timeout surfaces as TaskCanceledException, which
        /// Update catches.
        /// </summary>
        private static readonly HttpClient httpClient = new HttpClient() { Timeout = TimeSpan.FromSeconds(20) };

        internal static void CreateTables(SQLiteAsyncConnection connection)
        {
            // Blocks until all four tables exist.
            connection.CreateTablesAsync(CreateFlags.None, typeof(DecoderModel), typeof(NmraManufacturer), typeof(SoftwareVersion), typeof(Notification)).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Fetches all rows from the product server and replaces the tables with them, reporting
        /// progress. Returns false when the server cannot be reached, its address is no usable
        /// URL or it answers with an error; the tables are then left as they were and
        /// progressState.Message tells why.
        /// </summary>
        public static async Task<bool> Update(IProgressState progressState = null)
        {
            var message = BrilaTor.Translation.Translation.GetTranslation("process.updatingDatabase");
            // Progress climbs in fifths: 0 here, 0.2 to 0.8 after each fetch, and 1 on success.
            Report(progressState, message, 0D);
            try
            {
                // Everything is fetched before any table changes, so a failed fetch leaves the
                // stored data untouched.
                var decoderModels = await GetRows<DecoderModel>("decodermodels");
                Report(progressState, message, 0.2D);
                var manufacturers = await GetRows<NmraManufacturer>("nmramanufacturers");
                Report(progressState, message, 0.4D);
                var softwareVersions = await GetRows<SoftwareVersion>("softwareversions");
                Report(progressState, message, 0.6D);
                var notifications = await GetRows<Notification>("notifications");
                Report(progressState, message, 0.8D);

                // sqlite-net rolls the transaction back when a statement throws; that database
                // error is not in the filter below and reaches the caller.
                await App.Database.RunInTransactionAsync(connection =>
                {
                    connection.DeleteAll<DecoderModel>();
                    connection.InsertAll(decoderModels);
                    connection.DeleteAll<NmraManufacturer>();
                    connection.InsertAll(manufacturers);
                    connection.DeleteAll<SoftwareVersion>();
                    connection.InsertAll(softwareVersions);
                    // A notification read stays read; a new one comes in unread.
                    var read = connection.Table<Notification>().Where(notification => notification.IsReaded).Select(notification => notification.Id).ToList();
                    notifications.ForEach(notification => notification.IsReaded = read.Contains(notification.Id));
                    connection.DeleteAll<Notification>();
                    connection.InsertAll(notifications);
                });
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException || e is InvalidOperationException || e is JsonException || e is NotSupportedException || e is UriFormatException)
            {
                // Progress stays where the failure happened, for example 0.4 when the third fetch
                // fails.
                Report(progressState, string.Format(BrilaTor.Translation.Translation.GetTranslation("error.productServerUnreachable"), e.Message), progressState?.Progress ?? 0D);
                return false;
            }
            Report(progressState, message, 1D);
            // Listeners are told only after a successful update.
            Notification.OnNotificationUpdated();
            return true;
        }

        internal static async Task<byte[]> GetBytes(string path)
        {
            using (var response = await httpClient.GetAsync(GetUri(path)))
            {
                response.EnsureSuccessStatusCode();
                return await response.Content.ReadAsByteArrayAsync();
            }
        }

        internal static async Task Post(string path, object data)
        {
            // The object is sent as a UTF-8 JSON body; the response body is ignored.
            using (var content = new StringContent(JsonConvert.SerializeObject(data), Encoding.UTF8, "application/json"))
            using (var response = await httpClient.PostAsync(GetUri(path), content))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        private static async Task<List<T>> GetRows<T>(string path)
        {
            var json = Encoding.UTF8.GetString(await GetBytes(path));
            // A JSON null body gives an empty list, so that table is emptied instead of the update
            // failing.
            return JsonConvert.DeserializeObject<List<T>>(json) ?? new List<T>();
        }

        private static Uri GetUri(string path)
        {
            var address = App.GetSetting(ServerAddressSetting);
            if (string.IsNullOrEmpty(address))
            {
                throw new InvalidOperationException("No product server address is set.");
            }
            // Ending the base with exactly one slash keeps its last segment, so path is appended
            // instead of replacing that segment.
            return new Uri(new Uri(address.TrimEnd('/') + "/"), path);
        }

        private static void Report(IProgressState progressState, string message, double progress)
        {
            // Without a progress state, reporting does nothing.
            if (progressState != null)
            {
                progressState.Message = message;
                progressState.Progress = progress;
            }
        }
    }
}
