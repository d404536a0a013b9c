/*
 * Hosts a scenario view model and puts its toolbar items into one toolbar collection, shared by
 * all pages, while the page is visible, then takes them out again when the page goes away. The
 * load button runs the view model's load command with the page as its parameter. The status button
 * flips IsRunning on a worker thread, and the property-change handler then swaps that button's
 * text and icon between start and stop.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using PriteDor.ViewModels.AutomaticMode;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.AutomaticMode
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ScenarioPage : ContentPage
    {
        public ScenarioPageViewModel ViewModel { get; private set; }
        /// <summary>
        /// These toolbar items are not created here; OnAppearing and OnDisappearing only add them
        /// to and remove them from the shared collection.
        /// </summary>
        public ToolbarItem ToolbarItemLoadScenario { get; private set; }
        public ToolbarItem ToolbarItemStatus { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemLoadScenario);
            // The status button is optional, so it is added only when one exists; the load button
            // is always added.
            if (ToolbarItemStatus != null) toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemStatus);
            // IsLoaded is set after the toolbar items are added, and again on every later
            // appearance.
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Each page removes exactly the items it added, so the shared collection does not keep
            // buttons from a page that is no longer visible.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemLoadScenario);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemStatus);
            base.OnDisappearing();
        }

        private void ToolbarItemLoadScenario_Clicked(object sender, EventArgs e)
        {
            ViewModel.LoadScenarioCommand.Execute(this);
        }

        private async void ToolbarItemStatus_Clicked(object sender, EventArgs e)
        {
            // The toggle reads and then writes IsRunning inside Task.Run, so the IsRunning change
            // notification is raised on a pool thread, not the UI thread.
            await Task.Run(() => ViewModel.IsRunning = !ViewModel.IsRunning);
        }

        /// <summary>
        /// Keeps the status button in step with IsRunning: while running it offers stop, otherwise
        /// start. Ignored when there is no status button. The change may come from the worker of
        /// the status button, so the button is changed on the main thread.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsRunning" && ToolbarItemStatus != null)
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (ViewModel.IsRunning)
                    {
                        ToolbarItemStatus.Text = Translation.GetTranslation("toolbar.stop", false);
                        ToolbarItemStatus.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.AV, "stop", eIconColor.Black);
                    }
                    else
                    {
                        ToolbarItemStatus.Text = Translation.GetTranslation("toolbar.start", false);
                        ToolbarItemStatus.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.AV, "play_arrow", eIconColor.Black);
                    }
                });
            }
        }
    }
}
