// Stands in for the desktop's file dialogs: the path is asked for on the console and the file is
// read or written there; the project's own code does the rest.
using System;
using System.IO;
using System.Threading.Tasks;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using PriteDor.WPF.DependencyImplementation;

namespace HeadlessStart
{
    public class ConsoleFileAccess : IFileAccess
    {
        public bool HasFileAccess => true;

        public Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null)
        {
            return Task.Run(() =>
            {
                string path = AskPath(options, name);
                if (string.IsNullOrEmpty(path))
                    return false;
                try
                {
                    File.WriteAllBytes(path, data);
                }
                catch (Exception exception)
                {
                    Console.WriteLine("[file] " + exception.Message);
                    return false;
                }
                if (options == FilePickerOptions.ProjectFileOpen)
                    LocomotiveProgrammingFileManager.AddFile(path);
                return true;
            });
        }

        public async Task<byte[]> OpenFileAndGetData(FilePickerOptions options)
        {
            using (Stream stream = await OpenFileAndGetStream(options))
            {
                if (stream == null)
                    return null;
                var data = new MemoryStream();
                stream.CopyTo(data);
                return data.ToArray();
            }
        }

        /// <summary>
        /// Null when no path is given or the file can't be read, as when the dialog is cancelled.
        /// </summary>
        public Task<Stream> OpenFileAndGetStream(FilePickerOptions options)
        {
            return Task.Run(() =>
            {
                string path = AskPath(options, null);
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                {
                    Console.WriteLine("[file] no file " + path);
                    return null;
                }
                if (options == FilePickerOptions.ProjectFileOpen)
                    LocomotiveProgrammingFileManager.AddFile(path);
                return (Stream)new MemoryStream(File.ReadAllBytes(path));
            });
        }

        private static string AskPath(FilePickerOptions options, string name)
        {
            Console.WriteLine($"[file] {options.PickerTitle} ({options.FileExtension}{(name == null ? "" : ", " + name)}): path?");
            return Console.ReadLine()?.Trim();
        }
    }
}
