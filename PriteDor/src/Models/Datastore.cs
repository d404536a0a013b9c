using PriteDor.Enums;

namespace PriteDor.Models
{
    /// <summary>
    /// The application's own settings, kept in the settings file of BrilaTor.Models.App.
    /// </summary>
    public static class Datastore
    {
        /// <summary>
        /// Shows the settings page after the database update; true until the user says otherwise,
        /// so the first run shows it.
        /// </summary>
        public static bool ApplicationShowSettings
        {
            get => GetBool(nameof(ApplicationShowSettings), true);
            set => SetBool(nameof(ApplicationShowSettings), value);
        }

        public static eUserInterfaceMode ApplicationUserInterfaceMode
        {
            get => System.Enum.TryParse(BrilaTor.Models.App.GetSetting(nameof(ApplicationUserInterfaceMode)), out eUserInterfaceMode mode) ? mode : eUserInterfaceMode.Standard;
            set => BrilaTor.Models.App.SetSetting(nameof(ApplicationUserInterfaceMode), value.ToString());
        }

        public static bool IsShowCvInfoBoxEnabled
        {
            get => GetBool(nameof(IsShowCvInfoBoxEnabled), true);
            set => SetBool(nameof(IsShowCvInfoBoxEnabled), value);
        }

        public static bool IsWriteCvDirectEnabled
        {
            get => GetBool(nameof(IsWriteCvDirectEnabled), false);
            set => SetBool(nameof(IsWriteCvDirectEnabled), value);
        }

        private static bool GetBool(string key, bool defaultValue)
        {
            return bool.TryParse(BrilaTor.Models.App.GetSetting(key), out bool value) ? value : defaultValue;
        }

        private static void SetBool(string key, bool value)
        {
            BrilaTor.Models.App.SetSetting(key, value.ToString());
        }
    }
}
