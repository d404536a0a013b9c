using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using BrilaTor.Enums;
using BrilaTor.Models.Abstracts;
using BrilaTor.Models.Cars;

namespace BrilaTor.Models.CommandStations.Esu.Platform2
{
    /// <summary>
    /// An ESU platform-2 station (SmartBox, ECoS 2) on the network. It speaks ESU's text protocol
    /// over TCP: a command line "verb(destination, parameters)" is answered by a block from
    /// "&lt;REPLY ...&gt;" to "&lt;END n (text)&gt;".
    /// </summary>
    public abstract class Base : iCommandStation
    {
        private const string NoCvAccess = "This station's text protocol has no CV access.";

        private readonly TextLineConnection connection;
        private readonly Dictionary<ushort, int> locomotives = new Dictionary<ushort, int>();
        private ushort? powerMode;

        protected Base(string address)
        {
            connection = new TextLineConnection(address);
        }

        public override Task<bool> Connect()
        {
            return Task.Run(() => connection.Connect());
        }

        public override Task Disconnect()
        {
            connection.Close();
            return Task.CompletedTask;
        }

        /// <summary>
        /// 0 stops the station (set(1, stop)); any other mode lets it go (set(1, go)). Until it is
        /// set here, it is the station's own state: 1 while it goes.
        /// </summary>
        public override ushort PowerMode
        {
            get
            {
                if (powerMode == null)
                {
                    powerMode = (ushort)(Send("get(1, status)").Contains("status[GO]") ? 1 : 0);
                }
                return powerMode.Value;
            }
            set
            {
                Send(value == 0 ? "set(1, stop)" : "set(1, go)");
                powerMode = value;
            }
        }

        /// <summary>
        /// Sends "verb(destination)" or "verb(destination, parameters)"; the verb is the
        /// command's name starting in lower case, none for None.
        /// </summary>
        public Task<iResponseMessage> SendCommand(eEsuPlatform2Commands command, string destination, string parameters)
        {
            string name = command.ToString();
            string verb = command == eEsuPlatform2Commands.None ? string.Empty : char.ToLowerInvariant(name[0]) + name.Substring(1);
            string line = verb + "(" + destination + (parameters == null ? string.Empty : ", " + parameters) + ")";
            return Task.Run(() => (iResponseMessage)new ResponseMessage(Send(line)));
        }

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
        /// Sets the speed and direction (dir 1 backward) of the loco object of the car's address.
        /// </summary>
        public override Task SetSpeed(iCar car, Speed speed)
        {
            return Task.Run(() => Send("set(" + Control(car) + ", speed[" + speed.Step + "], dir[" + (speed.IsBackward ? 1 : 0) + "])"));
        }

        public override Task SetFunction(iCar car, byte number, bool state)
        {
            return Task.Run(() => Send("set(" + Control(car) + ", func[" + number + "," + (state ? 1 : 0) + "])"));
        }

        /// <summary>
        /// The loco object of the car's address, found among the station's locomotives
        /// (queryObjects(10, addr) answers "id addr[address]" lines) or created, and taken in
        /// control once.
        /// </summary>
        private int Control(iCar car)
        {
            lock (locomotives)
            {
                ushort address = car.Decoder.Address;
                if (!locomotives.TryGetValue(address, out int id))
                {
                    Match found = Regex.Match(Send("queryObjects(10, addr)"), @"^(\d+) addr\[" + address + @"\]$", RegexOptions.Multiline);
                    id = int.Parse(found.Success ? found.Groups[1].Value : Regex.Match(Send("create(10, addr[" + address + "], append)"), @"id\[(\d+)\]").Groups[1].Value);
                    Send("request(" + id + ", control, force)");
                    locomotives[address] = id;
                }
                return id;
            }
        }

        internal string Send(string line)
        {
            return connection.Send(line, received => received.StartsWith("<END "));
        }

        /// <summary>
        /// Asks each address in the setting "SolderaSmartBoxAddresses" for its base object's info
        /// and raises SolderaSmartBox.SolderaSmartBoxFound for each one that is a SmartBox.
        /// </summary>
        public static void DiscoverSolderaSmartBoxes()
        {
            foreach (string address in TextLineConnection.GetAddresses("SolderaSmartBoxAddresses"))
            {
                Task.Run(() =>
                {
                    var box = new SolderaSmartBox(address);
                    try
                    {
                        // The info's first line names the model: "1 SmartBox".
                        string[] reply = box.Send("get(1, info)").Split('\n');
                        if (reply.Length > 2 && reply[1] == "1 SmartBox")
                        {
                            box.Name = "SmartBox " + address;
                            SolderaSmartBox.OnSolderaSmartBoxFound(box);
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // No station at this address.
                    }
                    box.connection.Close();
                });
            }
        }

        private class ResponseMessage : iResponseMessage
        {
            public string Message { get; }

            public ResponseMessage(string message)
            {
                Message = message;
            }
        }
    }
}
