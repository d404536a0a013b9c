/*
 * Shows a decoder's details and puts that page's toolbar buttons into the shared
 * ToolbarItemsViewModel list while the page is visible. For decoders managed by a command station
 * it offers Read and Edit, and otherwise Refresh; it adds Update and Copy when the view model
 * reports them as available. It subscribes to the view model's property changes on appearing and
 * unsubscribes on disappearing, and in between it adds or drops Update and Copy as those flags
 * change. For a SolderaSmartProgrammer it sets the station's power mode to Normal on appearing and
 * to Stop on disappearing. Each toolbar handler runs a view-model command.
 */
using BrilaTor.EventArgs;
using BrilaTor.Models;
using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Throttle;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Throttle
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DecoderdetailsPage : ContentPage
    {
        /// <summary>
        /// The shared list adds and removes these items by reference, so OnAppearing and
        /// OnDisappearing must use the same instances.
        /// </summary>
        public ToolbarItem ToolbarItemRead;
        public ToolbarItem ToolbarItemEdit;
        public ToolbarItem ToolbarItemRefresh;
        public ToolbarItem ToolbarItemCopy;
        public ToolbarItem ToolbarItemUpdate;

        public DecoderdetailsViewModel ViewModel { get; private set; }
        
        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Clearing first drops items another page left behind, so this page's buttons start
            // from an empty list in the order added below.
            toolbarItemsViewModel.ToolbarItems.Clear();

            if (ViewModel.IsCommandStationManaged)
            {
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRead);
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemEdit);
            }
            else
            {
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);
            }

            if (ViewModel.CurrentObject is SolderaSmartProgrammer)
                ((SolderaSmartProgrammer)ViewModel.CurrentObject).CommandStation.PowerMode = (ushort)Models.PowerMode.Normal;

            if (ViewModel.DecoderUpdateAvailable)
            {
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemUpdate);
            }
            if (ViewModel.HasDecoderDetails)
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemCopy);

            // This must stay paired with the unsubscribe in OnDisappearing; otherwise each
            // appearance adds another handler and every flag change runs once per earlier visit.
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;
            ViewModel.IsLoaded = true;
        }


        protected override void OnDisappearing()
        {
            ViewModel.PropertyChanged -= ViewModel_PropertyChanged;

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Removing an item that was never added does nothing, so all five are removed
            // whichever set OnAppearing chose.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRead);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemEdit);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemUpdate);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemCopy);

            // Reverses the Normal power mode set in OnAppearing for the same kind of object.
            if (ViewModel.CurrentObject is SolderaSmartProgrammer)
                ((SolderaSmartProgrammer)ViewModel.CurrentObject).CommandStation.PowerMode = (ushort)Models.PowerMode.Stop;

            ViewModel.IsLoaded = false;

            base.OnDisappearing();
        }


        private void ViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            switch (e.PropertyName)
            {
                case "DecoderUpdateAvailable":
                    // Removing before the conditional add keeps one copy when the flag is raised
                    // without changing. For example, if Update is already shown and the flag stays
                    // true, it is removed and added again, which moves it to the end of the list.
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemUpdate); 
                    if(ViewModel.DecoderUpdateAvailable)
                        toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemUpdate);
                    break;
                case "HasDecoderDetails":
                    toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemCopy);
                    if (ViewModel.HasDecoderDetails)
                        toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemCopy);
                    break;
            }
        }

        private void PickerCars_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // SelectedIndex is -1 when nothing is picked, which leaves the chosen car as it is.
            if(ViewModel.Cars.Length > ((Picker)sender).SelectedIndex && ((Picker)sender).SelectedIndex >= 0)
            {
                // For example, with three cars, indices 0 to 2 pick a car and index 3 is ignored.
                ViewModel.SelectedManagedCar = ViewModel.Cars[((Picker)sender).SelectedIndex];
            }
        }

        #region navigation bar buttons

        private void ToolbarItemRead_Clicked(object sender, EventArgs e)
        {
            // Read and Refresh run the same command; only Read shows the reading HUD around it,
            // and removes the HUD once Execute returns.
            BrilaTor.Models.App.OnShowHud(this,
                new ShowHudEventArgs() { HudType = ShowHudEventArgs.eHudType.TextIndeterminate,
                    Message = Translation.GetTranslation("process.readingCV") });
            ViewModel.ReadDecoderDetailsCommand.Execute(null);
            BrilaTor.Models.App.OnRemoveHud(this, new EventArgs());

        }

        private void ToolbarItemEdit_Clicked(object sender, EventArgs e)
        {
            ViewModel.EditDecoderCommand.Execute(null);
        }

        private void ToolbarItemRefresh_Clicked(object sender, EventArgs e)
        {
            ViewModel.ReadDecoderDetailsCommand.Execute(null);
        }

        private void ToolbarItemCopy_Clicked(object sender, EventArgs e)
        {
            ViewModel.CopyDecoderDetailCommand.Execute(null);
        }

        private void ToolbarItemUpdate_Clicked(object sender, EventArgs e)
        {
            ViewModel.UpdateDecoderCommand.Execute(null);
        }

        #endregion
    }
}
