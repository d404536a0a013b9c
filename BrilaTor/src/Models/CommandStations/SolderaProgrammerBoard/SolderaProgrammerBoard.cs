using System;
using System.IO;
using System.Threading.Tasks;
using BrilaTor.EventArgs;
using BrilaTor.Models.Abstracts;

namespace BrilaTor.Models.CommandStations.SolderaProgrammerBoard
{
    /// <summary>
    /// The SOLDERA ProgrammerBoard on the network: one request line, one reply line over TCP
    /// (INFO, POWER n, READ cv, WRITE cv value, POMREAD address cv, POMWRITE address cv value;
    /// replies "OK [value]" or "ERR text").
    /// </summary>
    public class SolderaProgrammerBoard : iCommandStation
    {
        public static event EventHandler<SolderaProgrammerBoardFoundEventArgs> SolderaProgrammerBoardFound;

        private readonly TextLineConnection connection;
        private ushort powerMode;

        public SolderaProgrammerBoard(string address)
        {
            connection = new TextLineConnection(address);
        }

        /// <summary>
        /// With RailCom the board reads and writes CVs on the main track (POM), without it on the
        /// programming track.
        /// </summary>
        public bool IsUsingRailcom { get; set; }

        public override bool IsProgrammingOnMain => IsUsingRailcom;

        public override Task<bool> Connect()
        {
            return Task.Run(() => connection.Connect());
        }

        public override Task Disconnect()
        {
            connection.Close();
            return Task.CompletedTask;
        }

        public override ushort PowerMode
        {
            get
            {
                return powerMode;
            }
            set
            {
                Request("POWER " + value);
                powerMode = value;
            }
        }

        public override Task<byte?> ReadConfigurationVariableProgrammingTrack(ushort index)
        {
            return Task.Run(() => ReadValue("READ " + index));
        }

        public override Task<bool> WriteConfigurationVariableProgrammingTrack(ushort index, byte value)
        {
            return Task.Run(() => ReadValue("WRITE " + index + " " + value) != null);
        }

        public override Task<byte?> ReadConfigurationVariablePom(ushort address, ushort index)
        {
            return Task.Run(() => ReadValue("POMREAD " + address + " " + index));
        }

        public override Task<bool> WriteConfigurationVariablePom(ushort address, ushort index, byte value)
        {
            return Task.Run(() => ReadValue("POMWRITE " + address + " " + index + " " + value) != null);
        }

        /// <summary>
        /// Asks each address in the setting "SolderaProgrammerBoardAddresses" who it is and raises
        /// SolderaProgrammerBoardFound for each ProgrammerBoard.
        /// </summary>
        public static void DiscoverSolderaProgrammerBoards()
        {
            foreach (string address in TextLineConnection.GetAddresses("SolderaProgrammerBoardAddresses"))
            {
                Task.Run(() =>
                {
                    var board = new SolderaProgrammerBoard(address);
                    try
                    {
                        board.Name = board.Request("INFO");
                        if (board.Name.StartsWith("SolderaProgrammerBoard"))
                        {
                            SolderaProgrammerBoardFound?.Invoke(null, new SolderaProgrammerBoardFoundEventArgs(board));
                            return;
                        }
                    }
                    catch (Exception)
                    {
                        // No board at this address.
                    }
                    board.connection.Close();
                });
            }
        }

        /// <summary>
        /// Sends one request line and gives the text after "OK", null when the decoder gave no
        /// answer; another "ERR" reply throws.
        /// </summary>
        private string Request(string line)
        {
            string reply = connection.Send(line, received => true);
            if (reply == "ERR no answer")
            {
                return null;
            }
            if (reply != "OK" && !reply.StartsWith("OK "))
            {
                throw new IOException(connection.Address + ": " + line + ": " + reply);
            }
            return reply.Length > 3 ? reply.Substring(3) : string.Empty;
        }

        private byte? ReadValue(string line)
        {
            string text = Request(line);
            return text == null ? (byte?)null : text.Length == 0 ? (byte)0 : byte.Parse(text);
        }
    }
}
