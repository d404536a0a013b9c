/*
 * Hosts the page that copies a decoder project onto a decoder and keeps its toolbar in step with
 * the shared toolbar list from ToolbarItemsViewModel. The constructor builds three toolbar items
 * whose clicks run ViewModel commands with the page as parameter. It also builds a handler that
 * copies the shared list into the page's own ToolbarItems whenever that list changes while the
 * page is visible. OnAppearing hooks that handler and adds the refresh and copy items;
 * OnDisappearing removes all three items and unhooks it, so the two calls must stay paired.
 * ViewModel property changes add or remove the update item and recolour the copy icon.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using BrilaTor.Files;
using BrilaTor.Translation;
using PriteDor.ViewModels.CommandStation;
using PriteDor.ViewModels;
using PriteDor.Models.Implementions;

namespace PriteDor.Views.CommandStation
{
	/// <summary>
	/// Seite für das kopieren des Decoderprojekte auf Decoder
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WriteProjectToDecoderPage : ContentPage
    {
        #region Anzeigeobjekte & Funktionen

        /// <summary>
        /// Gibt der aktuelle ViewModel zurück.
        /// </summary>
        public WriteProjectToDecoderViewModel ViewModel { get; private set; }

        /// <summary>
        /// Gibt den Menüpunkt Auslesen zurück.
        /// </summary>
        public ToolbarItem ToolbarItemRefresh { get; private set; }

        /// <summary>
        /// Gibt den Menüpunkt Kopieren zurück.
        /// </summary>
        public ToolbarItem ToolbarItemWrite { get; private set; }

        /// <summary>
        /// Gibt den Menüpunkt Decoder-Update zurück.
        /// </summary>
        public ToolbarItem ToolbarItemUpdate { get; private set; }

        /// <summary>
        /// Kept as a field so that OnDisappearing can unsubscribe the exact delegate instance that
        /// OnAppearing subscribed; a freshly written lambda there would not match and the handler
        /// would stay attached to the shared collection.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;

        /// <summary>
        /// Virtuelle Funktion: OnAppearing
        /// </summary>
        protected override void OnAppearing()
        {
            // Elternfunktion aufrufen
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Subscribed before the items are added so that each Add raises the handler and the
            // page's own toolbar is rebuilt from the shared list.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged;

            // Seite einblenden
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemWrite);

            // Marks the ViewModel as active between appearing and disappearing; OnDisappearing
            // resets it first, before tearing down the toolbar.
            ViewModel.IsLoaded = true;
        }

        /// <summary>
        /// Virtuelle Funktion: OnDisappearing
        /// </summary>
        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;

            // Seite ausblenden
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Each removal still fires the mirroring handler, because it is unsubscribed only
            // afterwards, so the page's own ToolbarItems shrink along with the shared list.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemRefresh);
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemWrite);
            // The update item is absent when CanUpdateDecoder never became true; Remove then
            // simply returns false.
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemUpdate);
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;

            // Elternfunktion aufrufen
            base.OnDisappearing();
        }

        #endregion

        #region Ereignisse

        /// <summary>
        /// Ereignis: SmartProgrammers_ItemSelected
        /// </summary>
        /// <param name="sender">Objekt, das diese Funktion angefordert hat.</param>
        /// <param name="e">Ereignisargument.</param>
        private void SmartProgrammers_ItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Any other selection, including a null item when the selection is cleared, leaves
            // ViewModel.SmartProgrammer at its previous value.
            if (e.SelectedItem is SolderaSmartProgrammer)
            {
                ViewModel.SmartProgrammer = e.SelectedItem as SolderaSmartProgrammer;
            }
        }

        #endregion

        /// <summary>
        /// Konstruktor
        /// </summary>
        public WriteProjectToDecoderPage()
        {
            // PageModel erstellen
            BindingContext = ViewModel = new WriteProjectToDecoderViewModel();

            // Runs after BindingContext is assigned so that the XAML bindings resolve against this
            // ViewModel from the start.
            InitializeComponent();

            // GetInstance returns one shared object, so items added here show up in whichever page
            // is currently mirroring the list.
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();

            // The page's own ToolbarItems mirror the shared list, but only while the page is
            // shown (appearing to disappearing), so hidden pages do not take another page's items.
            toolbarItemsChanged = (sender, e) =>
            {
                // A hidden page ignores the change; a visible page clears its ToolbarItems and
                // re-adds every item of the shared list in order, so after each change its toolbar
                // equals the shared list.
                if (IsVisible)
                {
                    ToolbarItems.Clear();
                    foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(toolbarItem);
                    }
                }
            };

            // Menüpunkt: Auslesen
            ToolbarItemRefresh = new ToolbarItem
            {
                Text = Translation.GetTranslation("toolbar.reread"),
                // Bild
                IconImageSource = ImageSource.FromFile(MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.navigation, "refresh", BrilaTor.Enums.eIconColor.COLOR_DARK))
            };
            // Passes the page itself as the command parameter; the copy and update items follow
            // the same pattern.
            ToolbarItemRefresh.Clicked += (sender1, e1) => { ViewModel.RereadDecoderCommand.Execute(this); };


            
            // Menüpunkt: Kopieren
            ToolbarItemWrite = new ToolbarItem
            {
                Text = Translation.GetTranslation("toolbar.copy"),
                // Bild
                IconImageSource = ImageSource.FromFile(MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.navigation, "navigate_next", BrilaTor.Enums.eIconColor.COLOR_DARK))
            };
            ToolbarItemWrite.Clicked += (sender1, e1) => { ViewModel.CopyProjectCommand.Execute(this); };

            // Menüpunkt: Decoder-Update
            ToolbarItemUpdate = new ToolbarItem
            {
                Text = Translation.GetTranslation("toolbar.update"),
                // Bild
                IconImageSource = ImageSource.FromFile(MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.action, "bug_report", BrilaTor.Enums.eIconColor.COLOR_NEUTRAL))
            };
            ToolbarItemUpdate.Clicked += (sender1, e1) => { ViewModel.UpdateDecoderCommand.Execute(this); };

            // This handler lives as long as the ViewModel and is not tied to OnAppearing, so a
            // CanUpdateDecoder change edits the shared list even while the page is hidden; the
            // mirror then refreshes only a visible page.
            ViewModel.PropertyChanged += (sender, e) =>
            {
                switch (e.PropertyName)
                {
                    case nameof(ViewModel.CanUpdateDecoder):
                        if (ViewModel.CanUpdateDecoder)
                        {
                            // Inserted at index 0 so the update item comes before the refresh and
                            // copy items.
                            toolbarItemsViewModel.ToolbarItems.Insert(0, ToolbarItemUpdate);
                        }
                        else
                        {
                            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemUpdate);
                        }
                        break;

                    case nameof(ViewModel.CanWriteToDecoder):
                        // Only the icon colour changes; the copy item stays clickable and runs
                        // CopyProjectCommand in both states.
                        if (ViewModel.CanWriteToDecoder)
                        {
                            ToolbarItemWrite.IconImageSource = ImageSource.FromFile(MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.navigation, "navigate_next", BrilaTor.Enums.eIconColor.COLOR_OK));
                        }
                        else
                        {
                            ToolbarItemWrite.IconImageSource = ImageSource.FromFile(MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.navigation, "navigate_next", BrilaTor.Enums.eIconColor.COLOR_DARK));
                        }
                        break;

                }
            };
        }
    }
}
