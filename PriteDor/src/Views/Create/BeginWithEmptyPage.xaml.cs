/*
 * Shows a page whose view model is built from the decoder model passed to the constructor, and
 * adds one forward-navigation item to the shared ToolbarItemsViewModel list. While that list is
 * observed, a CollectionChanged handler copies it into the page's own ToolbarItems, so items added
 * by other code show here too. OnAppearing subscribes before adding its item, and OnDisappearing
 * removes the item before unsubscribing. Size changes are passed on to the App.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Create;

using BrilaTor.Files;
using BrilaTor.Enums;
using BrilaTor.Translation;

namespace PriteDor.Views.Create
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BeginWithEmptyPage : ContentPage
    {
        public ToolbarItem ToolbarItemGoToMainForm;
        /// <summary>
        /// Kept in a field so the same delegate instance can be detached in OnDisappearing.
        /// </summary>
        private System.Collections.Specialized.NotifyCollectionChangedEventHandler toolbarItemsChanged;

#region ViewModel
        //non-persistent viewmodel; this page will always have new instance of viewmodel and all its properties
        public BeginWithoutTemplateViewModel ViewModel
        {
            get;
            private set;
        }

        #endregion

#region Page Lifetime

        protected override void OnAppearing()
        {
            base.OnAppearing();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Subscribing before the Add means the Add itself fires the handler and fills this
            // page's toolbar.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += toolbarItemsChanged;
            toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemGoToMainForm);

            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemGoToMainForm);
            // The Remove happens while still subscribed, so the handler runs once more and drops
            // the item from this page's toolbar before the handler is detached.
            toolbarItemsViewModel.ToolbarItems.CollectionChanged -= toolbarItemsChanged;

            base.OnDisappearing();
        }

#endregion

        public BeginWithEmptyPage(eDecoderModel decoderModel)
        {
            BindingContext = ViewModel = new BeginWithoutTemplateViewModel(decoderModel);
            InitializeComponent();

            ToolbarItemsViewModel toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            // Mirrors the shared toolbar list into this page while it is shown (appearing to
            // disappearing). Clearing and re-adding keeps the order identical to the shared list.
            toolbarItemsChanged = (sender, e) =>
            {
                // IsVisible is the element's own visibility flag; when it is false, the copy is
                // skipped.
                if (this.IsVisible)
                {
                    ToolbarItems.Clear();
                    foreach (ToolbarItem ti in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(ti);
                    }
                }
            };

            ToolbarItemGoToMainForm = new ToolbarItem { Order = ToolbarItemOrder.Primary, Text = Translation.GetTranslation("toolbar.goToMainForm"), IconImageSource = MaterialDesignIcon.GetMaterialDesignIconPath(MaterialDesignIcon.MaterialDesignIconCategory.navigation, "arrow_forward") };
            // The item has no Command, so this handler is the only thing that runs
            // GoToMainFormCommand, with a null parameter.
            ToolbarItemGoToMainForm.Clicked += (sender1, e1) => { this.ViewModel.GoToMainFormCommand.Execute(null); };
            // When size changes, cache the values in our application
            this.SizeChanged += (sender, e) => ((App)App.Current).OnWindowSizeChanged(this.Width, this.Height);
        }
    }
}
