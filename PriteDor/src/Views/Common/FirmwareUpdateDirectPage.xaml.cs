/*
 * Page for direct firmware updates that ties a refresh toolbar item and a loaded flag to its own
 * visibility. On appearing it adds ToolbarRefresh to the shared toolbar collection and sets the
 * view model's IsLoaded, and on disappearing it undoes both. A refresh click runs the view model's
 * refresh command. Selecting a notification item in the list opens its detail page.
 */
using PriteDor.ViewModels;
using PriteDor.ViewModels.Common;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FirmwareUpdateDirectPage : ContentPage
    {        
        public FirmwareUpdateDirectViewModel ViewModel { get; }
        public ToolbarItem ToolbarRefresh { get; private set; }       

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The toolbar collection comes from a shared instance, so the item must be removed on
            // disappearing or it would stay visible on other pages.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarRefresh);

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarRefresh);
                      
            base.OnDisappearing();
        }

        async void ListViewNotifications_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Selections of any other type are ignored.
            if (e.SelectedItem is NotificationViewModel.NotificationItemViewModel)
            {                
                await Navigation.PushAsync(new NotificationItemPage(e.SelectedItem as NotificationViewModel.NotificationItemViewModel));
            }
        }

        void ToolbarRefresh_Clicked(object sender, EventArgs e)
        {
            // The page itself is passed as the command parameter.
            ViewModel.RefreshFirmwareUpdatesCommand.Execute(this);
        }
    }
}
