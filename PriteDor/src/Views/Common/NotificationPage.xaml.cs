/*
 * Lists notifications and opens one when tapped. On appearing, the page adds its refresh item to
 * the shared toolbar list, sets IsLoaded and loads the items; on disappearing it undoes both.
 * Every change to the shared list is copied into this page's toolbar while the page is visible,
 * and this is how the refresh item appears.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationPage : ContentPage
    {
        public NotificationViewModel ViewModel { get; }
        public ToolbarItem ToolbarRefresh { get; }

        public NotificationPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new NotificationViewModel();
            ToolbarRefresh = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.refresh") };
            ToolbarRefresh.Clicked += ToolbarRefresh_Clicked;
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender, e) =>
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

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Adding to the shared list raises CollectionChanged, which copies the list, refresh
            // item included, into this page's toolbar.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarRefresh);
            ViewModel.IsLoaded = true;
            ViewModel.LoadItemsCommand.Execute(null);
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            // Removing the item keeps it off other pages that mirror the shared list.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarRefresh);
            base.OnDisappearing();
        }

        async void ListViewNotifications_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // This is a type test, so a cleared selection (null) opens nothing.
            if (e.SelectedItem is NotificationViewModel.NotificationItemViewModel)
            {
                await Navigation.PushAsync(new NotificationItemPage(e.SelectedItem as NotificationViewModel.NotificationItemViewModel));
            }
        }

        void ToolbarRefresh_Clicked(object sender, EventArgs e)
        {
            ViewModel.LoadItemsCommand.Execute(null);
        }
    }
}
