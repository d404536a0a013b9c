/*
 * Platform contract for saving bytes to a picked file and opening one as bytes or a stream, each
 * guided by FilePickerOptions.
 */
using System.IO;
using System.Threading.Tasks;
using BrilaTor.Models;

namespace BrilaTor.Interfaces
{
    public interface IFileAccess
    {
        bool HasFileAccess { get; }

        Task<bool> SaveDataToFile(FilePickerOptions options, byte[] data, string name = null);

        Task<byte[]> OpenFileAndGetData(FilePickerOptions options);

        Task<Stream> OpenFileAndGetStream(FilePickerOptions options);
    }
}
