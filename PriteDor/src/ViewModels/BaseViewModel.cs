using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrilaTor.Translation;

namespace PriteDor.ViewModels
{
    /// <summary>
    /// Base of the view models: change notification, title, busy and loaded state.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        protected bool isLoaded;
        private bool isBusy;
        private string title = string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title
        {
            get => title;
            set => SetProperty(ref title, value);
        }

        public bool IsBusy
        {
            get => isBusy;
            set => SetProperty(ref isBusy, value);
        }

        /// <summary>
        /// True while the page showing this view model is on screen.
        /// </summary>
        public virtual bool IsLoaded
        {
            get => isLoaded;
            set => SetProperty(ref isLoaded, value);
        }

        /// <summary>
        /// Toolbar texts bound by indexer path, such as "[Reset]": the key "toolbar.reset".
        /// </summary>
        public string this[string key] => Translation.GetTranslation("toolbar." + key.ToLowerInvariant());

        protected bool SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return false;
            }
            backingStore = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
