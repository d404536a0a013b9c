/*
 * Lets the user choose an automatic-mode scenario. When the page appears, a Refresh toolbar item
 * is added and the scenarios are loaded on a background task. Selecting a scenario stores it as
 * SelectedItem and shows a Next item, which runs ContinueWithScenarioCommand. Refresh reloads the
 * list directly on the click. Leaving the page removes both items and empties Scenarios. Size
 * changes from OnSizeAllocated and from the SizeChanged handler are both forwarded to the App
 * instance.
 */
using PriteDor.ViewModels;
using PriteDor.ViewModels.Create;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AutomaticModeScenarioPage : ContentPage
    {
        public ToolbarItem ToolbarItemRefresh;
        public ToolbarItem ToolbarItemNext;
        public AutomaticModeScenarioViewModel ViewModel { get; private set; }

        /// <summary>
        /// App.Current is cast to App, so this needs the running application object to be the
        /// project's App class.
        /// </summary>
        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            ((App)App.Current).OnWindowSizeChanged(width, height);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            toolbarItemsViewModel.ToolbarItems.Add(this.ToolbarItemRefresh);

            ViewModel.IsLoaded = true;

            // Task.Run lets OnAppearing return without waiting for the load, so
            // LoadScenariosCommand runs on a thread-pool thread, not the UI thread.
            Task.Run(() => {
                ViewModel.LoadScenariosCommand.Execute(null);
            });
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNext);

            // The list is emptied so that on the next appearance it starts blank until the
            // background load refills it.
            ViewModel.Scenarios.Clear();

            base.OnDisappearing();
        }

        private void Scenarios_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The selection and the Next button are reset first, so a null or non-scenario
            // selection leaves no Next button. Only a ScenarioViewModel brings it back.
            ViewModel.SelectedItem = null;
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemNext);

            if (e.SelectedItem is AutomaticModeScenarioViewModel.ScenarioViewModel)
            {
                this.ViewModel.SelectedItem = e.SelectedItem as AutomaticModeScenarioViewModel.ScenarioViewModel;
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemNext);
            }
        }

        private void Page_SizeChanged(object sender, System.EventArgs e)
        {
            ((App)App.Current).OnWindowSizeChanged(this.Width, this.Height);
        }

        private void ToolbarItemRefresh_Clicked(object sender, System.EventArgs e)
        {
            // Unlike OnAppearing, this reload runs synchronously on the thread that raised the
            // click.
            ViewModel.LoadScenariosCommand.Execute(null);
        }

        private void ToolbarItemNext_Clicked(object sender, System.EventArgs e)
        {
            ViewModel.ContinueWithScenarioCommand.Execute(null);
        }
    }
}
