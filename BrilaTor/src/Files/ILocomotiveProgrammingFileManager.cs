using System.Threading.Tasks;

namespace BrilaTor.Files
{
    /// <summary>
    /// The platform's list of recently opened project files.
    /// </summary>
    public interface ILocomotiveProgrammingFileManager
    {
        Task<string[]> LastOpenFiles();
    }
}
