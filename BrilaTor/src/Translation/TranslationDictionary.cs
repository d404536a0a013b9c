using System.Collections.Generic;

namespace BrilaTor.Translation
{
    /// <summary>
    /// A text held in several languages, keyed by language code.
    /// </summary>
    public class TranslationDictionary : Dictionary<string, string>
    {
        public TranslationDictionary()
        {
        }

        public TranslationDictionary(string translation)
        {
            Translation = translation;
        }

        /// <summary>
        /// The text in the program's language; empty when there is none.
        /// </summary>
        public string Translation
        {
            get
            {
                string text;
                return TryGetValue(BrilaTor.Translation.Translation.DefaultLanguage, out text) && text != null ? text : string.Empty;
            }
            set
            {
                this[BrilaTor.Translation.Translation.DefaultLanguage] = value;
            }
        }
    }
}
