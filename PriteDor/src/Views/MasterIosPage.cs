/*
 * Pushes whichever page the view model names as current onto the app's main navigation stack, and
 * keeps each pushed page's toolbar in step with one shared list of toolbar items. The constructor
 * wires this up by listening for CurrentPage changes on the view model. Appearing and disappearing
 * set the view model's IsLoaded flag. When the page disappears, the main navigation stack holds
 * exactly two pages and the current object is a command station, that station is disconnected on a
 * background task after half a second.
 */
using BrilaTor.EventArgs;
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace PriteDor.Views
{
    public class MasterIosPage : MasterMenuPage
    {
        public MasterIosPage(MasterViewModel viewModel) : base(viewModel)
        {
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            ViewModel.PropertyChanged += async (sender, e) =>
            {
                // The property is matched by its string name, so renaming CurrentPage on the view
                // model needs this literal changed too.
                if (e.PropertyName.Equals("CurrentPage"))
                {
                    if (ViewModel.CurrentPage == null)
                        return;

                    ContentPage page = ViewModel.CurrentPage;
                    // Each page is captured here so the handler copies the shared toolbar items
                    // only while that page is visible; a handler is added every time CurrentPage
                    // changes.
                    // The copy runs on the main thread, since the list may change on another one.
                    toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender2, e2) => Device.BeginInvokeOnMainThread(() =>
                    {
                        if (page.IsVisible)
                        {
                            page.ToolbarItems.Clear();
                            foreach (var item in toolbarItemsViewModel.ToolbarItems)
                                page.ToolbarItems.Add(item);
                        }
                    });
                    // The push goes through Application.Current.MainPage's navigation, not this
                    // page's own Navigation property.
                    await Application.Current.MainPage.Navigation.PushAsync(page);
                }
            };
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            // For example, a stack of three pages at this moment skips the disconnect and leaves
            // the station connected.
            if (Application.Current.MainPage.Navigation.NavigationStack.Count == 2 && ViewModel.CurrentObject is Interfaces.CommandStation.ICommandStation)
            {
                // OnDisappearing does not wait for this task, so base.OnDisappearing runs before
                // the delay ends and before Disconnect is called.
                Task.Run(async () =>
                {
                    await Task.Delay(500);
                    await (ViewModel.CurrentObject as Interfaces.CommandStation.ICommandStation).Disconnect();
                });
            }
            base.OnDisappearing();
        }

    }
}
