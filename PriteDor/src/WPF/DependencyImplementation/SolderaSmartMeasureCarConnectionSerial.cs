using BrilaTor.Models.Cars.SolderaMeasureCar;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace PriteDor.WPF.DependencyImplementation
{
    /// <summary>
    /// Serial link to the measure car. It opens the COM port, reads on a background task and raises
    /// one event per carriage-return terminated line.
    /// </summary>
    class SolderaSmartMeasureCarConnectionSerial : IMeasureCarConnection
    {
        /// <summary>
        /// Holds the bytes of the line received so far. Only SerialReadData touches it, and it
        /// carries partial lines across reads.
        /// </summary>
        private Queue<byte> dataReaderBuffer = new Queue<byte>();

        public string Identifier { get; private set; } = string.Empty;
        public string Name { get; private set; } = string.Empty;

        public SolderaSmartMeasureCarConnectionSerial(string identifier)
        {
            Identifier = identifier;
            Name = BrilaTor.Translation.Translation.GetTranslation("title.solderaSmartMeasureCar");
        }

        public CancellationTokenSource DataReaderCancellationTokenSource { get; set; }

        /// <summary>
        /// The result of the last Connect, which a Connect while the port is open or still opening
        /// answers with.
        /// </summary>
        private Task<bool> connecting;

        public SerialPort SerialDevice { get; private set; }

        public bool IsConnected
        {
            get
            {
                // True once Open has succeeded, until Disconnect or a lost line.
                return SerialDevice?.IsOpen == true;
            }
        }

        /// <summary>
        /// Opens the port on its own thread, so the retries never block the caller. The result is
        /// true once the port is open and reading, and false on any open error, on access denied
        /// that lasts 5 s, or when Disconnect ends the attempt.
        /// </summary>
        public Task<bool> Connect()
        {
            TaskCompletionSource<bool> response = new TaskCompletionSource<bool>();
            if (SerialDevice == null)
            {
                connecting = response.Task;
                new Thread(new ThreadStart(() =>
                {
                    // Cancelation Token, made before the port, so Disconnect can end the attempt too
                    CancellationTokenSource cancellation = DataReaderCancellationTokenSource = new CancellationTokenSource();
                    SerialPort serialDevice = SerialDevice = new SerialPort(Identifier, 250000, Parity.None, 8, StopBits.One);
                    if (SerialDevice == null)
                    {
                        response.SetResult(false);
                        return;
                    }
                    serialDevice.Handshake = Handshake.RequestToSend;
                    // Access denied is retried every 250 ms for up to 5 s until the port opens; a
                    // port that opens after Disconnect is closed again below.
                    int retries = 20;
                    while (!serialDevice.IsOpen || cancellation.IsCancellationRequested)
                    {
                        try
                        {
                            cancellation.Token.ThrowIfCancellationRequested();
                            serialDevice.Open();
                        }
                        catch (UnauthorizedAccessException uae) when (--retries > 0)
                        {
                            // Do Nothing, Retry, Something else is currently connecting
                            Thread.Sleep(250);
                        }
                        catch (Exception e)
                        {
                            // Any other error, the last retry or Disconnect ends the attempt and
                            // clears the port, so IsConnected reads false again.
                            response.SetResult(false);
                            serialDevice.Dispose();
                            SerialDevice = null;
                            return;
                        }
                    }

                    // Receive Data
                    Task.Run(new Action(() => { SerialReadData(); }));

                    // The result is set only after the token source and reader task exist, so
                    // Disconnect can rely on both.
                    response.SetResult(true);
                })).Start();
            }
            else
            {
                return connecting;
            }
            return response.Task;
        }

        /// <summary>
        /// Reads in chunks of up to 1024 bytes. Every CR (13) ends a line, which is raised without
        /// the CR. LF bytes stay in the data.
        /// </summary>
        private void SerialReadData()
        {
            do
            {
                byte[] buffer = new byte[1024];
                int len = 0;
                try
                {
                    len = SerialDevice.Read(buffer, 0, buffer.Length);
                }
                catch (Exception e)
                {
                    // A read error, such as the port being disposed by Disconnect, is logged and
                    // leaves len at 0. The check below then decides whether to stop. A line lost
                    // without Disconnect (the car unplugged) ends the connection the same way.
                    Debug.Print($"SerialDevice.Read Exception {e.ToString()}");
                    if (!DataReaderCancellationTokenSource.IsCancellationRequested)
                    {
                        Disconnect();
                    }
                }

                // Serial Port closed, stop thread
                if (DataReaderCancellationTokenSource.Token.IsCancellationRequested || SerialDevice == null)
                {
                    break;
                }

                if (len > 0)
                {
                    for (int i = 0; i < len; i++)
                    {
                        // For example, received bytes 0x41 0x42 0x0D raise one event with [0x41,
                        // 0x42] and empty the buffer.
                        if (buffer[i] == 13)
                        {
                            OnMeasureCarConnectionReceiveData(dataReaderBuffer.ToArray());
                            dataReaderBuffer.Clear();
                        }
                        else
                        {
                            dataReaderBuffer.Enqueue(buffer[i]);
                        }
                    }

                }

            } while (!DataReaderCancellationTokenSource.Token.IsCancellationRequested && SerialDevice != null);

        }

        /// <summary>
        /// Cancels first, so the reader leaves its loop when its blocked Read fails on the disposed
        /// port. A port still opening is given up. Always returns true.
        /// </summary>
        public async Task<bool> Disconnect()
        {
            if (SerialDevice != null)
            {
                DataReaderCancellationTokenSource.Cancel();
                SerialDevice.Dispose();
                SerialDevice = null;
            }
            return true;
        }

        /// <summary>
        /// Returns false when not connected. Write errors are not caught and reach the caller.
        /// </summary>
        public async Task<bool> SendCommand(byte[] data)
        {
            if (IsConnected)
            {
                if (SerialDevice != null)
                {
                    SerialDevice.Write(data, 0, data.Length);
                    return true;
                }
                return false;
            }
            return false;
        }

        public eMeasureCarConnectionType ConnectionType
        {
            get
            {
                return eMeasureCarConnectionType.Serial;
            }
        }

        public event EventHandler<MeasureCarConnectionReceiveDataEventArgs> MeasureCarConnectionReceiveData;
        /// <summary>
        /// Called without an argument, this raises the event with null data.
        /// </summary>
        public void OnMeasureCarConnectionReceiveData(byte[] data = null) => this.MeasureCarConnectionReceiveData?.Invoke(this, new MeasureCarConnectionReceiveDataEventArgs(data));
    }
}
