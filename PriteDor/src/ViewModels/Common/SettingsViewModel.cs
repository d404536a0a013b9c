/*
 * Exposes the application settings as bindable properties that read straight from the store on
 * every get and write through on every set. Each setter raises PropertyChanged even when the value
 * is unchanged.
 */
using PriteDor.Enums;
using PriteDor.Models;

namespace PriteDor.ViewModels.Common
{
    /// <summary>
    /// The application settings, read from and written to the settings file.
    /// </summary>
    public class SettingsViewModel : BaseViewModel
    {
        public SettingsViewModel()
        {
            Title = BrilaTor.Translation.Translation.GetTranslation("title.settings");
        }

        public bool ApplicationShowSettings
        {
            get => Datastore.ApplicationShowSettings;
            set { Datastore.ApplicationShowSettings = value; OnPropertyChanged(); }
        }

        public bool IsExpertMode
        {
            // Expert mode is a view of the interface mode: true stores Expert, false stores
            // Standard, and any mode other than Expert reads as false.
            get => Datastore.ApplicationUserInterfaceMode == eUserInterfaceMode.Expert;
            set { Datastore.ApplicationUserInterfaceMode = value ? eUserInterfaceMode.Expert : eUserInterfaceMode.Standard; OnPropertyChanged(); }
        }

        public bool IsShowCvInfoBoxEnabled
        {
            get => Datastore.IsShowCvInfoBoxEnabled;
            set { Datastore.IsShowCvInfoBoxEnabled = value; OnPropertyChanged(); }
        }

        public bool IsWriteCvDirectEnabled
        {
            get => Datastore.IsWriteCvDirectEnabled;
            set { Datastore.IsWriteCvDirectEnabled = value; OnPropertyChanged(); }
        }

        public string ProductServerAddress
        {
            // Kept in the application settings under the key ProductServerAddress rather than in
            // Datastore; an unset key reads as an empty string.
            get => BrilaTor.Models.App.GetSetting("ProductServerAddress", string.Empty);
            set { BrilaTor.Models.App.SetSetting("ProductServerAddress", value); OnPropertyChanged(); }
        }
    }
}
