/*
 * Runs a welcome step that finds the local WiFi and offers to connect to it or skip it. While the
 * page is visible, it adds three toolbar items, skip, refresh and connect, to the shared toolbar
 * collection and removes them when it disappears. Each button forwards to a view model command
 * with the page as its parameter. Detection runs on every appearance and again on refresh. When
 * CanConnectToWiFi changes, the connect icon switches between its black form and its default form.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.ViewModels;
using PriteDor.ViewModels.CommandStation;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.CommandStation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SolderaSmartProgrammerWelcomePage : ContentPage
    {
        public SolderaSmartProgrammerWelcomeViewModel ViewModel { get; private set; }

        public ToolbarItem ToolbarItemConnect { get; private set; }
        public ToolbarItem ToolbarItemRefresh { get; private set; }
        public ToolbarItem ToolbarItemSkip { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // The items are added in the order skip, refresh, connect, and OnDisappearing removes
            // the same three.
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemSkip);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemConnect);
            // Detection runs before IsLoaded is set, each time the page appears, not only the
            // first time.
            ViewModel.DetectLocalWifiCommand.Execute(this);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemSkip);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemConnect);
            base.OnDisappearing();
        }

        private void ToolbarItemRefresh_Clicked(object sender, EventArgs e)
        {
            ViewModel.DetectLocalWifiCommand.Execute(this);
        }

        private void ToolbarItemSkip_Clicked(object sender, EventArgs e)
        {
            ViewModel.SkipCommand.Execute(this);
        }

        private void ToolbarItemConnect_Clicked(object sender, EventArgs e)
        {
            ViewModel.ConnectToWiFiCommand.Execute(this);
        }

        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CanConnectToWiFi")
            {
                if (ViewModel.CanConnectToWiFi)
                {
                    // When connecting is possible, the icon is requested in black. Otherwise the
                    // same icon is requested without a colour argument, so that overload's default
                    // colour applies.
                    ToolbarItemConnect.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "navigate_next", eIconColor.Black);
                }
                else
                {
                    ToolbarItemConnect.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.Navigation, "navigate_next");
                }
            }
        }
    }
}
