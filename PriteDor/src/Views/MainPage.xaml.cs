/*
 * Serves as the main page: a MainViewModel for the current object and a SearchViewModel for the
 * search bar. Typing in the search bar calls SearchFor, and each search property change sets
 * SearchResultNotVisible in the main view model to the opposite of result visibility. Choosing a
 * result opens a MasterPage for it. A back press first closes the search, then prompts about
 * unsaved project or decoder changes, then releases the station when few pages remain. The page
 * also shares its Save and Write toolbar items through ToolbarItemsViewModel, and it stops track
 * power on a SolderaSmartProgrammer when a decoder page appears again.
 */
using BrilaTor;
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Models.Cars;
using BrilaTor.Models.CommandStations.SolderaSmartProgrammer;
using BrilaTor.Models.Decoders;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.Models;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace PriteDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Public and possibly null; null items are not added when the page appears.
        /// </summary>
        public ToolbarItem ToolbarItemSave;
        public ToolbarItem ToolbarItemWrite;

        public MainPage()
        {
            InitializeComponent();

            // ViewModel and BindingContext get the same instance, so the page's bindings and
            // code-behind share state.
            BindingContext = ViewModel = new MainViewModel();

            // The lambda reads SearchViewModel only when text changes, so it uses the instance
            // created on the next line as long as no text change comes first.
            SearchBarSearchTerm.TextChanged += (object sender, TextChangedEventArgs e) => { SearchViewModel.SearchFor(e.NewTextValue); };

            SearchViewModel = new SearchViewModel();
            // The search bar binds to its own view model rather than to the page's BindingContext.
            SearchBarSearchTerm.BindingContext = SearchViewModel;
            SearchViewModel.PropertyChanged += SearchViewModel_PropertyChanged;
        }

        public SearchViewModel SearchViewModel { get; private set; }
        public MainViewModel ViewModel { get; private set; }

        protected override bool OnBackButtonPressed()
        {

            // While results are shown, back only clears the text, which raises TextChanged and
            // calls SearchFor with an empty term; returning true keeps the page.
            if (SearchViewModel.SearchResultVisible)
            {
                SearchBarSearchTerm.Text = "";
                return true;
            }

            // An unsaved project holds the back press and runs the prompt on a pool thread, since
            // the prompt blocks while the dialog runs on the main thread.
            if (ViewModel.CurrentObject is Interfaces.Project.IProject && (ViewModel.CurrentObject as Interfaces.Project.IProject).HasFileSaveState && (!(ViewModel.CurrentObject as Interfaces.Project.IProject).FileSaveState))
            {
                _ = Task.Run(() => OnBackButtonPressedTask());
                return true;
            }

            // A decoder with unwritten changes takes the same path with the write prompt.
            if (ViewModel.CurrentObject is Interfaces.Project.IDecoder && (ViewModel.CurrentObject as Interfaces.Project.IDecoder).HasStoreChangesState && (!(ViewModel.CurrentObject as Interfaces.Project.IDecoder).StoreChangesState))
            {
                _ = Task.Run(() => OnBackButtonPressedTask());
                return true;
            }

            // With fewer than three pages, such as root plus this page, leaving this page ends the
            // session.
            if (Application.Current.MainPage.Navigation.NavigationStack.Count < 3)
            {
                //Letze Seite ist im Stack, ICommandStation.Disconnect() aufrufen
                if (ViewModel.CurrentObject is ICommandStation)
                {
                    (ViewModel.CurrentObject as ICommandStation).Disconnect();
                }

                // Power is stopped before disconnecting so the track is not left powered once the
                // link is gone; a decoder whose car has no station is skipped.
                if (ViewModel.CurrentObject is BaseDecoder && (ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation != null)
                {
                    (ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)PowerMode.Stop;
                    (ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation.Disconnect();
                }
            }

            // With nothing pending, normal back handling runs.
            return base.OnBackButtonPressed();
        }

        /// <summary>
        /// Runs on a pool thread. For each pending state it posts a dialog to the main thread,
        /// blocks until that dialog signals, acts on the answer, then sets the state to stored.
        /// </summary>
        private async void OnBackButtonPressedTask()
        {

            if (ViewModel.CurrentObject is Interfaces.Project.IProject && (ViewModel.CurrentObject as Interfaces.Project.IProject).HasFileSaveState && (!(ViewModel.CurrentObject as Interfaces.Project.IProject).FileSaveState))
            {
                bool response = false;
                // The token source is used only as a signal; Cancel sets the wait handle that the
                // pool thread waits on.
                var cts = new CancellationTokenSource();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    response = await DisplayAlert(Translation.GetTranslation("dialog.projectSaveTitle"), Translation.GetTranslation("dialog.projectSaveQuestion"), Translation.GetTranslation("dialog.save"), Translation.GetTranslation("dialog.cancel"));
                    await Task.Delay(150);
                    cts.Cancel();
                });
                // This blocks the pool thread, not the UI, until `response` holds the answer.
                WaitHandle.WaitAny(new[] { cts.Token.WaitHandle });
                // The answer was written on the main thread and is read here only after the
                // signal.
                if (response)
                {
                    await (ViewModel.CurrentObject as Interfaces.Project.IProject).OnFileSaveCommand();
                }

                (ViewModel.CurrentObject as Interfaces.Project.IProject).FileSaveState = true;
            }

            // The decoder check comes after the project check, so an object that is both is asked
            // about the file first, then about writing.
            if (ViewModel.CurrentObject is Interfaces.Project.IDecoder && (ViewModel.CurrentObject as Interfaces.Project.IDecoder).HasStoreChangesState && (!(ViewModel.CurrentObject as Interfaces.Project.IDecoder).StoreChangesState))
            {
                bool response = false;
                var cts = new CancellationTokenSource();
                Device.BeginInvokeOnMainThread(async () =>
                {
                    response = await DisplayAlert(Translation.GetTranslation("dialog.projectStoreTitle"), Translation.GetTranslation("dialog.projectStoreQuestion"), Translation.GetTranslation("dialog.write"), Translation.GetTranslation("dialog.cancel"));
                    await Task.Delay(150);
                    cts.Cancel();
                });
                WaitHandle.WaitAny(new[] { cts.Token.WaitHandle });
                if (response)
                {
                    await (ViewModel.CurrentObject as Interfaces.Project.IDecoder).OnStoreChangesCommand();
                }

                (ViewModel.CurrentObject as Interfaces.Project.IDecoder).StoreChangesState = true;

            }

            // Navigation and removing the HUD must run on the main thread, and only after both
            // prompts have been answered; the back handling then releases the connection as
            // without changes.
            Device.BeginInvokeOnMainThread(async () =>
            {
                BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());
                // Both flags are now true, so this call skips the prompts and goes on to the
                // disconnect check before the page is popped.
                OnBackButtonPressed();
                await Application.Current.MainPage.Navigation.PopAsync();
            });
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // The toolbar list is a shared singleton; adding to it fires
            // ToolbarItems_CollectionChanged, which rebuilds the visible page's toolbar.
            var _toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            if(ToolbarItemWrite != null)
            {
                _toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemWrite);
            }
            if(ToolbarItemSave != null)
            {
                _toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemSave);
            }

            // IsLoaded is set after the toolbar items are added and before the power check.
            ViewModel.IsLoaded = true;

            // On return to a decoder page, track power is stopped only when the station is a
            // SolderaSmartProgrammer; a decoder whose car has no station is skipped.
            if (ViewModel.CurrentObject is BaseDecoder)
            {
                if((ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation != null)
                {
                    if(((ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation) is BrilaTor.Models.CommandStations.SolderaSmartProgrammer.SolderaSmartProgrammer)
                    {
                        (ViewModel.CurrentObject as BaseDecoder).Decoder.Car.CommandStation.PowerMode = (ushort)PowerMode.Stop;
                    }
                }
            }
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Once base layout is done, the new size goes to the App object.
            base.OnSizeAllocated(width, height);
            (Application.Current as App).OnWindowSizeChanged(width, height);
        }

        protected override void OnDisappearing()
        {
            // Each item removed from the shared list fires the collection handler of whichever
            // page is visible.
            ViewModel.IsLoaded = false;
            var _toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            _toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemSave);
            _toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemWrite);
            base.OnDisappearing();
        }

        /// <summary>
        /// SelectedItem is null when the selection is cleared, and items that are not LeftMenuItem
        /// are ignored.
        /// </summary>
        async private void ListViewSearchResult_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as LeftMenuItem;
            if (item == null)
            {
                return;
            }
            
            // Clearing the text after the push closes the results, so they are gone when the user
            // comes back.
            await Navigation.PushAsync(new MasterPage(new MasterViewModel(ViewModel.CurrentObject, item.Main, item)));
            SearchBarSearchTerm.Text = "";
        }

        private void SearchViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // This is recomputed on every property change of the search model, not only on a
            // change to SearchResultVisible.
            ViewModel.SearchResultNotVisible = !SearchViewModel.SearchResultVisible;

        }

        /// <summary>
        /// The save task is not awaited, so the click returns at once.
        /// </summary>
        private void ToolbarItemSave_Clicked(object sender, EventArgs e)
        {
            (ViewModel.CurrentObject as Interfaces.Project.IProject).OnFileSaveCommand();
        }

        private void Project_FileSaveStateChanged(object sender, EventArgs e)
        {
            // The icon is white when the project is saved and red when it is not.
            ToolbarItemSave.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Content, "save", (ViewModel.CurrentObject as Interfaces.Project.IProject).FileSaveState ? eIconColor.White : eIconColor.Red);
        }

        private void ToolbarItemWrite_Clicked(object sender, EventArgs e)
        {
            (ViewModel.CurrentObject as Interfaces.Project.IDecoder).OnStoreChangesCommand();
        }

        private void Decoder_StoreChangesStateChanged(object sender, EventArgs e)
        {
            // The icon is white once decoder changes are stored and red while they are pending.
            ToolbarItemWrite.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.File, "file_download", (ViewModel.CurrentObject as Interfaces.Project.IDecoder).StoreChangesState ? eIconColor.White : eIconColor.Red);
        }

        private void ToolbarItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only a visible page rebuilds: it clears its toolbar and copies the shared list in
            // order.
            if (IsVisible)
            {
                ToolbarItems.Clear();
                foreach (ToolbarItem toolbarItem in ToolbarItemsViewModel.GetInstance().ToolbarItems)
                {
                    ToolbarItems.Add(toolbarItem);
                }
            }
        }
    }
}
