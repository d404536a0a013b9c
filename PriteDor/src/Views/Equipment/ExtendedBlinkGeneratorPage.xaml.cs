/*
 * Shows an extended blink generator view model and gives it a Reset toolbar item. The item sits on
 * the page's own toolbar and, while the page is visible, also in the shared toolbar collection.
 * Appearing adds it there and disappearing removes it. A click runs the view model's reset
 * command.
 */
using System;
using PriteDor.ViewModels;
using PriteDor.ViewModels.Equipment;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Equipment
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ExtendedBlinkGeneratorPage : ContentPage
    {
        public ExtendedBlinkGeneratorViewModel ViewModel;

        public ExtendedBlinkGeneratorPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The blink generator chosen on EquipmentGeneralPage.
        /// </summary>
        public ExtendedBlinkGeneratorPage(ExtendedBlinkGeneratorViewModel viewModel) : this()
        {
            BindingContext = ViewModel = viewModel;
            ToolbarItemReset = new ToolbarItem { BindingContext = viewModel, Priority = 1 };
            // The label comes from the view model's indexer with key "Reset".
            ToolbarItemReset.SetBinding(MenuItem.TextProperty, "[Reset]");
            ToolbarItemReset.Clicked += OnResetClicked;
            // Shown over the menu page, whose toolbar mirrors the shared items, so the page shows it too.
            ToolbarItems.Add(ToolbarItemReset);
        }

        public ToolbarItem ToolbarItemReset { get; private set; }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Paired with the removal in OnDisappearing, so the shared list holds this item only
            // while the page is shown.
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Add(ToolbarItemReset);
            ViewModel.IsLoaded = true;
        }

        protected override void OnDisappearing()
        {
            ToolbarItemsViewModel.GetInstance().ToolbarItems.Remove(ToolbarItemReset);
            base.OnDisappearing();
        }

        private void OnResetClicked(object sender, EventArgs e)
        {
            // The page itself is passed as the command parameter.
            ViewModel.ResetCommand.Execute(this);
        }
    }
}
