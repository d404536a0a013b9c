using BrilaTor.Interfaces;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// The desktop's platform services.
    /// </summary>
    public class PlatformSpecificCode : IPlatformSpecificCode
    {
        /// <summary>
        /// The program-data folder (logs, settings, product database).
        /// </summary>
        public static string SolderaProgramDataPath
        {
            get
            {
                return BrilaTor.Models.App.ProgramDataPath;
            }
        }
    }
}
