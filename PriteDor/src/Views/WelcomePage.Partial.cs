/*
 * Builds the full start page. A new WelcomeViewModel's changes refresh the notification item; the
 * settings and notification pages are pushed, and the information page opens modally. A handler
 * that copies the shared ToolbarItemsViewModel list into this page's toolbar while it is visible
 * is kept in toolbarItemsChanged. CreateFrame makes tappable picture-and-text tiles.
 */
using System;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using Xamarin.Forms;

namespace PriteDor.Views
{
    public partial class WelcomePage
    {
        public WelcomePage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new WelcomeViewModel();
            // Any property change, whatever its name, sets both text and icon on the main thread.
            // The item is created further down, so this needs no change to arrive before then.
            ViewModel.PropertyChanged += (sender, e) => Device.BeginInvokeOnMainThread(() =>
            {
                ToolbarItemNotification.Text = ViewModel.ToolbarItemNotificationText;
                ToolbarItemNotification.IconImageSource = ViewModel.ToolbarItemNotificationIcon;
            });

            ToolbarItemSettings = new ToolbarItem { Text = Translation.GetTranslation("toolbar.settings") };
            ToolbarItemSettings.Clicked += async (sender, e) => await Navigation.PushAsync(new Common.SettingsPage());
            // Starts with the translated caption and no icon until the first view model change
            // replaces both.
            ToolbarItemNotification = new ToolbarItem { Text = Translation.GetTranslation("toolbar.notification") };
            ToolbarItemNotification.Clicked += async (sender, e) => await Navigation.PushAsync(new Common.NotificationPage());
            ToolbarItemInformation = new ToolbarItem { Text = Translation.GetTranslation("toolbar.information") };
            ToolbarItemInformation.Clicked += async (sender, e) => await Navigation.PushModalAsync(new Common.Information.InfoMasterDetailPage());

            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The page follows the shared toolbar from appearing to disappearing.
            toolbarItemsChanged = (sender, e) =>
            {
                if (IsVisible)
                {
                    ToolbarItems.Clear();
                    foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(toolbarItem);
                    }
                }
            };
        }

        /// <summary>
        /// A tile: the picture above the text; tapping it calls the handler.
        /// </summary>
        private Frame CreateFrame(string text, ImageSource image, EventHandler tapped)
        {
            var tap = new TapGestureRecognizer();
            tap.Tapped += tapped;
            var frame = new Frame
            {
                Content = new StackLayout { Children = { new Image { Source = image, HeightRequest = 80 }, new Label { Text = text } } },
            };
            // The recognizer sits on the frame, so a tap on either the picture or the text fires
            // it.
            frame.GestureRecognizers.Add(tap);
            return frame;
        }
    }
}
