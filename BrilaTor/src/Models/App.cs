using System;
using System.Collections.Generic;
using System.IO;
using BrilaTor.EventArgs;
using Newtonsoft.Json;
using SQLite;

namespace BrilaTor.Models
{
    /// <summary>
    /// Program-wide services: the program-data folder, the settings file, the product database
    /// and the HUD events the app shows its popups on.
    /// </summary>
    public static partial class App
    {
        private static readonly object settingsLock = new object();
        private static string programDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "PriteDor");
        private static SQLiteAsyncConnection database;

        public static event EventHandler<ShowHudEventArgs> ShowHud;
        public static event EventHandler RemoveHud;

        /// <summary>
        /// Folder of the settings file, the database and the logs. Setting it closes the database
        /// opened in the former folder.
        /// </summary>
        public static string ProgramDataPath
        {
            get
            {
                return programDataPath;
            }
            set
            {
                lock (settingsLock)
                {
                    if (database != null)
                    {
                        database.CloseAsync().Wait();
                        database = null;
                    }
                    programDataPath = value;
                }
            }
        }

        /// <summary>
        /// The product database (decoder models, manufacturers, firmware versions, notifications)
        /// in the program-data folder; its tables exist once it is opened.
        /// </summary>
        public static SQLiteAsyncConnection Database
        {
            get
            {
                lock (settingsLock)
                {
                    if (database == null)
                    {
                        Directory.CreateDirectory(ProgramDataPath);
                        var connection = new SQLiteAsyncConnection(Path.Combine(ProgramDataPath, "ProductDatabase.db3"));
                        DataStore.ProductDatabase.CreateTables(connection);
                        database = connection;
                    }
                    return database;
                }
            }
        }

        public static string GetSetting(string key, string defaultValue = null)
        {
            lock (settingsLock)
            {
                string value;
                return ReadSettings().TryGetValue(key, out value) ? value : defaultValue;
            }
        }

        public static void SetSetting(string key, string value)
        {
            lock (settingsLock)
            {
                var settings = ReadSettings();
                settings[key] = value;
                Directory.CreateDirectory(ProgramDataPath);
                File.WriteAllText(Path.Combine(ProgramDataPath, "settings.json"), JsonConvert.SerializeObject(settings, Formatting.Indented));
            }
        }

        public static void OnShowHud(object sender, ShowHudEventArgs e)
        {
            ShowHud?.Invoke(sender, e);
        }

        public static void OnRemoveHud(object sender, System.EventArgs e)
        {
            RemoveHud?.Invoke(sender, e);
        }

        private static Dictionary<string, string> ReadSettings()
        {
            var file = Path.Combine(ProgramDataPath, "settings.json");
            if (!File.Exists(file))
            {
                return new Dictionary<string, string>();
            }
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(file)) ?? new Dictionary<string, string>();
        }
    }
}
