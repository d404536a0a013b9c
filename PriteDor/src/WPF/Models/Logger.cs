/*
 * Writes log lines to a text file in the program data folder, and creates that file lazily on the
 * first Log call. Init picks an unused name from the current date and opens an auto-flushing
 * writer. Log adds the time of day unless told the message already carries a timestamp. Dispose
 * flushes and closes the writer, after which Log writes nothing because the writer is null.
 */
using BrilaTor.Interfaces;
using System;
using System.IO;
using System.Threading;

namespace PriteDor.WPF.Models
{
    class Logger : IDisposable, ILogger
    {
        private StreamWriter streamWriter;
        private bool isInit;
        private CancellationTokenSource ctsInit;

        public Logger()
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (streamWriter != null)
            {
                streamWriter.Flush();
                streamWriter.Close();
                streamWriter = null;
            }
        }

        private void Init()
        {
            // If an earlier Init has created its token but not yet cancelled it, block until it is
            // cancelled, which happens only after the writer is open.
            if (ctsInit != null && !ctsInit.IsCancellationRequested)
            {
                WaitHandle.WaitAny(new WaitHandle[] { ctsInit.Token.WaitHandle });
            }
            if (!isInit)
            {
                ctsInit = new CancellationTokenSource();
                var filename = Path.Combine(DependencyImplementation.PlatformSpecificCode.SolderaProgramDataPath, DateTime.Now.ToString("yyyy-MM-dd") + ".log");
                int i = 1;
                // Appends a counter until the name is free: if the plain dated file exists, it
                // tries -1, then -2, and so on, so earlier logs from the same day are not
                // overwritten.
                while (File.Exists(filename))
                {
                    filename = Path.Combine(DependencyImplementation.PlatformSpecificCode.SolderaProgramDataPath, DateTime.Now.ToString("yyyy-MM-dd") + "-" + i.ToString() + ".log");
                    i++;
                }
                streamWriter = new StreamWriter(filename);
                streamWriter.AutoFlush = true;
                isInit = true;
                ctsInit.Cancel();
            }
        }

        public void Log(string message, bool hasTimestamp = false)
        {
            Init();
            if (streamWriter != null)
            {
                if (hasTimestamp)
                {
                    streamWriter.WriteLine(message);
                }
                else
                {
                    streamWriter.WriteLine(DateTime.Now.ToString("HH:mm:ss.ffff") + " " + message);
                }
            }
        }
    }
}
