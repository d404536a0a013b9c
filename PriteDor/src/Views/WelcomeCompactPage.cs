/*
 * Start page that puts its four toolbar items into the shared ToolbarItemsViewModel collection
 * while it is shown, so pages that mirror that collection display them. Items are added on appear
 * only when no modal page is open, and removed on disappear. The click handlers open notification,
 * settings or information pages, or run the view model's ToggleApplicationMode command.
 * Notification icon and text changes from the view model are copied onto the notification toolbar
 * item.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;

[assembly: global::Xamarin.Forms.Xaml.XamlResourceIdAttribute("PriteDor.Views.WelcomeCompactPage.xaml", "Views/WelcomeCompactPage.xaml", typeof(global::PriteDor.Views.WelcomeCompactPage))]

namespace PriteDor.Views {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\WelcomeCompactPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class WelcomeCompactPage : global::Xamarin.Forms.ContentPage {
        /// <summary>
        /// The same instances go to Add and Remove on the shared collection, so these fields must
        /// not be reassigned while the page is shown.
        /// </summary>
        private Xamarin.Forms.ToolbarItem ToolbarItemSettings;
        private Xamarin.Forms.ToolbarItem ToolbarItemNotification;
        private Xamarin.Forms.ToolbarItem ToolbarItemInformation;
        private Xamarin.Forms.ToolbarItem ToolbarItemApplicationMode;

        public PriteDor.ViewModels.WelcomeCompactViewModel ViewModel {
            get;
            private set;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ContentPage page;

		protected override void OnAppearing()
		{
			base.OnAppearing();

            // While a modal page is open, for example the information page pushed modally below,
            // nothing is added and IsLoaded is left unchanged.
            if (Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack.Count == 0)
            {
                var toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();

                // The order of these Adds sets the toolbar order in the mirroring pages.
                toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemApplicationMode);
                toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemSettings);
                toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemNotification);
                toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemInformation);

                this.ViewModel.IsLoaded = true;
			}
		}
		protected override void OnDisappearing()
		{
            // Removal runs unconditionally; removing an item that was never added just returns
            // false.
            this.ViewModel.IsLoaded = false;
            var toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemApplicationMode);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemSettings);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemNotification);
            toolbarItemsViewModel.ToolbarItems.Remove(this.ToolbarItemInformation);
            base.OnDisappearing();
        }

        async void ToolbarItemNotification_Clicked(object sender, EventArgs e)
        {
			await Navigation.PushAsync(new PriteDor.Views.Common.NotificationPage());
        }

        async void ToolbarItemSettings_Clicked(object sender, EventArgs e)
        {
			await Navigation.PushAsync(new PriteDor.Views.Common.SettingsPage());
        }

        /// <summary>
        /// Opens the information page modally, which makes OnAppearing skip re-adding the items
        /// while it is open.
        /// </summary>
        async void ToolbarItemInformation_Clicked(object sender, EventArgs e)
        {
			await Navigation.PushModalAsync(new PriteDor.Views.Common.Information.InfoMasterDetailPage());
        }

        /// <summary>
        /// Tablet-style variant that pushes the same page onto the navigation stack instead of
        /// opening it modally.
        /// </summary>
        async void ToolbarItemInformationPad_Clicked(object sender, EventArgs e)
        {
			await Navigation.PushAsync(new PriteDor.Views.Common.Information.InfoMasterDetailPage());
        }

        void ToolbarItemApplicationMode_Clicked(object sender, EventArgs e)
        {
			this.ViewModel.ToggleApplicationMode.Execute(null);
        }

        /// <summary>
        /// Only the notification icon and text are handled, on the main thread; other property
        /// names are ignored.
        /// </summary>
        void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.ToolbarItemNotificationIcon):
                        this.ToolbarItemNotification.IconImageSource = this.ViewModel.ToolbarItemNotificationIcon;
                        break;
                    case nameof(ViewModel.ToolbarItemNotificationText):
                        this.ToolbarItemNotification.Text = this.ViewModel.ToolbarItemNotificationText;
                        break;
                }
            });
        }
    }
}
