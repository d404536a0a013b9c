/*
 * Builds the compact start page: a new WelcomeCompactViewModel's changes go to
 * ViewModel_PropertyChanged. Translated application-mode, settings, notification and information
 * items get their handlers. The page's own toolbar copies the shared ToolbarItemsViewModel list on
 * each change while the page is visible. InitializeComponent loads the XAML and finds the element
 * named page.
 */
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.Views
{
    public partial class WelcomeCompactPage
    {
        public WelcomeCompactPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new PriteDor.ViewModels.WelcomeCompactViewModel();
            ViewModel.PropertyChanged += ViewModel_PropertyChanged;

            ToolbarItemApplicationMode = new ToolbarItem { Text = Translation.GetTranslation("toolbar.applicationMode") };
            ToolbarItemApplicationMode.Clicked += ToolbarItemApplicationMode_Clicked;
            ToolbarItemSettings = new ToolbarItem { Text = Translation.GetTranslation("toolbar.settings") };
            ToolbarItemSettings.Clicked += ToolbarItemSettings_Clicked;
            // Text and icon are the view model's values at construction.
            ToolbarItemNotification = new ToolbarItem { Text = ViewModel.ToolbarItemNotificationText, IconImageSource = ViewModel.ToolbarItemNotificationIcon };
            ToolbarItemNotification.Clicked += ToolbarItemNotification_Clicked;
            ToolbarItemInformation = new ToolbarItem { Text = Translation.GetTranslation("toolbar.information") };
            // On the tablet idiom the information item uses ToolbarItemInformationPad_Clicked;
            // every other idiom uses ToolbarItemInformation_Clicked.
            if (Device.Idiom == TargetIdiom.Tablet)
            {
                ToolbarItemInformation.Clicked += ToolbarItemInformationPad_Clicked;
            }
            else
            {
                ToolbarItemInformation.Clicked += ToolbarItemInformation_Clicked;
            }

            var toolbarItemsViewModel = PriteDor.ViewModels.ToolbarItemsViewModel.GetInstance();
            toolbarItemsViewModel.ToolbarItems.CollectionChanged += (sender, e) =>
            {
                // Changes while the page is hidden are skipped. The whole list is rebuilt on the
                // next change seen while visible, so the order matches the shared list.
                if (IsVisible)
                {
                    ToolbarItems.Clear();
                    foreach (ToolbarItem toolbarItem in toolbarItemsViewModel.ToolbarItems)
                    {
                        ToolbarItems.Add(toolbarItem);
                    }
                }
            };
        }

        private void InitializeComponent()
        {
            Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(WelcomeCompactPage));
            page = this.FindByName<ContentPage>("page");
        }
    }
}
