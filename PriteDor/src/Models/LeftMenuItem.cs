using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace PriteDor.Models
{
    /// <summary>
    /// One entry of the left menu: a page is built either by Task or from Destination with Parameters.
    /// </summary>
    public class LeftMenuItem : INotifyPropertyChanged
    {
        private bool isActive;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Title { get; set; }

        /// <summary>
        /// Name of the menu the entry belongs to; handed on to the master view model.
        /// </summary>
        public string Main { get; set; }

        public Func<ContentPage> Task { get; set; }

        public Type Destination { get; set; }

        public object[] Parameters { get; set; }

        public bool IsExpert { get; set; }

        public bool IsActive
        {
            get => isActive;
            set
            {
                isActive = value;
                OnPropertyChanged();
            }
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
