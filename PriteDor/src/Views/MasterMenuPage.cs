/*
 * Runs the side menu of a master/detail layout: menu items and the page title bind to a
 * MasterViewModel, and the search bar and result list bind to a separate SearchViewModel. Any
 * property change on the search model sets the master model's SearchResultNotVisible to the
 * inverse of SearchResultVisible. While the page is shown, its toolbar mirrors the shared
 * ToolbarItemsViewModel collection, and IsLoaded tracks visibility. Choosing a menu item builds
 * its page under a loading HUD and makes it the CurrentPage. Choosing a search result replaces the
 * current navigation page with a new MasterPage.
 */
using System;
using System.CodeDom.Compiler;
using Xamarin.Forms;
using PriteDor.ViewModels;

[assembly: global::Xamarin.Forms.Xaml.XamlResourceIdAttribute("PriteDor.Views.MasterMenuPage.xaml", "Views/MasterMenuPage.xaml", typeof(global::PriteDor.Views.MasterMenuPage))]

namespace PriteDor.Views {
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute("Views\\MasterMenuPage.xaml")]
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class MasterMenuPage : global::Xamarin.Forms.ContentPage {
        /// <summary>
        /// Created by the constructor. It backs only the search bar and the result list, not the
        /// page itself.
        /// </summary>
        public global::PriteDor.ViewModels.SearchViewModel SearchViewModel {
            get;
            private set;
        }

        public global::PriteDor.ViewModels.MasterViewModel ViewModel {
            get;
            private set;
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.SearchBar SearchBarSearchTerm;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::Xamarin.Forms.ListView ListViewSearchResult;

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        public global::Xamarin.Forms.ListView ItemsListView;

		public MasterMenuPage (PriteDor.ViewModels.MasterViewModel viewModel)
		{
			this.InitializeComponent ();

            SearchViewModel = new PriteDor.ViewModels.SearchViewModel();

            // The page's own bindings, including Title below, resolve against the master view
            // model.
            this.BindingContext = this.ViewModel = viewModel;

            // These two controls get their own binding context, so their bindings read from
            // SearchViewModel instead of the page's context.
            SearchBarSearchTerm.BindingContext = SearchViewModel;
            ListViewSearchResult.BindingContext = SearchViewModel;

            // Fires on every property change, not only SearchResultVisible, and recomputes the
            // flag each time.
            SearchViewModel.PropertyChanged += (sender, e) =>
            {
                ViewModel.SearchResultNotVisible = !SearchViewModel.SearchResultVisible;
            };
            
            this.SetBinding(MasterMenuPage.TitleProperty, "Title");
        }

        /// <summary>
        /// Ignores the event arguments and rebuilds the whole toolbar from the singleton on the
        /// main thread. The Contains check adds each item once even if the source holds duplicates.
        /// When the page is not visible, nothing changes.
        /// </summary>
        void ToolbarItems_CollectionChanged(System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                if (this.IsVisible)
                {
                    this.ToolbarItems.Clear();

                    foreach (ToolbarItem ti in PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems)
                    {
                        if (!this.ToolbarItems.Contains(ti))
                            this.ToolbarItems.Add(ti);
                    }
                }
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Syncs the toolbar once before subscribing; otherwise it would stay empty until the
            // shared collection next changed.
            ToolbarItems_CollectionChanged(this, new System.Collections.Specialized.NotifyCollectionChangedEventArgs(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += ToolbarItems_CollectionChanged;
            this.ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            // Unsubscribing here, paired with the subscription in OnAppearing, stops a hidden page
            // from rewriting its toolbar and keeps handlers from piling up across visits.
            this.ViewModel.IsLoaded = false;
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= ToolbarItems_CollectionChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Search results that are not LeftMenuItem are ignored.
        /// </summary>
        private async void ListViewSearchResult_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as PriteDor.Models.LeftMenuItem;
            if (item == null)
                return;

            BrilaTor.Models.App.OnShowHud(this, new BrilaTor.EventArgs.ShowHudEventArgs()
            {
                HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.Indeterminate,
                Message = BrilaTor.Translation.Translation.GetTranslation("process.loading"),
            });

            Page page = null;
            // The new MasterPage and its view model are built on a worker thread while the HUD is
            // showing.
            await System.Threading.Tasks.Task.Run(() =>
            {
                page = new MasterPage(new ViewModels.MasterViewModel(ViewModel.CurrentObject, item.Main, item));
            });

            // Replaces the top page instead of pushing on top of it. For example, the stack [A, B]
            // becomes [A, new, B] after the insert, then [A, new] after the pop.
            var pages = Navigation.NavigationStack;
            Navigation.InsertPageBefore(page, pages[pages.Count - 1]);
            await Navigation.PopAsync();

            // Removed only after the pop has finished.
            BrilaTor.Models.App.OnRemoveHud(this, new System.EventArgs());
        }
        
        async void OnItemSelected(object sender, SelectedItemChangedEventArgs args)
        {
            var item = args.SelectedItem as PriteDor.Models.LeftMenuItem;
            if (item == null)
                return;

            // Items with neither a Task nor a Destination do nothing.
            if (item.Task == null && item.Destination == null)
                return;

            // The expert question is asked until the user confirms once. The answer is stored on
            // App, so after a confirmation it is never asked again, and a refusal cancels this
            // navigation only.
            if (item.IsExpert)
            {
                if (!((App)App.Current).IsRealExpert)
                {
                    bool result = await DisplayAlert(BrilaTor.Translation.Translation.GetTranslation("dialog.realExpertTitle"), BrilaTor.Translation.Translation.GetTranslation("dialog.realExpertQuestion"), BrilaTor.Translation.Translation.GetTranslation("dialog.next"), BrilaTor.Translation.Translation.GetTranslation("dialog.cancel"));
                    ((App)App.Current).IsRealExpert = result;
                }
                if (!((App)App.Current).IsRealExpert)
                    return;
            }

            BrilaTor.Models.App.OnShowHud(this, new BrilaTor.EventArgs.ShowHudEventArgs()
            {
                HudType = BrilaTor.EventArgs.ShowHudEventArgs.eHudType.Indeterminate,
                Message = BrilaTor.Translation.Translation.GetTranslation("process.loading"),
            });

            ContentPage page = null;
            System.Threading.CancellationTokenSource cts = new System.Threading.CancellationTokenSource();
            // The worker marks only the chosen item active, on the main thread as the menu shows
            // it, and builds the page; any exception leaves page null, so the current page stays
            // unchanged. Cancel is the completion signal for the wait below.
            _ = System.Threading.Tasks.Task.Run(() =>
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    foreach (object menuItem in ViewModel.LeftMenuItems)
                    {
                        if (menuItem is PriteDor.Models.LeftMenuItem)
                            (menuItem as PriteDor.Models.LeftMenuItem).IsActive = (menuItem == item);
                    }
                });

                try
                {
                    if (item.Task != null)
                    {
                        page = item.Task();
                    }
                    else if (item.Destination != null)
                    {
                        // Destination is built with Parameters as constructor arguments. A type
                        // that is not a ContentPage fails the cast, the exception is swallowed,
                        // and page stays null.
                        page = (ContentPage)Activator.CreateInstance(item.Destination, item.Parameters);
                    }
                }
                catch (Exception)
                { }

                cts.Cancel();
            });

            // After a 100 ms delay, WaitAny blocks the calling thread until the worker calls
            // cts.Cancel.
            await System.Threading.Tasks.Task.Delay(100);
            System.Threading.WaitHandle.WaitAny(new[] { cts.Token.WaitHandle });

            // Only a successfully built page replaces the current one, but the HUD is removed
            // either way.
            if (page != null)
                ViewModel.CurrentPage = page;
            BrilaTor.Models.App.OnRemoveHud(this, new System.EventArgs());
            
            // On Android only, the flyout is closed by setting IsPresented on the parent, which
            // must be a MasterPage for the cast to succeed.
            if (Device.RuntimePlatform == "Android")
                ((PriteDor.Views.MasterPage)Parent).IsPresented = false;
        }

        /// <summary>
        /// Off Android, with exactly two pages on the main navigation stack, pressing back
        /// disconnects the command station. That is either the current object itself or the one
        /// reached through a BaseDecoder's Decoder.Car. The base result is always returned.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (Device.RuntimePlatform != "Android")
            {
                if (Application.Current.MainPage.Navigation.NavigationStack.Count == 2)
                {
                    if (ViewModel.CurrentObject is PriteDor.Interfaces.CommandStation.ICommandStation)
                        (ViewModel.CurrentObject as PriteDor.Interfaces.CommandStation.ICommandStation).Disconnect();
                    if (ViewModel.CurrentObject is PriteDor.Models.Implementions.BaseDecoder)
                        (ViewModel.CurrentObject as PriteDor.Models.Implementions.BaseDecoder).Decoder.Car.CommandStation.Disconnect();
                }
            }

            return base.OnBackButtonPressed();
        }
    }
}
