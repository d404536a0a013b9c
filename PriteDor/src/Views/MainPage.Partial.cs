using System.ComponentModel;
using BrilaTor.Models;
using BrilaTor.Translation;
using PriteDor.ViewModels;
using Xamarin.Forms;

namespace PriteDor.Views
{
    public partial class MainPage
    {
        /// <summary>
        /// The hub of a device or project: its menu groups, the search, and Save or Write when the
        /// object keeps changes.
        /// </summary>
        public MainPage(object currentObject) : this()
        {
            BindingContext = ViewModel = new MainViewModel(currentObject);
            // The hub is made once its device is connected: the connecting HUD of its tile ends.
            BrilaTor.Models.App.OnRemoveHud(this, System.EventArgs.Empty);
            ListViewSearchResult.BindingContext = SearchViewModel;

            if (currentObject is Interfaces.Project.IProject project && project.HasFileSaveState)
            {
                ToolbarItemSave = new ToolbarItem { Text = Translation.GetTranslation("toolbar.save") };
                ToolbarItemSave.Clicked += ToolbarItemSave_Clicked;
                (currentObject as INotifyPropertyChanged).PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName == nameof(project.FileSaveState))
                        Device.BeginInvokeOnMainThread(() => Project_FileSaveStateChanged(sender, e));
                };
                Project_FileSaveStateChanged(this, System.EventArgs.Empty);
            }
            if (currentObject is Interfaces.Project.IDecoder decoder && decoder.HasStoreChangesState)
            {
                ToolbarItemWrite = new ToolbarItem { Text = Translation.GetTranslation("toolbar.write") };
                ToolbarItemWrite.Clicked += ToolbarItemWrite_Clicked;
                decoder.StoreChangesStateChanged += (sender, e) => Device.BeginInvokeOnMainThread(() => Decoder_StoreChangesStateChanged(sender, e));
                Decoder_StoreChangesStateChanged(this, System.EventArgs.Empty);
            }
            ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += ToolbarItems_CollectionChanged;
        }
    }
}
