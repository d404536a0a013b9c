/*
 * Edits the on and off time of one blink generator through getter and setter delegates, so the
 * values live only in the owning object. Each showing of the page records the times, and Reset
 * writes them back.
 */
using System;
using System.Windows.Input;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Equipment
{
    /// <summary>
    /// One blink generator: its on and off time. Reset brings back the times it had when its page
    /// came up.
    /// </summary>
    public class ExtendedBlinkGeneratorViewModel : BaseViewModel
    {
        private readonly Func<byte> getOnTime;
        private readonly Action<byte> setOnTime;
        private readonly Func<byte> getOffTime;
        private readonly Action<byte> setOffTime;
        private byte onTimeShown;
        private byte offTimeShown;

        public ExtendedBlinkGeneratorViewModel(int number, Func<byte> getOnTime, Action<byte> setOnTime, Func<byte> getOffTime, Action<byte> setOffTime)
        {
            this.getOnTime = getOnTime;
            this.setOnTime = setOnTime;
            this.getOffTime = getOffTime;
            this.setOffTime = setOffTime;
            Title = string.Format(Translation.GetTranslation("label.blinkGenerator"), number);
            ResetCommand = new Command(() =>
            {
                // Reset goes through the setters, so only a time that differs is written and
                // notified; e.g. shown 10, changed to 25, Reset writes 10.
                OnTime = onTimeShown;
                OffTime = offTimeShown;
            });
        }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Every true records the times, so Reset goes back to the values from the latest
                // showing.
                if (value)
                {
                    onTimeShown = OnTime;
                    offTimeShown = OffTime;
                }
                base.IsLoaded = value;
            }
        }

        public byte OnTime
        {
            // Read through the delegate each time, so a change made elsewhere on the owner shows
            // on the next read.
            get => getOnTime();
            set
            {
                if (value == OnTime)
                    return;
                setOnTime(value);
                OnPropertyChanged();
            }
        }

        public byte OffTime
        {
            get => getOffTime();
            set
            {
                if (value == OffTime)
                    return;
                setOffTime(value);
                OnPropertyChanged();
            }
        }

        public ICommand ResetCommand { get; }
    }
}
