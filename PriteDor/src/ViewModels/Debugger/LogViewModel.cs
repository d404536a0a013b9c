using System.IO;
using System.Linq;

namespace PriteDor.ViewModels.Debugger
{
    /// <summary>
    /// The program's log: the lines of the log files that the platform's logger writes in the
    /// program-data folder, oldest file first.
    /// </summary>
    public class LogViewModel : BaseViewModel
    {
        public string Text => string.Join("\n", Directory.GetFiles(BrilaTor.Models.App.ProgramDataPath, "*.log").OrderBy(File.GetLastWriteTimeUtc).Select(Read)).Trim();

        /// <summary>
        /// The logger keeps its file open while the program runs.
        /// </summary>
        private static string Read(string path)
        {
            using (var reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
