/*
 * Writes each unhandled dispatcher exception to an Exception.log file and a telemetry entry, then
 * marks it handled. At startup it stores the command-line arguments and appends a marker when
 * another process with the same name is running.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using BrilaTor.Models.DataStore;
using Xamarin.Forms;

namespace PriteDor.WPF
{
    /// <summary>
    /// Logika interakcji dla klasy App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
        /// <summary>
        /// Starts as an empty array, so code that reads it before OnStartup gets no null.
        /// </summary>
        public string[] StartupArguments { get; private set; } = new string[0];

        internal void App_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Exception != null)
            {
                // The leading newline separates entries, because AppendAllText adds to the end of
                // the existing file.
                var date = "\n" + DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToLongTimeString() + "\n";
                var logMsg = date + e.Exception.Message + "\n" + e.Exception.StackTrace;
                // Only one level of inner exception is logged.
                if (e.Exception.InnerException != null)
                    logMsg += "\n-\n" + e.Exception.InnerException.Message + "\n" + e.Exception.InnerException.StackTrace;
                File.AppendAllText(Path.Combine(DependencyImplementation.PlatformSpecificCode.SolderaProgramDataPath, "Exception.log"), logMsg);

                Telemetry.CreateEntry(
                    "app.crash",
                    new Dictionary<string, string>()
                    {
                        { "platform", Device.RuntimePlatform },
                        { "error", e.Exception.Message },
                        { "stacktrace", e.Exception.StackTrace }
                    }
                );
            }

            // Set even when Exception is null, so the dispatcher does not treat the exception as
            // unhandled.
            e.Handled = true;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            Process proc = Process.GetCurrentProcess();
            // The count includes this process, so a value above one means another instance is
            // running.
            int count = Process.GetProcesses().Where(p => p.ProcessName == proc.ProcessName).Count();
            StartupArguments = e.Args;
            if (count > 1)
            {
                List<string> list = new List<string>();
                list.AddRange(e.Args);
                // For example, the arguments ["a.txt"] become ["a.txt", "AdditionalInstance"].
                list.Add("AdditionalInstance");
                StartupArguments = list.ToArray();
            }

            // Runs after StartupArguments is final, so Startup event handlers see the marker.
            base.OnStartup(e);
        }
    }
}
