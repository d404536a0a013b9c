/*
 * Backs the compact start screen. A command toggles the stored interface mode and re-announces it.
 * The notification toolbar item's icon and text follow the number of unread notifications, and
 * Notification_Refreshed recomputes both whenever Notification.NotificationUpdated fires and each
 * time the screen loads.
 */
using System;
using System.Windows.Input;
using BrilaTor.Files;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using PriteDor.Enums;
using PriteDor.Models;
using Xamarin.Forms;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// The compact start screen: the application mode and the notification button.
    /// </summary>
    public class WelcomeCompactViewModel : BaseViewModel
    {
        /// <summary>
        /// Starts in the no-unread state until the first refresh completes.
        /// </summary>
        private string toolbarItemNotificationText = Translation.GetTranslation("toolbar.notification");
        private string toolbarItemNotificationIcon = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Communication, "notifications_none");

        public WelcomeCompactViewModel()
        {
            Title = Translation.GetTranslation("info.welcome");
            ToggleApplicationMode = new Command(() =>
            {
                // Expert becomes Standard, and any other mode becomes Expert. The value lives in
                // Datastore, so ApplicationUserInterfaceMode has to be announced by hand.
                Datastore.ApplicationUserInterfaceMode = Datastore.ApplicationUserInterfaceMode == eUserInterfaceMode.Expert ? eUserInterfaceMode.Standard : eUserInterfaceMode.Expert;
                OnPropertyChanged(nameof(ApplicationUserInterfaceMode));
            });
            Notification.NotificationUpdated += Notification_Refreshed;
        }

        public ICommand ToggleApplicationMode { get; }

        public eUserInterfaceMode ApplicationUserInterfaceMode => Datastore.ApplicationUserInterfaceMode;

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                base.IsLoaded = value;
                if (value)
                {
                    // Refreshes on every load, so the badge is current even if no update event
                    // fired in the meantime.
                    Notification_Refreshed(null, EventArgs.Empty);
                }
            }
        }

        public string ToolbarItemNotificationText { get => toolbarItemNotificationText; set => SetProperty(ref toolbarItemNotificationText, value); }

        public string ToolbarItemNotificationIcon { get => toolbarItemNotificationIcon; set => SetProperty(ref toolbarItemNotificationIcon, value); }

        private async void Notification_Refreshed(object sender, EventArgs e)
        {
            // The handler is async void, so the icon and text change only after the unread list
            // arrives, and any exception is not returned to a caller.
            Notification[] notifications = await Notification.GetUnReadedNotifications();
            if (notifications.Length == 0)
            {
                ToolbarItemNotificationIcon = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Communication, "notifications_none");
                ToolbarItemNotificationText = Translation.GetTranslation("toolbar.notification");
            }
            else
            {
                ToolbarItemNotificationIcon = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Communication, "notifications_active");
                // Three unread notifications, for example, show the active icon with the text "- 3
                // -". None at all restores the default icon and the translated label.
                ToolbarItemNotificationText = $"- {notifications.Length} -";
            }
        }
    }
}
