using System;
using System.Threading;
using System.Windows;

namespace PriteDor.WPF
{
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Raised when the application goes to sleep, i.e. when it exits.
        /// </summary>
        public static event EventHandler Sleep;

        /// <summary>
        /// Cancelled when the application exits, so background loops end.
        /// </summary>
        public static CancellationTokenSource AppRunning { get; } = new CancellationTokenSource();

        protected override void OnExit(ExitEventArgs e)
        {
            AppRunning.Cancel();
            Sleep?.Invoke(this, EventArgs.Empty);
            base.OnExit(e);
        }
    }
}
