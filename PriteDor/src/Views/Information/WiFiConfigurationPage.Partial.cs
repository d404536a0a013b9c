/*
 * Builds the Wi-Fi configuration page for the given command-station object, which is handed only
 * to the WiFiConfigurationViewModel, and adds a translated store toolbar item wired to
 * ToolbarItem_Clicked.
 */
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using PriteDor.ViewModels.Information;
using Xamarin.Forms;

namespace PriteDor.Views.Information
{
    public partial class WiFiConfigurationPage
    {
        public WiFiConfigurationPage(IWiFiConfiguration currentObject)
        {
            InitializeComponent();
            BindingContext = ViewModel = new WiFiConfigurationViewModel(currentObject);
            ToolbarItemStoreConfiguration = new ToolbarItem { Text = Translation.GetTranslation("toolbar.store") };
            ToolbarItemStoreConfiguration.Clicked += ToolbarItem_Clicked;
        }
    }
}
