using PriteDor.ViewModels;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Information
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WiFiConfigurationPage : ContentPage
    {
        public WiFiConfigurationViewModel ViewModel { get; private set; }

        /// <summary>
        /// Public field holding the store button; it is added to the shared toolbar list on
        /// appearing.
        /// </summary>
        public ToolbarItem ToolbarItemStoreConfiguration;
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;

        /// <summary>
        /// Copies the shared toolbar list into this page and keeps it in step with later changes to
        /// that list until the page disappears.
        /// </summary>
        public void InitToolbarMenu()
        {
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            ToolbarItems.Clear();
            foreach (var item in toolbarItemsViewModel.ToolbarItems)
                ToolbarItems.Add(item);

            // The one handler is subscribed here and removed in OnDisappearing.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged = (sender, e) =>
            {
                // Hidden pages skip the rebuild so they don't take over the visible page's
                // toolbar.
                if (IsVisible) // only change the menu items if it is the current page
                {
                    ToolbarItems.Clear();
                    foreach (var item in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(item);
                    }
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The item is added before InitToolbarMenu runs, so the initial copy already includes
            // it.
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemStoreConfiguration);
            ViewModel.IsLoaded = true;
            InitToolbarMenu();
        }

        /// <summary>
        /// Unlike the sibling pages, IsLoaded is not cleared here.
        /// </summary>
        protected override void OnDisappearing()
        {
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemStoreConfiguration);
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;
            base.OnDisappearing();
        }

        private void ToolbarItem_Clicked(object sender, System.EventArgs e)
        {
            // Passes true as the command parameter.
            ViewModel.StoreConfigurationCommand.Execute(true);
        }
    }
}
