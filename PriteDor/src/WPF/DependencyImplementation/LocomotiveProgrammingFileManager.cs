using BrilaTor.Files;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// The recently opened or saved project files, newest first, kept in the program-data folder.
    /// </summary>
    public class LocomotiveProgrammingFileManager : ILocomotiveProgrammingFileManager
    {
        private const int MaximumCount = 10;
        private static readonly object fileLock = new object();

        private static string ListPath => Path.Combine(BrilaTor.Models.App.ProgramDataPath, "LastOpenFiles.txt");

        /// <summary>
        /// The files of the list that still exist.
        /// </summary>
        public Task<string[]> LastOpenFiles()
        {
            return Task.FromResult(Read().Where(File.Exists).ToArray());
        }

        /// <summary>
        /// Puts a file at the top of the list.
        /// </summary>
        public static void AddFile(string path)
        {
            lock (fileLock)
            {
                var paths = new[] { path }.Concat(Read().Where(p => p != path)).Take(MaximumCount).ToArray();
                Directory.CreateDirectory(BrilaTor.Models.App.ProgramDataPath);
                File.WriteAllLines(ListPath, paths);
            }
        }

        private static string[] Read()
        {
            lock (fileLock)
            {
                return File.Exists(ListPath) ? File.ReadAllLines(ListPath).Where(p => p.Length > 0).ToArray() : new string[0];
            }
        }
    }
}
