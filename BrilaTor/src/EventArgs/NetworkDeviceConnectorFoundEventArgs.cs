/*
 * Event data handing over one NetworkDeviceConnectorClient, set in the constructor and read-only
 * afterwards.
 */
using BrilaTor.Models.CommandStations.NetworkDeviceConnector;

namespace BrilaTor.EventArgs
{
    public class NetworkDeviceConnectorFoundEventArgs : System.EventArgs
    {
        public NetworkDeviceConnectorClient NetworkDeviceConnectorClient { get; }

        public NetworkDeviceConnectorFoundEventArgs(NetworkDeviceConnectorClient networkDeviceConnectorClient)
        {
            NetworkDeviceConnectorClient = networkDeviceConnectorClient;
        }
    }
}
