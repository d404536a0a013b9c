/*
 * Shows one mapping from a ready-made MappingDetailViewModel and offers a Delete toolbar item when
 * the view model allows removal. The item goes into the page's own toolbar at construction. It is
 * also added to the shared ToolbarItemsViewModel list on appearing and taken out of that list on
 * disappearing. A click runs the view model's delete command on a thread-pool thread.
 */
using BrilaTor.Enums;
using BrilaTor.Files;
using PriteDor.Interfaces.Project;
using PriteDor.ViewModels;
using PriteDor.ViewModels.FunctionKeys;
using PriteDor.ViewModels.FunctionMapping;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.FunctionMapping
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MappingDetailPage : ContentPage
    {
        public ToolbarItem ToolbarItemDelete;

        public MappingDetailViewModel ViewModel { get; private set; }

        /// <summary>
        /// The mapping chosen on FunctionMappingGeneralPage.
        /// </summary>
        public MappingDetailPage(MappingDetailViewModel viewModel)
        {
            BindingContext = ViewModel = viewModel;
            InitializeComponent();
            ToolbarItemDelete = new ToolbarItem { BindingContext = viewModel, Priority = 1 };
            // The text is bound to the view model's indexer with the key Delete, so the label
            // comes from the view model.
            ToolbarItemDelete.SetBinding(MenuItem.TextProperty, "[Delete]");
            ToolbarItemDelete.Clicked += ToolbarItem_Clicked;
            // Shown over the menu page, whose toolbar mirrors the shared items, so the page shows it too.
            if (viewModel.CanRemove)
                ToolbarItems.Add(ToolbarItemDelete);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            if (ViewModel.CanRemove)
                toolbarItemsViewModel.ToolbarItems.Add(ToolbarItemDelete);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ViewModel.IsLoaded = false;
            var toolbarItemsViewModel = ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.Remove(ToolbarItemDelete);
            base.OnDisappearing();
        }

        private void ToolbarItem_Clicked(object sender, EventArgs e)
        {
            // The Command only wraps the async lambda; the true passed to Execute is not read, and
            // the click handler returns before the delete finishes.
            new Command(async () =>
            {
                await Task.Run(() => // like a ConfigureAwait(false)
                {
                    ViewModel.DeleteMappingCommand.Execute(null);
                });
            }).Execute(true);
        }
    }
}
