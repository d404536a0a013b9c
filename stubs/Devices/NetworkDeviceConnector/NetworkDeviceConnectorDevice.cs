// Stands in for a NetworkDeviceConnector on the network: a device that announces itself with a
// name and a picture. One request line, one reply line: NAME gives "OK name", PICTURE gives
// "OK " and the picture's bytes in base64; anything else "ERR unknown command".
using System;

namespace Devices.NetworkDeviceConnector
{
    public class NetworkDeviceConnectorDevice : TcpLineDevice
    {
        private readonly string name;
        private readonly byte[] picture;

        public NetworkDeviceConnectorDevice(string name, byte[] picture)
        {
            this.name = name;
            this.picture = picture;
        }

        protected override string Answer(int session, string line)
        {
            switch (line.ToUpperInvariant())
            {
                case "NAME":
                    return "OK " + name;
                case "PICTURE":
                    return "OK " + Convert.ToBase64String(picture);
                default:
                    return "ERR unknown command";
            }
        }
    }
}
