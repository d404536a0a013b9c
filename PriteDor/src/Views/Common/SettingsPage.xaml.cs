/*
 * Registers the settings page's XAML by resource id, binds a new settings view model and builds
 * the next toolbar item. The page follows changes to the shared toolbar list through
 * ToolbarItems_CollectionChanged.
 */
using Xamarin.Forms;

[assembly: Xamarin.Forms.Xaml.XamlResourceId("PriteDor.src.Views.Common.SettingsPage.xaml", "src/Views/Common/SettingsPage.xaml", typeof(PriteDor.Views.Common.SettingsPage))]

namespace PriteDor.Views.Common
{
    public partial class SettingsPage
    {
        public SettingsPage()
        {
            InitializeComponent();
            BindingContext = ViewModel = new ViewModels.Common.SettingsViewModel();

            ToolbarItemNext = new ToolbarItem { Text = BrilaTor.Translation.Translation.GetTranslation("toolbar.next") };
            ToolbarItemNext.Clicked += ToolbarItemNext_Clicked;
            ViewModels.ToolbarItemsViewModel.GetInstance().ToolbarItems.CollectionChanged += ToolbarItems_CollectionChanged;
        }

        /// <summary>
        /// Loads the XAML at runtime through __InitComponentRuntime.
        /// </summary>
        private void InitializeComponent()
        {
            __InitComponentRuntime();
        }
    }
}
