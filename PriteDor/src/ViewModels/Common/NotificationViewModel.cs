/*
 * Reads all notifications from the database, highest Id first, into a bound list, and wraps each
 * in an item whose showing marks it read and saves the change. Loading is started by
 * LoadItemsCommand and may run again; each run replaces the whole list.
 */
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Common
{
    /// <summary>
    /// The notifications in the product database, newest first.
    /// </summary>
    public class NotificationViewModel : BaseViewModel
    {
        public NotificationViewModel()
        {
            Title = Translation.GetTranslation("toolbar.notification");
            LoadItemsCommand = new Command(async () => await LoadItems());
        }

        public ObservableCollection<NotificationItemViewModel> Notifications { get; } = new ObservableCollection<NotificationItemViewModel>();

        public ICommand LoadItemsCommand { get; }

        private async Task LoadItems()
        {
            // The query runs asynchronously; the list is then rebuilt on the main thread, cleared
            // first so a reload does not duplicate rows.
            var notifications = await BrilaTor.Models.App.Database.Table<Notification>().OrderByDescending(x => x.Id).ToListAsync();
            Device.BeginInvokeOnMainThread(() =>
            {
                Notifications.Clear();
                foreach (var notification in notifications)
                {
                    Notifications.Add(new NotificationItemViewModel(notification));
                }
            });
        }

        /// <summary>
        /// One notification; reading it marks it read.
        /// </summary>
        public class NotificationItemViewModel : BaseViewModel
        {
            public NotificationItemViewModel(Notification notification)
            {
                Notification = notification;
                Title = notification.Title;
            }

            public Notification Notification { get; }

            public string Message => Notification.Message;

            public override bool IsLoaded
            {
                get => base.IsLoaded;
                set
                {
                    base.IsLoaded = value;
                    // Only an unread notification is written, so showing it again costs no
                    // database write; the update is started, not awaited, so the setter returns at
                    // once.
                    if (value && !Notification.IsReaded)
                    {
                        Notification.IsReaded = true;
                        BrilaTor.Models.App.Database.UpdateAsync(Notification);
                    }
                }
            }
        }
    }
}
