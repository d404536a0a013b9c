/*
 * Runs a database update when the page is first shown, then uses the toolbar to offer a retry
 * (Refresh) and, when allowed, a Next step that replaces the app's main page. Items go into the
 * list from ToolbarItemsViewModel.GetInstance(), and a collection-changed handler attached only
 * between OnAppearing and OnDisappearing copies that list into this page's toolbar. Changes to the
 * view model's IsRunning decide which items are listed. updateProcessCalled makes OnAppearing
 * start the update only on the first appearance.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Common;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdatingDatabasePage : ContentPage
    {
        public UpdatingDatabaseViewModel ViewModel { get; }
        public ToolbarItem ToolbarItemNext { get; private set; }
        public ToolbarItem ToolbarItemRefresh { get; private set; }
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;





        /// <summary>
        /// False until the first OnAppearing completes; later appearances then skip starting a new
        /// update.
        /// </summary>
        private bool updateProcessCalled;

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += toolbarItemsChanged;
            ViewModel.IsLoaded = true;

            // On the first appearance Refresh is not added here; it is added by the IsRunning
            // handler once the update stops.
            if (this.updateProcessCalled == false)
            {
                this.ViewModel.StartUpdateCommand.Execute(null);
            }
            else
            {
                if (ViewModel.IsRunning == false)
                {
                    // ToolbarItems
                    ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();
                    // Remove before Add keeps a single Refresh entry. Only Refresh is restored on
                    // a return visit; Next, which OnDisappearing removed, is not re-added here.
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
                    toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);
                }
            }

            // Set after the branch so that the first call still takes the start path.
            this.updateProcessCalled = true;
        }





        protected override void OnDisappearing()
        {
            // ToolbarItems
            ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();
            // Removed while the handler is still attached, so the page toolbar is emptied of them
            // before the handler is detached.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNext);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;

            ViewModel.IsLoaded = false;

            base.OnDisappearing();
        }





        public UpdatingDatabasePage()
        {
            InitializeComponent();
            this.ViewModel = this.BindingContext as UpdatingDatabaseViewModel;
            ToolbarItemNext = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.next") };
            ToolbarItemRefresh = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.refresh") };



            // ToolbarItems
            ViewModels.ToolbarItemsViewModel toolbarItemsViewModel = ViewModels.ToolbarItemsViewModel.GetInstance();

            // Unlike the settings page, the rebuild is posted to the main thread, since the view
            // model's changes may come from a worker thread; it is kept while the page is shown.
            toolbarItemsChanged = delegate (System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e) { if (this.IsVisible) { Device.BeginInvokeOnMainThread(async () => { this.ToolbarItems.Clear(); foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems) { this.ToolbarItems.Add(toolbarItem); }; }); }; };





            ToolbarItemNext.Clicked += delegate (object sender1, EventArgs e1)
            {
                // The Command action takes no parameter, so the true passed to Execute is ignored.
                // ApplicationShowSettings picks the target, SettingsPage when true and WelcomePage
                // otherwise, and each is wrapped in a new NavigationPage that replaces the whole
                // main page.
                var command = new Command(() =>
                {
                    if (Models.Datastore.ApplicationShowSettings == true)
                    {
                        Application.Current.MainPage = new NavigationPage(new SettingsPage());
                    }
                    else
                    {
                        Application.Current.MainPage = new NavigationPage(new WelcomePage());
                    }
                });
                command.Execute(true);
            };





            ToolbarItemRefresh.Clicked += delegate (object sender1, EventArgs e1)
            {
                // Reruns the same start command used on the first appearance.
                ViewModel.StartUpdateCommand.Execute(null);
            };





            this.ViewModel.PropertyChanged += async delegate (Object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (e.PropertyName == nameof(ViewModel.IsRunning))
                {
                    // Both items are dropped on every IsRunning change, so neither is listed while
                    // running, and re-adding after a stop cannot create duplicates.
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNext);
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
                    if (ViewModel.IsRunning == false)
                    {
                        toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);
                        if (ViewModel.IsFinished == true)
                        {
                            // Next is added only when this page is the sole page on the navigation
                            // stack and no modal page is open.
                            if (Application.Current.MainPage.Navigation.NavigationStack.Count == 1 && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                            {
                                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNext);
                            }
                        }
                        else if (ViewModel.IsError == true)
                        {
                            // After an error, Next is still offered if a manufacturer lookup with
                            // 162 returns an entry. Because of the await, this Add can happen
                            // after the handler has already returned to whoever raised
                            // PropertyChanged.
                            if (await BrilaTor.Models.DataStore.NmraManufacturer.GetNmraManufacturer(162) != null)
                            {
                                if (Application.Current.MainPage.Navigation.NavigationStack.Count == 1 && Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                                {
                                    toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNext);
                                }
                            }
                        }
                    }
                }
            };
        }
    }
}
