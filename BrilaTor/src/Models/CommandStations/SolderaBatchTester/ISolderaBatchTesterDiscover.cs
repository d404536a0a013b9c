using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaBatchTester
{
    /// <summary>
    /// Finds batch testers on the platform and hands each one to SolderaBatchTester.GetInstance.
    /// </summary>
    public interface ISolderaBatchTesterDiscover
    {
        Task<bool> StartDiscovering();
        Task<bool> StopDiscovering();
    }
}
