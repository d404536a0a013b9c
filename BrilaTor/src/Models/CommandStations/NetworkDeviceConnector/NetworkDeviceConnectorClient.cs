using System;
using System.IO;
using System.Threading.Tasks;
using BrilaTor.EventArgs;
using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.CommandStations.NetworkDeviceConnector
{
    /// <summary>
    /// A NetworkDeviceConnector on the network, shown with the name and picture it announces. One
    /// request line, one reply line over TCP: NAME and PICTURE (base64), replies "OK ..." or
    /// "ERR text".
    /// </summary>
    public class NetworkDeviceConnectorClient : iCommandStation
    {
        public static event EventHandler<NetworkDeviceConnectorFoundEventArgs> NetworkDeviceConnectorFound;

        private const string NoCvAccess = "A NetworkDeviceConnector has no CV access.";

        private byte[] picture;

        /// <summary>
        /// A new stream over the announced picture on each read, as an image source reads it once.
        /// </summary>
        public Stream Picture => new MemoryStream(picture);

        public override Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index)
        {
            throw new NotSupportedException(NoCvAccess);
        }

        public override Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value)
        {
            throw new NotSupportedException(NoCvAccess);
        }

        public override Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index)
        {
            throw new NotSupportedException(NoCvAccess);
        }

        public override Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value)
        {
            throw new NotSupportedException(NoCvAccess);
        }

        /// <summary>
        /// Asks each address in the setting "NetworkDeviceConnectorAddresses" for its name and
        /// picture and raises NetworkDeviceConnectorFound for each one that answers.
        /// </summary>
        public static void DiscoverNetworkDeviceConnectors()
        {
            foreach (string address in TextLineConnection.GetAddresses("NetworkDeviceConnectorAddresses"))
            {
                Task.Run(() =>
                {
                    var connection = new TextLineConnection(address);
                    try
                    {
                        string name = connection.Send("NAME", received => true);
                        string picture = connection.Send("PICTURE", received => true);
                        if (name.StartsWith("OK ") && picture.StartsWith("OK "))
                        {
                            var client = new NetworkDeviceConnectorClient { Name = name.Substring(3), picture = Convert.FromBase64String(picture.Substring(3)) };
                            NetworkDeviceConnectorFound?.Invoke(null, new NetworkDeviceConnectorFoundEventArgs(client));
                        }
                    }
                    catch (Exception)
                    {
                        // No connector at this address.
                    }
                    connection.Close();
                });
            }
        }
    }
}
