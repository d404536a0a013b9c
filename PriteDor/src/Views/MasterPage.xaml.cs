using System;
using System.Linq;
using PriteDor.ViewModels;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.ComponentModel;

namespace PriteDor.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MasterPage : MasterDetailPage
    {
        public MasterViewModel ViewModel { get; private set; }

        public MasterPage(MasterViewModel viewModel) 
        {
            InitializeComponent();

            // The menu starts open except on Android; iOS splits the view only in landscape.
            IsPresented = true;
            if (Device.RuntimePlatform == Device.Android)
            {
                NavigationPage.SetHasBackButton(this, false);
                IsPresented = false;
            }

            else if (Device.RuntimePlatform == Device.iOS)
            {
                MasterBehavior = MasterBehavior.SplitOnLandscape;
            }

            ViewModel = viewModel;
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            Master = new MasterMenuPage(ViewModel);
            // Raising the change by hand builds Detail before any size events arrive, so
            // OnWindowSizeChanged never sees a null Detail.
            ViewModel_PropertyChanged(this, new PropertyChangedEventArgs("CurrentPage"));  // Forces an initial Detail load, so that Detail isn't null when we call OnWindowSizeChanged

            // This seems redundant with the code in OnSizeAllocated, but for some reason iOS doesn't trigger that method on Dock simulator change, so I need this to catch that.
            this.SizeChanged += (sender, e) =>
            {
                ((App)Application.Current).OnWindowSizeChanged(this.Width, this.Height);
            };

            // Also make sure we predict stack layout orientation, for instance when you toggle this.IsPresented (show/hide the master)
            this.PropertyChanged += (sender, e) => 
            {
                // Showing or hiding the menu changes the space left for Detail, so layout
                // orientation is recalculated.
                if(e.PropertyName.Equals("IsPresented"))
                {
                    ((App)Application.Current).OnStackLayoutOrientationChanged();
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // The menu opens every time the page appears; on Android the timer below closes it
            // again.
            IsPresented = true;

            // Back from another object's hub (a decoder opened to edit, say), this menu's object is
            // the open one again for the pages it builds.
            MasterViewModel.OpenObject = ViewModel.CurrentObject;
            ViewModel.IsLoaded = true;

            if (Device.RuntimePlatform == Device.Android)
            {
                // The timer runs once, 10 seconds later, and closes the menu only if the page is
                // still loaded and the menu is still open.
                Device.StartTimer(TimeSpan.FromSeconds(10), () =>
                {
                    if (ViewModel.IsLoaded && IsPresented)
                    {
                        IsPresented = false; // Android hack - need to slide the menu back when the Detail view loads, but doesn't by default.
                    }
                    return false; // Only do this once
                });
            }
        }

        protected override void OnDisappearing()
        {
            if (Device.RuntimePlatform == Device.Android || Device.RuntimePlatform == Device.WPF)
            {
                IsPresented = false; // Android hack - need to slide the menu back when the Detail view loads, but doesn't by default.
            }

            // Cleared so a pending Android timer does nothing once the page has gone.
            ViewModel.IsLoaded = false; // Android hack!

            base.OnDisappearing();
        }

        protected override bool OnBackButtonPressed()
        {
            // If we're popping back to the MasterPage (so we can show the menu)
            if (Device.RuntimePlatform == Device.Android)
            {
                // IF we're disconnecting - wait half a second, so the screen has time to come proper before we activate.
                if (Application.Current.MainPage.Navigation.NavigationStack.Count == 1 && Application.Current.MainPage.Navigation.ModalStack.Count > 0 && Application.Current.MainPage.Navigation.ModalStack[0] == this && ViewModel.CurrentObject is ICommandStation)
                {
                    Task.Run(async () => { 
                        await Task.Delay(500);
                        await (ViewModel.CurrentObject as ICommandStation).Disconnect(); 
                    });
                }
            }

            else
            {
                // IF we're disconnecting - wait half a second, so the screen has time to come proper before we activate.
                if (Application.Current.MainPage.Navigation.NavigationStack.Count == 2 && ViewModel.CurrentObject is ICommandStation)
                {
                    Task.Run(async () => {
                        await Task.Delay(500);
                        await (ViewModel.CurrentObject as ICommandStation).Disconnect(); 
                    });
                }
            }
        
            return base.OnBackButtonPressed();
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            // Runs after base layout so the app gets the size the page was actually given.
            base.OnSizeAllocated(width, height);
            ((App)Application.Current).OnWindowSizeChanged(width, height);
        }

        // Create the Detail page, wrapping it in a NavigationPage if necessary
        void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage")
            {
                if (Device.RuntimePlatform == Device.Android)
                {
                    // Create a new NavPage for every Detail page change on Android.
                    // This is so we can pass in ToolbarItems, without affecting the current Detail NavigationView toolbar
                    // This should be OK, as the Detail NavigationView gets garbage collected on ever change, but means
                    // we can't push pages into the Detail's NavigationView (so you can't get back to where you were from the CommSelector, for instance).

                    var navPage = new NavigationPage(ViewModel.CurrentPage);
                    NavigationPage.SetHasBackButton(ViewModel.CurrentPage, false);  // Weird - makes ToolbarItems work correctly on Android

                    // Get the xml-added toolbar items, if any, for the new page
                    var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
                    // A new handler is attached on every page change and never removed; the
                    // IsVisible check keeps older, replaced NavigationPages from copying toolbar
                    // items.
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender1, e1) =>
                    {
                        if (navPage.IsVisible)
                        {
                            // Items are cleared before copying so the toolbar mirrors the shared
                            // collection without duplicates.
                            navPage.ToolbarItems.Clear();
                            foreach (ToolbarItem item in toolbarItemsViewModel.ToolbarItems)
                            {
                                navPage.ToolbarItems.Add(item);
                            }
                        }
                    };
                    // Detail is replaced with a fresh NavigationPage each time, so pages cannot be
                    // pushed within Detail and navigated back to.
                    this.Detail = navPage;
                }
                else
                {
                    this.Detail = ViewModel.CurrentPage;
                }
                if (Detail != null)
                {
                    // The title is the content page's, also where Detail wraps it (Android).
                    this.Title = ViewModel.CurrentPage.Title;
                    if (Device.RuntimePlatform == Device.UWP)
                    {
                        // On UWP the title shows only on the shell, so the Detail title is emptied
                        // after being copied to avoid showing it twice.
                        Detail.Title = string.Empty;
                    }
                    if (ViewModel.CurrentPage.BindingContext is BaseViewModel) // The DetailPage title can be dynamic, e.g. based on user setting. To avoid hard-coding the masterpage title, create a Binding here (but we can't do this in XAML, as the DetailPage only gets created from code)
                    {
                        (ViewModel.CurrentPage.BindingContext as BaseViewModel).PropertyChanged += (sender1, e1) =>
                        {
                            if (e1.PropertyName.Equals("Title"))
                            {
                                Device.BeginInvokeOnMainThread(() =>
                                {
                                    // Only the page shown gives the title.
                                    if (ViewModel.CurrentPage.BindingContext == sender1)
                                        this.Title = (sender1 as BaseViewModel).Title;
                                });
                            }
                        };
                    }
                }
            }
        }
    }
}
