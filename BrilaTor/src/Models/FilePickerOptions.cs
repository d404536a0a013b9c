using System.Collections.Generic;

namespace BrilaTor.Models
{
    /// <summary>
    /// What a file dialog offers: its title, the file types and the extension a saved file gets.
    /// </summary>
    public class FilePickerOptions
    {
        /// <summary>
        /// Opening a locomotive programming (project) file.
        /// </summary>
        public static FilePickerOptions ProjectFileOpen { get; } = new FilePickerOptions
        {
            PickerTitle = "Open project",
            FileExtension = "json",
            FileTypes = new FileTypeList(new[] { "Project files (*.json)|*.json" })
        };

        public string PickerTitle { get; set; }

        /// <summary>
        /// Extension without a leading dot, e.g. "json".
        /// </summary>
        public string FileExtension { get; set; }

        public FileTypeList FileTypes { get; set; }

        /// <summary>
        /// The file types as the platform's dialog takes them (on the desktop, filter strings
        /// such as "Text|*.txt").
        /// </summary>
        public class FileTypeList
        {
            public FileTypeList(IEnumerable<string> value)
            {
                Value = value;
            }

            public IEnumerable<string> Value { get; }
        }
    }
}
