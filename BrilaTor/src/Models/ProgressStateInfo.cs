/*
 * Holds a progress message and a progress value for display. It raises PropertyChanged after every
 * set so bound views refresh, and the event fires even when the new value equals the old one.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BrilaTor.Interfaces;

namespace BrilaTor.Models
{
    public class ProgressStateInfo : IProgressState, INotifyPropertyChanged
    {
        private string message;
        private double progress;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Message { get => message; set { message = value; OnPropertyChanged(); } }

        public double Progress { get => progress; set { progress = value; OnPropertyChanged(); } }

        /// <summary>
        /// CallerMemberName fills in the calling property's name, so Message and Progress raise
        /// their own names without passing them.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
