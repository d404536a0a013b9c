// Shared part of the TCP device stand-ins (ESU platform 2, ProgrammerBoard, NetworkDeviceConnector):
// listens on 127.0.0.1, reads one request line at a time and writes the device's answer back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Devices
{
    public abstract class TcpLineDevice : IDisposable
    {
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private TcpListener listener;
        private int nextSession;

        public int Port { get; private set; }

        /// <summary>
        /// "127.0.0.1:port", the form the address settings take.
        /// </summary>
        public string Address => "127.0.0.1:" + Port;

        /// <summary>
        /// Starts listening; port 0 takes a free port.
        /// </summary>
        public TcpLineDevice Start(int port = 0)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
            return this;
        }

        /// <summary>
        /// Stops listening and closes the open connections.
        /// </summary>
        public void Dispose()
        {
            listener?.Stop();
            lock (clients)
            {
                clients.ForEach(client => client.Close());
            }
        }

        /// <summary>
        /// Answers one request line of a connection; the answer may span several lines.
        /// </summary>
        protected abstract string Answer(int session, string line);

        protected virtual void SessionClosed(int session)
        {
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                int session = Interlocked.Increment(ref nextSession);
                lock (clients)
                {
                    clients.Add(client);
                }
                // A thread of its own, as the connection blocks it while waiting for the next line.
                new Thread(() => Serve(client, session)) { IsBackground = true }.Start();
            }
        }

        private void Serve(TcpClient client, int session)
        {
            try
            {
                using (client)
                using (var reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                using (var writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { NewLine = "\n", AutoFlush = true })
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (line.Trim().Length > 0)
                        {
                            writer.WriteLine(Answer(session, line.Trim()));
                        }
                    }
                }
            }
            catch (Exception e) when (e is IOException || e is ObjectDisposedException)
            {
            }
            finally
            {
                lock (clients)
                {
                    clients.Remove(client);
                }
                SessionClosed(session);
            }
        }
    }
}
