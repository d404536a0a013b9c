/*
 * Keeps one tester per serial port name. GetInstance registers a tester under its connection's
 * port name and subscribes the caller's frame handler. Only for a new tester does it connect in
 * the background, and it drops the registration if connecting fails, so a later call can try
 * again.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaBatchTester
{
    /// <summary>
    /// The SOLDERA batch tester on its serial connection. There is one instance per port.
    /// </summary>
    public class SolderaBatchTester
    {
        public const uint SolderaBatchTesterBaudrate = 115200;
        public const string SolderaBatchTesterSerialVendorId = "0483";
        public const string SolderaBatchTesterSerialDeviceId = "5740";

        private static readonly Dictionary<string, SolderaBatchTester> instances = new Dictionary<string, SolderaBatchTester>();

        /// <summary>
        /// Returns the tester on this connection, opening the connection for a new one. frameReceived,
        /// when given, gets every frame the tester sends.
        /// </summary>
        public static SolderaBatchTester GetInstance(SolderaBatchTesterConnectionSerial connection, EventHandler<SolderaBatchTesterFrameReceivedEventArgs> frameReceived)
        {
            SolderaBatchTester batchTester;
            // Set inside the lock, so only the call that created the tester starts connecting,
            // even when two calls race.
            bool isNew = false;
            lock (instances)
            {
                if (!instances.TryGetValue(connection.PortName, out batchTester))
                {
                    batchTester = new SolderaBatchTester(connection);
                    instances.Add(connection.PortName, batchTester);
                    isNew = true;
                }
            }
            if (frameReceived != null)
            {
                // This also runs for an existing tester, so every call with a handler adds a
                // subscription to the shared connection.
                batchTester.Connection.FrameReceived += frameReceived;
            }
            if (isNew)
            {
                // GetInstance returns before connecting ends, so the caller may get a tester that
                // is not yet connected.
                Task.Run(async () =>
                {
                    if (!await connection.Connect())
                    {
                        lock (instances)
                        {
                            instances.Remove(connection.PortName);
                        }
                    }
                });
            }
            return batchTester;
        }

        private SolderaBatchTester(SolderaBatchTesterConnectionSerial connection)
        {
            Connection = connection;
        }

        public SolderaBatchTesterConnectionSerial Connection { get; private set; }
    }
}
