/*
 * Hosts the information section as a master-detail page. Picking an entry in the master list
 * either builds a new detail page from the entry's type or opens the entry's link outside the app.
 * The CurrentPage setter installs the detail, wrapping it in a NavigationPage on Android. It also
 * subscribes one handler to the shared ToolbarItemsViewModel collection, which copies that
 * collection into the visible toolbar. OnAppearing and OnDisappearing add and remove that same
 * handler. Raising "CurrentPage" runs ViewModel_PropertyChanged, which copies the detail's title
 * into this page's title and keeps it following the detail's BaseViewModel Title.
 */
namespace PriteDor.Views.Common.Information
{
    using PriteDor.Models;
    using PriteDor.ViewModels;
    using System;
    using System.ComponentModel;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InfoMasterDetailPage : MasterDetailPage
    {
        /// <summary>
        /// Holds the one handler currently subscribed to the shared toolbar collection. The setter
        /// and the appearing and disappearing overrides use it to remove exactly that delegate
        /// before adding another, so the same page never receives copies twice.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;

        /// <summary>
        /// Setting this replaces the detail page, resyncs the toolbar on collection changes (one
        /// handler, for the page set last, while this page is shown) and raises "CurrentPage" so
        /// the window title follows the new page.
        /// </summary>
        public Page CurrentPage
        {
            get => Detail;
            set
            {
                // On Android the handler fills the NavigationPage wrapper's toolbar rather than
                // this master-detail page's own toolbar.
                if (Device.RuntimePlatform == Device.Android)
                {
                    var navPage = new NavigationPage(value);
                    var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                    // Each set replaces the handler of the page set before; the IsVisible check
                    // keeps hidden pages from taking the items.
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged = (sender1, e1) =>
                    {
                        if (navPage.IsVisible)
                        {
                            // Clearing and re-adding everything makes the toolbar mirror the whole
                            // shared collection after any kind of change, instead of applying only
                            // the single change described by e1.
                            navPage.ToolbarItems.Clear();
                            foreach (var toolbarItem in toolbarItemsViewModel.ToolbarItems)
                            {
                                navPage.ToolbarItems.Add(toolbarItem);
                            }
                        }
                    };
                    Detail = navPage;
                }
                else
                {
                    // On other platforms the page is set as the detail directly, and the items go
                    // into this master-detail page's own ToolbarItems.
                    Detail = value;
                    var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged = (sender1, e1) =>
                    {
                        if (IsVisible)
                        {
                            ToolbarItems.Clear();
                            foreach (var toolbarItem in toolbarItemsViewModel.ToolbarItems)
                            {
                                ToolbarItems.Add(toolbarItem);
                            }
                        }
                    };
                }

                // On UWP the title moves up to this page and is blanked on the detail, so only
                // this page carries it.
                if (Device.RuntimePlatform == Device.UWP)
                {
                    if (Detail is not null)
                    {
                        Title = Detail.Title;
                        Detail.Title = string.Empty;
                    }
                }
                // Raised by hand because the property has no backing field of its own;
                // ViewModel_PropertyChanged, subscribed in the constructor, reacts to it.
                OnPropertyChanged("CurrentPage");
            }
        }

        public InfoMasterDetailPage()
        {
            InitializeComponent();
            MasterPage.ListView.ItemSelected += ListView_ItemSelected;
            // Subscribed before the first CurrentPage assignment so that the starting page's title
            // is already picked up.
            PropertyChanged += ViewModel_PropertyChanged;
            // Starts on the page whose menu entry the master view model marks IsActive at
            // creation.
            CurrentPage = new AboutSolderaPage();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Restores the handler that OnDisappearing removed. Removing it first keeps it from
            // being added twice when the constructor's setter has already subscribed it.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged -= toolbarItemsChanged;
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += toolbarItemsChanged;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged -= toolbarItemsChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Passes this page's current Width and Height to the App's OnWindowSizeChanged.
        /// </summary>
        private void MasterDetailPage_SizeChanged(object sender, EventArgs e)
        {
            ((PriteDor.App)Application.Current).OnWindowSizeChanged(Width, Height);
        }

        private async void ListView_ItemSelected(System.Object sender, SelectedItemChangedEventArgs e)
        {
            // Selections that are not menu items end here. So does the null selection raised when
            // SelectedItem is reset at the end of this method.
            InfoMasterDetailPageMenuItem item = e.SelectedItem as InfoMasterDetailPageMenuItem;
            if (item == null)
                return;

            // A TargetType takes precedence over a TargetLink, and an item with neither is only
            // deselected.
            if (item.TargetType != null)
            {
                // Every entry's highlight is cleared first, so that only the chosen entry stays
                // marked.
                foreach (InfoMasterDetailPageMenuItem infoMasterDetailPageMenuItem in MasterPage.ListView.ItemsSource)
                {
                    infoMasterDetailPageMenuItem.IsActive = false;
                }
                // A fresh page is created on every selection, so state is not kept between visits.
                // The target type needs a public parameterless constructor for
                // Activator.CreateInstance.
                CurrentPage = (Page)Activator.CreateInstance(item.TargetType);
                item.IsActive = true;

                if (Device.RuntimePlatform == Device.Android)
                {
                    // Closes the flyout on Android once a page has been chosen.
                    IsPresented = false;
                }
            }
            else if (!string.IsNullOrEmpty(item.TargetLink))
            {
                // Launcher.TryOpenAsync is tried first. If it returns false or throws, including
                // on a URI that new Uri rejects, Device.OpenUri is tried instead. Exceptions from
                // both attempts are caught and dropped.
                bool isOpen = false;
                try
                {
                    isOpen = await Launcher.TryOpenAsync(new Uri(item.TargetLink));
                }
                catch (Exception ex)
                {
                }
                if (!isOpen)
                {
                    try
                    {

                        Device.OpenUri(new Uri(item.TargetLink));
                        isOpen = true;
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            // Clearing the selection lets the same entry be tapped again.
            MasterPage.ListView.SelectedItem = null;
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage")
            {
                if (Detail is not null)
                {
                    Title = Detail.Title;
                    if (Device.RuntimePlatform == Device.UWP)
                        Detail.Title = string.Empty;
                    // Each CurrentPage change attaches a new handler to the detail's view model.
                    // The handler reads Detail when the event fires, so it uses whichever page is
                    // the detail at that moment.
                    if (Detail.BindingContext is BaseViewModel)
                    {
                        (Detail.BindingContext as BaseViewModel).PropertyChanged += (sender1, e1) =>
                        {
                            if (e1.PropertyName.Equals("Title"))
                            {
                                Title = (Detail.BindingContext as BaseViewModel).Title;
                            }
                        };
                    }
                }
            }
        }
    }
}
