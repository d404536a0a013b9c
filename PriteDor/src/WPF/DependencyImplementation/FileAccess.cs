/*
 * Implements IFileAccess for WPF with the standard save and open dialogs. SaveDataToFile runs a
 * SaveFileDialog on the calling thread and writes the bytes to the chosen path. The two open
 * methods post their work to the main thread and return a Task completed from there. Each shows an
 * invisible topmost host window whose Loaded handler runs the OpenFileDialog, reads or opens the
 * file, then closes the host. Saving, or opening as a stream, with the project-file options also
 * records the path in LocomotiveProgrammingFileManager.
 */
using Microsoft.Win32;
using BrilaTor.Interfaces;
using BrilaTor.Models;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Xamarin.Forms;

namespace PriteDor.WPF.DependencyImplementation
{
    public class FileAccess : IFileAccess
    {
        /// <summary>
        /// Constant true; no access check is made.
        /// </summary>
        public bool HasFileAccess
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns true only when the user confirms a path and every byte is written. A cancelled
        /// dialog gives false, and so does any exception from the dialog, the path or the write,
        /// which is caught here. name only preselects the file name.
        /// </summary>
        public async Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null)
        {
            try
            {
                SaveFileDialog saveFileDialog = new SaveFileDialog();
                foreach (var fileType in options.FileTypes.Value)
                {
                    saveFileDialog.Filter = fileType;
                }

                // Each character listed by Path.GetInvalidPathChars in the suggested name is
                // replaced by '_' before the dialog shows it.
                if (!string.IsNullOrEmpty(name))
                {
                    foreach (var c in System.IO.Path.GetInvalidPathChars())
                    {
                        name = name.Replace(c, '_');
                    }
                    saveFileDialog.FileName = name;
                }
                saveFileDialog.Title = options.PickerTitle;

                if (saveFileDialog.ShowDialog() == true)
                {
                    // The check is case-sensitive and ignores the dot: with extension "abc",
                    // "track" becomes "track.abc", while "track.abc" stays as it is.
                    if (!string.IsNullOrEmpty(options.FileExtension) && !saveFileDialog.FileName.EndsWith(options.FileExtension))
                    {
                        saveFileDialog.FileName += "." + options.FileExtension;
                    }
                    // FileMode.Create truncates an existing file, so a shorter save leaves no old
                    // bytes at its end.
                    using (FileStream fs = File.Open(saveFileDialog.FileName, FileMode.Create))
                    {
                        await fs.WriteAsync(data, 0, data.Length);
                    }
                    // Registration happens only after the stream is closed, and only when options
                    // equals FilePickerOptions.ProjectFileOpen.
                    if (options == FilePickerOptions.ProjectFileOpen)
                        LocomotiveProgrammingFileManager.AddFile(saveFileDialog.FileName);
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        /// <summary>
        /// Result is the whole file as bytes, or null on cancel or failure. The returned Task
        /// completes only after the main thread has run the posted action.
        /// </summary>
        public Task<byte[]> OpenFileAndGetData(FilePickerOptions options)
        {
            TaskCompletionSource<byte[]> task = new TaskCompletionSource<byte[]>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    foreach (var fileType in options.FileTypes.Value)
                    {
                        openFileDialog.Filter = fileType;
                    }
                    openFileDialog.Title = options.PickerTitle;

                    // This hidden window only hosts the dialog: its modal ShowDialog below raises
                    // Loaded, where the file dialog runs, and returns once the handler closes it.
                    var openFileWindow = new Window()
                    {
                        ResizeMode = ResizeMode.NoResize,
                        WindowStyle = WindowStyle.None,
                        Topmost = true,
                        Visibility = Visibility.Hidden,
                        Content = openFileDialog
                    };
                    byte[] data = null;
                    // The handler closes the host only after ReadAsync finishes. The host's
                    // ShowDialog keeps the main thread dispatching until then, so data is filled
                    // in before SetResult reads it.
                    openFileWindow.Loaded += async (s, e) =>
                    {
                        try
                        {
                            if (openFileDialog.ShowDialog() == true)
                            {
                                // Opened for reading only and shared, so a read-only file or one
                                // open in another program is read too.
                                using (FileStream fs = File.Open(openFileDialog.FileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite))
                                {
                                    data = new byte[fs.Length];
                                    await fs.ReadAsync(data, 0, (int)fs.Length);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            data = null;
                        }
                        // Closing the host window ends its ShowDialog below.
                        openFileWindow.Close();
                    };
                    openFileWindow.ShowDialog();
                    openFileWindow.Close();
                    task.SetResult(data);
                }
                catch (Exception e)
                {
                    task.SetResult(null);
                }
            });
            return task.Task;
        }

        /// <summary>
        /// Hands back the open FileStream itself rather than its bytes, and the caller then owns it
        /// and must dispose it. The result is null on cancel or error.
        /// </summary>
        public Task<Stream> OpenFileAndGetStream(FilePickerOptions options)
        {
            TaskCompletionSource<Stream> task = new TaskCompletionSource<Stream>();
            Device.BeginInvokeOnMainThread(() =>
            {
                try
                {
                    OpenFileDialog openFileDialog = new OpenFileDialog();
                    foreach (var fileType in options.FileTypes.Value)
                    {
                        openFileDialog.Filter = fileType;
                    }
                    openFileDialog.Title = options.PickerTitle;

                    var openFileWindow = new Window()
                    {
                        ResizeMode = ResizeMode.NoResize,
                        WindowStyle = WindowStyle.None,
                        Topmost = true,
                        Visibility = Visibility.Hidden,
                        Content = openFileDialog
                    };
                    openFileWindow.Loaded += async (s, e) =>
                    {
                        try
                        {
                            if (openFileDialog.ShowDialog() == true)
                            {
                                // Opened for reading only and shared, as in OpenFileAndGetData.
                                task.SetResult(File.Open(openFileDialog.FileName, FileMode.Open, System.IO.FileAccess.Read, FileShare.ReadWrite));
                                // Runs after the result is set, so a failure here does not change
                                // the stream the caller receives.
                                if (options == FilePickerOptions.ProjectFileOpen)
                                    LocomotiveProgrammingFileManager.AddFile(openFileDialog.FileName);
                            }
                            else
                            {
                                task.SetResult(null);
                            }
                        }
                        catch (Exception ex)
                        {
                            // TrySetResult is used because, when AddFile throws, the result
                            // already holds the stream and SetResult would throw again.
                            task.TrySetResult(null);
                        }
                        // Closing the host window ends its ShowDialog below.
                        openFileWindow.Close();
                    };
                    openFileWindow.ShowDialog();
                    openFileWindow.Close();
                }
                catch (Exception e)
                {
                    task.SetResult(null);
                }
            });
            return task.Task;
        }
    }
}
