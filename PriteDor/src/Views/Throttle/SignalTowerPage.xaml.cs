/*
 * Shows one button per accessory in the view model's Accessories collection and keeps that wrap
 * layout in step with the collection while the page is visible. On appearing it adds its toolbar
 * items to the shared list, rebuilds every button and subscribes to collection changes. On
 * disappearing it removes those items and ends the subscription. A tap on a button opens the
 * accessory's detail page and also either selects the accessory in edit mode or toggles its state.
 * The remaining handlers run view-model commands and swap the track power icon.
 */
using BrilaTor.Files;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using PriteDor.Views.ManagedObjects;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignalTowerPage : ContentPage
    {
        public SignalTowerViewModel ViewModel;
        public ToolbarItem ToolbarItemAddAccessory { get; private set; }

        public ToolbarItem ToolbarItemTrackPowerState { get; private set; }


        /// <summary>
        /// Each button's command reads this at tap time, not when the button is built, so changing
        /// it affects buttons already on screen.
        /// </summary>
        public bool IsEditMode;


        protected override void OnAppearing()
        {
            base.OnAppearing();
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            // The power item is optional, so it is added only when present; the add-accessory item
            // is always added.
            if(ToolbarItemTrackPowerState != null)
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemTrackPowerState);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemAddAccessory);

            ViewModel.IsLoaded = true;

            // The layout keeps its children between appearances, so without this clear each return
            // to the page would duplicate every button.
            WrapLayoutAccessories.Children.Clear();
            foreach (var accessory in ViewModel.Accessories)
            {
                AddAccessoryButton(accessory);
            }

            // Changes made while the page is hidden are not tracked, but the next OnAppearing
            // rebuilds the layout from the collection anyway.
            ViewModel.Accessories.CollectionChanged += Accessories_CollectionChanged;

        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemAddAccessory);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemTrackPowerState);

            ViewModel.IsLoaded = false;

            ViewModel.Accessories.CollectionChanged -= Accessories_CollectionChanged;

            base.OnDisappearing();
        }

        private void Accessories_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Layout changes are made on the main thread, because the collection may raise this
            // event from another thread.
            Device.BeginInvokeOnMainThread(() =>
            {
                // A Replace event carries both lists, and new buttons are added before old ones
                // are removed. A Reset event carries neither list, so it leaves the layout
                // unchanged. New buttons always go to the end of the layout; the event's index is
                // not used.
                if(e.NewItems != null)
                {
                    foreach(SignalTowerViewModel.AccessoryButtonViewModel accessory in e.NewItems)
                    {
                        AddAccessoryButton(accessory);
                    }
                }

                if(e.OldItems != null)
                {
                    foreach (SignalTowerViewModel.AccessoryButtonViewModel accessory in e.OldItems)
                    {
                        for (int i = 0; i < WrapLayoutAccessories.Children.Count; i++)
                        {
                            // Buttons are found through the BindingContext that AddAccessoryButton
                            // set to the accessory. The break removes only the first match and
                            // stops the loop before the shifted indices are read.
                            if (WrapLayoutAccessories.Children[i].BindingContext == accessory)
                            {
                                WrapLayoutAccessories.Children.RemoveAt(i);
                                break;
                            }
                        }
                    }
                }
            });
            
        }

        #region accessory button layout

        private void AddAccessoryButton(SignalTowerViewModel.AccessoryButtonViewModel accessory)
        {
            // Setting BindingContext to the accessory lets the collection handler find this stack
            // again when the accessory is removed.
            StackLayout buttonStackLayout = new StackLayout() {
                BindingContext = accessory,
                Margin = new Thickness(10) ,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Spacing = 0,
                IsClippedToBounds = true,
            };

            Button button = new Button()
            {
                BackgroundColor = Color.Transparent,
                Text = accessory.Caption,
                WidthRequest = 50, HeightRequest = 50,
                ImageSource = (Application.Current.RequestedTheme == OSAppTheme.Light) ?
                            MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.MapsAndTransportation, accessory.Iconname) :
                            MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.MapsAndTransportation, accessory.Iconname, BrilaTor.Enums.eIconColor.white),
            };
            button.Clicked += async (sender, e) =>
            {
                var accessoryItemPage = new AccessoryItemPage(new ViewModels.ManagedObjects.AccessoryListViewModel.AccessoryItem(accessory.Accessory));
                // With no modal open, the detail page goes onto the main stack. Otherwise it is
                // shown as a new modal, wrapped in a NavigationPage so that it has its own
                // navigation stack.
                if (Application.Current.MainPage.Navigation.ModalStack.Count == 0)
                {
                    await Application.Current.MainPage.Navigation.PushAsync(accessoryItemPage);
                }
                else
                {
                    await Application.Current.MainPage.Navigation.PushModalAsync(new NavigationPage(accessoryItemPage));
                }
            };

            Label label = new Label
            {
                Text = accessory.Caption,
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.Center,
            };

            // Xamarin.Forms raises Clicked and runs Command on the same tap, so this runs as well
            // as the navigation above.
            button.Command = new Command(() =>
            {
                if (IsEditMode)
                {
                    ViewModel.CurrentAccessory = accessory;
                }
                else
                {
                    accessory.ToggleStateCommand.Execute(null);
                }
            });

            buttonStackLayout.Children.Add(button);
            buttonStackLayout.Children.Add(label);

            WrapLayoutAccessories.Children.Add(buttonStackLayout);
        }

        #endregion

        #region daten entfernen


        private void ToolbarItemTrackPowerState_Clicked(object sender, EventArgs e)
        {
            //toggle powerstate
            ViewModel.ToggleTrackPowerState.Execute(null);
        }        

        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The null check matters because the power toolbar item is optional; the icon is built
            // on the main thread and shows flash_on or flash_off to match TrackPowerState.
            if (e.PropertyName == "TrackPowerState" && ToolbarItemTrackPowerState != null)
            {
                Device.BeginInvokeOnMainThread(() => {
                    ToolbarItemTrackPowerState.IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.ImageAndPhoto, 
                        ViewModel.TrackPowerState ? "flash_on" : "flash_off", BrilaTor.Enums.eIconColor.white);
                });
            }
        }

        private async void ToolbarItemAdd_Clicked(object sender, EventArgs e)
        {
            // The page passes itself as the command parameter.
            ViewModel.AddAccessoryCommand.Execute(this);
        }

        #endregion

    }
}
