using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace BrilaTor.Translation
{
    /// <summary>
    /// Looks up the program's texts by key in the English table shipped with the library
    /// (Translation/en.json).
    /// </summary>
    public static class Translation
    {
        public const string DefaultLanguage = "en";

        private static readonly object tableLock = new object();
        private static Dictionary<string, string> table;

        /// <summary>
        /// Returns the text of the key; an unknown key returns the key itself.
        /// </summary>
        /// <param name="useDefaultLanguage">Fall back to the default language when the current
        /// one lacks the key. Only the default language is shipped, so both ways read the same
        /// table.</param>
        public static string GetTranslation(string key, bool useDefaultLanguage = true)
        {
            string text;
            if (key != null && GetTable().TryGetValue(key, out text))
            {
                return text;
            }
            return key;
        }

        private static Dictionary<string, string> GetTable()
        {
            lock (tableLock)
            {
                if (table == null)
                {
                    using (var stream = typeof(Translation).Assembly.GetManifestResourceStream("BrilaTor.Translation." + DefaultLanguage + ".json"))
                    using (var reader = new StreamReader(stream))
                    {
                        table = JsonConvert.DeserializeObject<Dictionary<string, string>>(reader.ReadToEnd());
                    }
                }
                return table;
            }
        }
    }
}
