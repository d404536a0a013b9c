/*
 * Shows a progress popup whose message, progress value and optional percentage text follow a
 * ShowHudEventArgs object. Assigning the args copies its values into the page's notifying
 * properties and subscribes to its PropertyChanged, so updates on the args reach the XAML
 * bindings. The page is its own binding context. The percentage text is rebuilt on each progress
 * change and whenever the percentage display is switched on.
 */
using BrilaTor.EventArgs;
using System;
using Xamarin.Forms.Xaml;

namespace PriteDor.Views.Common
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ActivityProgressPopupPage : Rg.Plugins.Popup.Pages.PopupPage
    {
        /// <summary>
        /// Assigning this field directly bypasses the setter, so nothing is copied and no
        /// subscription is made.
        /// </summary>
        public ShowHudEventArgs hudEventArgs;

        public ActivityProgressPopupPage()
        {
            BindingContext = this;
            InitializeComponent();
        }

        public ActivityProgressPopupPage(ShowHudEventArgs args) : this()
        {
            HudEventArgs = args;
        }

        public ShowHudEventArgs HudEventArgs
        {
            get
            {
                return hudEventArgs;
            }

            set
            {
                // The value must not be null, since its members are read at once.
                Message = value.Message;
                // A null progress on the args becomes 0.
                Progress = value.Progress.GetValueOrDefault();
                HasPercentage = value.ShowPercentage;

                value.PropertyChanged += (sender, e) =>
                {
                    switch (e.PropertyName)
                    {
                        case nameof(Message):
                            Message = value.Message;
                            break;
                        // nameof(Progress) yields "Progress", which matches the event args'
                        // property name. Percentage is recomputed here and when the percentage
                        // is switched on.
                        case nameof(Progress):
                            Progress = value.Progress.GetValueOrDefault();
                            // "P0" multiplies by 100 and rounds to a whole percent, so a progress
                            // of 0.42 shows as 42 percent, with the sign placed by the current
                            // culture.
                            Percentage = String.Format("{0:P0}", value.Progress.GetValueOrDefault());
                            break;
                        case nameof(ShowHudEventArgs.ShowPercentage):
                            HasPercentage = value.ShowPercentage;
                            break;
                    }

                };

                hudEventArgs = value;
                OnPropertyChanged();
            }
        }

        private string message = string.Empty;
        public string Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
                OnPropertyChanged();
            }
        }

        private double progress;

        public double Progress { get => progress; set { progress = value; OnPropertyChanged(); } }

        private bool hasPercentage;

        public bool HasPercentage
        {
            get
            {
                return hasPercentage;
            }

            set
            {
                // The text is set from the progress only when the percentage is switched on, not
                // on repeated assignments of true.
                if (HasPercentage != value)
                {
                    // Percentage is computed before the flag is stored, so the text is current
                    // when bindings see HasPercentage become true.
                    if (value) Percentage = String.Format("{0:P0}", Progress);

                    hasPercentage = value; OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Shown until the first progress change or until the percentage is switched on.
        /// </summary>
        private string percentage = "0%";

        public string Percentage { get => percentage; set { percentage = value; OnPropertyChanged(); } }
    }
}
