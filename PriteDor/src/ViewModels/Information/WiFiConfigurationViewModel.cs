/*
 * Edits the SSID and password a station uses for WiFi. Both are copied from the IWiFiConfiguration
 * when the page becomes loaded and written back only by the store command. Both fields are kept
 * non-null, with null turned into empty, so the empty-SSID check also catches a cleared entry.
 */
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.CommandStation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The WiFi network a station joins: read from it when the page is shown, stored in it on Store;
    /// a network without a name is refused.
    /// </summary>
    public class WiFiConfigurationViewModel : BaseViewModel
    {
        private readonly IWiFiConfiguration wiFiConfiguration;
        private string wiFiSsid = string.Empty;
        private string wiFiPassword = string.Empty;

        public WiFiConfigurationViewModel(IWiFiConfiguration wiFiConfiguration)
        {
            this.wiFiConfiguration = wiFiConfiguration;
            Title = Translation.GetTranslation("menu.wiFiConfiguration");
            StoreConfigurationCommand = new Command(async () =>
            {
                // With an empty SSID nothing is written, not even a changed password.
                if (string.IsNullOrEmpty(WiFiSsid))
                {
                    await Application.Current.MainPage.DisplayAlert(Translation.GetTranslation("dialog.wiFiSsidMissingTitle"), Translation.GetTranslation("dialog.wiFiSsidMissingMessage"), Translation.GetTranslation("dialog.ok"));
                    return;
                }

                // Both values are written only after the SSID check has passed.
                wiFiConfiguration.WiFiPassword = WiFiPassword;
                wiFiConfiguration.WiFiSsid = WiFiSsid;
            });
        }

        public string WiFiSsid
        {
            get => wiFiSsid;
            // Null becomes empty, e.g. an entry bound as null is held as string.Empty.
            set => SetProperty(ref wiFiSsid, value ?? string.Empty);
        }

        public string WiFiPassword
        {
            get => wiFiPassword;
            set => SetProperty(ref wiFiPassword, value ?? string.Empty);
        }

        public ICommand StoreConfigurationCommand { get; }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Reloaded on every change from false to true, which overwrites any unstored edits
                // left from the last visit.
                bool appearing = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (appearing)
                {
                    WiFiSsid = wiFiConfiguration.WiFiSsid;
                    WiFiPassword = wiFiConfiguration.WiFiPassword;
                }
            }
        }
    }
}
