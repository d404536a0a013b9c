using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace BrilaTor.EventArgs
{
    /// <summary>
    /// What a HUD popup shows. The sender may change Message and Progress while it is shown.
    /// </summary>
    public class ShowHudEventArgs : System.EventArgs, INotifyPropertyChanged
    {
        public enum eHudType
        {
            Default,
            Indeterminate,
            InfiniteProgressAndMessage,
            TextIndeterminate
        }

        private string title;
        private string message;
        private double? progress;
        private bool canCancel;
        private bool showPercentage;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raised when the user cancels a HUD that allows it.
        /// </summary>
        public event EventHandler Canceled;

        public eHudType HudType { get; set; }

        public string Title { get => title; set { title = value; OnPropertyChanged(); } }

        public string Message { get => message; set { message = value; OnPropertyChanged(); } }

        /// <summary>
        /// Fraction done, 0 to 1.
        /// </summary>
        public double? Progress { get => progress; set { progress = value; OnPropertyChanged(); } }

        public bool CanCancel { get => canCancel; set { canCancel = value; OnPropertyChanged(); } }

        public bool ShowPercentage { get => showPercentage; set { showPercentage = value; OnPropertyChanged(); } }

        public void OnCanceled(System.EventArgs e)
        {
            Canceled?.Invoke(this, e);
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
