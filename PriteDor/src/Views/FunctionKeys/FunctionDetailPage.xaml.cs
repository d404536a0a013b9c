/*
 * Shows one function key through a FunctionDetailViewModel built from the key collection and the
 * chosen key, and mirrors the shared ToolbarItemsViewModel list into the page's own toolbar. While
 * the page is shown, a collection-changed handler rebuilds the toolbar after every change to the
 * shared list. Size changes are forwarded to App.OnWindowSizeChanged.
 */
using System;
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels;
using PriteDor.ViewModels.FunctionKeys;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionKeys
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FunctionDetailPage : ContentPage
    {
        public FunctionDetailViewModel ViewModel { get; private set; }
        /// <summary>
        /// Kept in a field so OnDisappearing can unsubscribe the same delegate instance that
        /// OnAppearing subscribed; a new lambda would not match it.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;

        public FunctionDetailPage(
            IFunctionKeys functionGeneral,
            IFunctionKey function)
        {
            // Set before InitializeComponent so the XAML bindings resolve against the view model
            // as they are created.
            BindingContext = ViewModel = new FunctionDetailViewModel(functionGeneral, function);
            InitializeComponent();
            SizeChanged += (object sender, EventArgs e) =>
            {
                ((App)Application.Current).OnWindowSizeChanged(Width, Height);
            };
            // The shared toolbar items are copied here, and again on appearing, where the
            // handler below starts to keep them in sync until the page disappears.
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            foreach (var item in toolbarItemsViewModel.ToolbarItems)
                ToolbarItems.Add(item);

            toolbarItemsChanged = (sender, e) =>
            {
                if (IsVisible) // only change the menu items if it is the current page
                {
                    // Clearing and re-adding keeps the page list in the shared list's order; for
                    // example, shared [A, B] after A is removed gives [B].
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
            // Runs the handler once by hand to pick up changes made while the page was hidden; the
            // handler never reads its null arguments.
            toolbarItemsChanged(this, null);
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += toolbarItemsChanged;
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged -= toolbarItemsChanged;
            base.OnDisappearing();
        }

        private void ContentPage_SizeChanged(object sender, EventArgs e)
        {
            ((App)Application.Current).OnWindowSizeChanged(Width, Height);
        }
    }
}
