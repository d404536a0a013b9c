using System.Management;
using System.Threading.Tasks;

namespace PriteDor.WPF.Interfaces
{
    /// <summary>
    /// Asked by SerialDeviceDiscover for each COM port found: CheckDevice tells whether the port
    /// is this identifier's device, UseDevice then takes it.
    /// </summary>
    public interface ISerialDeviceIdentifier
    {
        Task<bool> CheckDevice(ManagementBaseObject device);

        void UseDevice(string deviceIdentifier);
    }
}
