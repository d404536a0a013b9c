/*
 * Holds the open object's error log as an array of lines. The lines are read from the IErrorLog
 * each time the page becomes loaded and again right after clearing, so the view shows the log as
 * the object now reports it. Entries starts as an empty array, so the view has something to bind
 * before the first read.
 */
using System.Windows.Input;
using BrilaTor.Translation;
using PriteDor.Interfaces.Project.MotorControlTheory;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Information
{
    /// <summary>
    /// The error log of a decoder or station, read each time the page is shown, and its clearing.
    /// </summary>
    public class ErrorLogViewModel : BaseViewModel
    {
        private readonly IErrorLog errorLog;
        private string[] entries = new string[0];

        public ErrorLogViewModel() : this(MasterViewModel.OpenObject as IErrorLog)
        {
        }

        public ErrorLogViewModel(IErrorLog errorLog)
        {
            this.errorLog = errorLog;
            Title = Translation.GetTranslation("menu.errorLog");
            ClearErrorLogCommand = new Command(() =>
            {
                errorLog.ClearErrorLog();
                // Read again after clearing so the view shows what remains in the log.
                Read();
            });
        }

        public string[] Entries
        {
            get => entries;
            private set => SetProperty(ref entries, value);
        }

        public ICommand ClearErrorLogCommand { get; }

        public override bool IsLoaded
        {
            get => base.IsLoaded;
            set
            {
                // Only a change from false to true reads, once per appearance.
                bool appearing = value && !base.IsLoaded;
                base.IsLoaded = value;
                if (appearing)
                {
                    Read();
                }
            }
        }

        private void Read()
        {
            string[] read = errorLog.GetErrorLog();
            // The log is fetched on the calling thread; only the property set, which updates the
            // bound view, is posted to the main thread.
            Device.BeginInvokeOnMainThread(() => Entries = read);
        }
    }
}
