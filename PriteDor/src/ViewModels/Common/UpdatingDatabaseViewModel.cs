/*
 * Runs one product database update at a time and exposes its state for binding: running, finished,
 * failed, progress and message. Progress and message are copied from a ProgressStateInfo that the
 * update fills in.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using BrilaTor.Models;
using BrilaTor.Models.DataStore;
using BrilaTor.Translation;
using Xamarin.Forms;

namespace PriteDor.ViewModels.Common
{
    /// <summary>
    /// Runs the update of the product database from the product server and tells its progress.
    /// </summary>
    public class UpdatingDatabaseViewModel : BaseViewModel
    {
        private readonly ProgressStateInfo progressState = new ProgressStateInfo();
        private bool isRunning;
        private bool isFinished;
        private bool isError;
        private double progress;
        private string message = string.Empty;

        public UpdatingDatabaseViewModel()
        {
            Title = Translation.GetTranslation("title.updatingDatabase");
            StartUpdateCommand = new Command(async () => await StartUpdate());
            // Any change of the progress state copies both values, whichever property changed.
            progressState.PropertyChanged += (sender, e) =>
            {
                Message = progressState.Message;
                Progress = progressState.Progress;
            };
        }

        public ICommand StartUpdateCommand { get; }

        public bool IsRunning { get => isRunning; private set => SetProperty(ref isRunning, value); }

        public bool IsFinished { get => isFinished; private set => SetProperty(ref isFinished, value); }

        public bool IsError { get => isError; private set => SetProperty(ref isError, value); }

        public double Progress { get => progress; private set => SetProperty(ref progress, value); }

        public string Message { get => message; private set => SetProperty(ref message, value); }

        /// <summary>
        /// IsFinished and IsError are set before IsRunning turns false, as the page reads them then.
        /// </summary>
        private async Task StartUpdate()
        {
            // A second start while one runs does nothing, so repeated taps do not start parallel
            // updates.
            if (IsRunning)
            {
                return;
            }
            // The result flags are cleared before IsRunning turns true, so a run does not start
            // with the last run's outcome shown.
            IsFinished = false;
            IsError = false;
            IsRunning = true;
            bool updated = await ProductDatabase.Update(progressState);
            if (updated)
            {
                // On success the final message replaces the last progress message; on failure the
                // last progress message stays.
                Message = Translation.GetTranslation("info.databaseUpdated");
            }
            IsFinished = updated;
            IsError = !updated;
            IsRunning = false;
        }
    }
}
