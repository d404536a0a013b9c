using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Models.Implementions;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CommandStation
{
    /// <summary>
    /// A programmer's first connection: the WiFi network it is to join, detected as the one this
    /// computer uses (setting LocalWiFiSsid) or typed, is stored in the programmer; or the step is
    /// skipped. Either way the programmer's MainPage follows.
    /// </summary>
    public class SolderaSmartProgrammerWelcomeViewModel : BaseViewModel
    {
        private string wiFiSsid = string.Empty;
        private string wiFiPassword = string.Empty;

        public SolderaSmartProgrammerWelcomeViewModel(SolderaSmartProgrammer solderaSmartProgrammer)
        {
            SolderaSmartProgrammer = solderaSmartProgrammer;
            Title = Translation.GetTranslation("title.solderaSmartProgrammerWelcome");
            DetectLocalWifiCommand = new Command(() => WiFiSsid = BrilaTor.Models.App.GetSetting("LocalWiFiSsid", WiFiSsid));
            SkipCommand = new Command<Page>(GoToMainPage);
            ConnectToWiFiCommand = new Command<Page>(async page =>
            {
                if (!CanConnectToWiFi)
                {
                    await page.DisplayAlert(Translation.GetTranslation("dialog.wiFiSsidMissingTitle"), Translation.GetTranslation("dialog.wiFiSsidMissingMessage"), Translation.GetTranslation("dialog.ok"));
                    return;
                }

                SolderaSmartProgrammer.WiFiPassword = WiFiPassword;
                SolderaSmartProgrammer.WiFiSsid = WiFiSsid;
                GoToMainPage(page);
            });
        }

        public SolderaSmartProgrammer SolderaSmartProgrammer { get; }

        public ICommand DetectLocalWifiCommand { get; }

        public ICommand SkipCommand { get; }

        public ICommand ConnectToWiFiCommand { get; }

        public string WiFiSsid
        {
            get => wiFiSsid;
            set
            {
                SetProperty(ref wiFiSsid, value ?? string.Empty);
                OnPropertyChanged(nameof(CanConnectToWiFi));
            }
        }

        public string WiFiPassword
        {
            get => wiFiPassword;
            set => SetProperty(ref wiFiPassword, value ?? string.Empty);
        }

        public bool CanConnectToWiFi => !string.IsNullOrEmpty(WiFiSsid);

        /// <summary>The programmer's MainPage takes the place of this page.</summary>
        private async void GoToMainPage(Page page)
        {
            page.Navigation.InsertPageBefore(new Views.MainPage(SolderaSmartProgrammer), page);
            await page.Navigation.PopAsync();
        }
    }
}
