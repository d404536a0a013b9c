using System;
using System.Runtime.CompilerServices;
using BrilaTor.Translation;

namespace PriteDor.ViewModels.Sound
{
    /// <summary>
    /// Settings of the object, edited while the page is shown.
    /// </summary>
    public abstract class SoundSettingsViewModel : BaseViewModel
    {
        protected SoundSettingsViewModel(object currentObject, string titleKey)
        {
            CurrentObject = currentObject;
            Title = Translation.GetTranslation(titleKey);
        }

        public object CurrentObject { get; }

        /// <summary>
        /// Writes only while the page is shown, as the tools page does: the values that the entries'
        /// bindings push back while the page is built change nothing.
        /// </summary>
        protected void Set(Action write, [CallerMemberName] string propertyName = null)
        {
            if (!IsLoaded)
                return;
            write();
            OnPropertyChanged(propertyName);
        }
    }
}
