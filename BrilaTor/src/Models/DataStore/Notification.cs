using System;
using System.Threading.Tasks;
using SQLite;

namespace BrilaTor.Models.DataStore
{
    /// <summary>
    /// A message from the product server to the user.
    /// </summary>
    public class Notification
    {
        /// <summary>
        /// Raised when the notifications have been fetched anew.
        /// </summary>
        public static event EventHandler NotificationUpdated;

        [PrimaryKey]
        public int Id { get; set; }

        public string Title { get; set; }

        public string Message { get; set; }

        public bool IsReaded { get; set; }

        public static async Task<Notification[]> GetUnReadedNotifications()
        {
            return (await App.Database.Table<Notification>().Where(x => !x.IsReaded).ToListAsync()).ToArray();
        }

        internal static void OnNotificationUpdated()
        {
            NotificationUpdated?.Invoke(null, System.EventArgs.Empty);
        }
    }
}
