using System.Linq;
using BrilaTor.Models.Abstracts;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project;
using Xamarin.Forms;

namespace PriteDor.ViewModels.CV
{
    /// <summary>
    /// Base of the CV pages' view models: the object whose menu is open, the decoder whose CVs
    /// the page shows, those CVs as rows, and a message for what was refused or went wrong.
    /// </summary>
    public abstract class ConfigurationVariablesViewModel : BaseViewModel
    {
        private Models.ConfigurationVariable[] items = new Models.ConfigurationVariable[0];
        private string message = string.Empty;

        protected ConfigurationVariablesViewModel(object currentObject)
        {
            CurrentObject = currentObject;
        }

        public object CurrentObject { get; }

        public Models.ConfigurationVariable[] Items
        {
            get => items;
            private set => SetProperty(ref items, value);
        }

        public string Message
        {
            get => message;
            private set => SetProperty(ref message, value);
        }

        protected iDecoder Decoder => (CurrentObject as IConfigurationVariables)?.Decoder;

        /// <summary>
        /// Shows the decoder's CVs with a known value, or only those changed since they were read.
        /// </summary>
        protected void ShowItems(bool changedOnly = false)
        {
            Show(Decoder.GetConfigurationVariables(changedOnly).Select(cv => new Models.ConfigurationVariable(cv, true)).ToArray());
        }

        protected void Show(Models.ConfigurationVariable[] rows)
        {
            Device.BeginInvokeOnMainThread(() => Items = rows);
        }

        /// <summary>
        /// Shows the translated message, filled with the CV numbers given; none clears it.
        /// </summary>
        protected void Say(string key, params ushort[] numbers)
        {
            string text = key == null ? string.Empty : string.Format(Translation.GetTranslation(key), string.Join(", ", numbers));
            Device.BeginInvokeOnMainThread(() => Message = text);
        }
    }
}
