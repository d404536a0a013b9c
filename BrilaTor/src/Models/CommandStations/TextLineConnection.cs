using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace BrilaTor.Models.CommandStations
{
    /// <summary>
    /// TCP connection to a network station given as "host:port": sends one request line and reads
    /// the reply lines up to the one that ends the reply. Opened on first use, one request at a time;
    /// a failed request closes it, the next one opens it again.
    /// </summary>
    internal class TextLineConnection
    {
        private readonly object sync = new object();
        private TcpClient client;
        private StreamReader reader;
        private StreamWriter writer;

        public string Address { get; }

        public TextLineConnection(string address)
        {
            Address = address;
        }

        /// <summary>
        /// The addresses listed in a setting (a ';'-separated list of host:port).
        /// </summary>
        public static string[] GetAddresses(string settingKey)
        {
            return (App.GetSetting(settingKey, string.Empty) ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string Send(string line, Func<string, bool> isLastLine)
        {
            lock (sync)
            {
                try
                {
                    if (client == null)
                    {
                        Open();
                    }
                    writer.WriteLine(line);
                    var reply = new StringBuilder();
                    string received;
                    do
                    {
                        received = reader.ReadLine();
                        if (received == null)
                        {
                            throw new IOException("Connection closed by " + Address);
                        }
                        reply.Append(reply.Length > 0 ? "\n" : string.Empty).Append(received);
                    }
                    while (!isLastLine(received));
                    return reply.ToString();
                }
                catch (Exception)
                {
                    Close();
                    throw;
                }
            }
        }

        /// <summary>
        /// Opens the connection unless it is open; false when the station does not take it.
        /// </summary>
        public bool Connect()
        {
            lock (sync)
            {
                try
                {
                    if (client == null)
                    {
                        Open();
                    }
                    return true;
                }
                catch (Exception)
                {
                    Close();
                    return false;
                }
            }
        }

        public void Close()
        {
            lock (sync)
            {
                client?.Dispose();
                client = null;
            }
        }

        private void Open()
        {
            int colon = Address.LastIndexOf(':');
            client = new TcpClient(Address.Substring(0, colon).Trim(), int.Parse(Address.Substring(colon + 1)));
            client.ReceiveTimeout = 5000;
            reader = new StreamReader(client.GetStream(), Encoding.UTF8);
            writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true };
        }
    }
}
