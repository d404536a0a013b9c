/*
 * Turns the batch tester's serial byte stream into FrameReceived events. Connect opens the port
 * and starts one background reader thread for it. The reader cuts frames out of the stream, and
 * OnFrame checks and decodes each one, with handlers running on that reader thread. Disconnect
 * closes the port and clears serialDevice, and the reader stops once its own port is no longer
 * current.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace BrilaTor.Models.CommandStations.SolderaBatchTester
{
    /// <summary>
    /// Serial link to the batch tester. A frame is 0x01, four characters naming it, two hex digits
    /// giving the number of data bytes, each data byte as two hex digits, and 0x04.
    /// </summary>
    public class SolderaBatchTesterConnectionSerial
    {
        private SerialPort serialDevice;

        public SolderaBatchTesterConnectionSerial(string portName)
        {
            PortName = portName;
        }

        public string PortName { get; private set; }

        public bool IsConnected => serialDevice != null && serialDevice.IsOpen;

        public event EventHandler<SolderaBatchTesterFrameReceivedEventArgs> FrameReceived;

        public Task<bool> Connect()
        {
            if (IsConnected)
            {
                return Task.FromResult(true);
            }
            try
            {
                serialDevice = new SerialPort(PortName, (int)SolderaBatchTester.SolderaBatchTesterBaudrate, Parity.None, 8, StopBits.One);
                // Read gives up after 500 ms with a TimeoutException, so the reader loop wakes
                // regularly to recheck its port.
                serialDevice.ReadTimeout = 500;
                serialDevice.Open();
            }
            catch (Exception)
            {
                // A failed open leaves no port, so IsConnected stays false and no reader starts.
                serialDevice = null;
                return Task.FromResult(false);
            }
            // The thread keeps its own port in a local, so after Disconnect and a new Connect the
            // old reader sees a different serialDevice and ends.
            SerialPort device = serialDevice;
            new Thread(() => ReadFrames(device)) { IsBackground = true }.Start();
            return Task.FromResult(true);
        }

        public Task<bool> Disconnect()
        {
            if (serialDevice != null)
            {
                serialDevice.Close();
                serialDevice = null;
            }
            return Task.FromResult(true);
        }

        private void ReadFrames(SerialPort device)
        {
            List<byte> frame = null;
            byte[] buffer = new byte[256];
            while (device == serialDevice && device.IsOpen)
            {
                int length;
                try
                {
                    length = device.Read(buffer, 0, buffer.Length);
                }
                catch (TimeoutException)
                {
                    // An idle port is normal; loop and recheck the port.
                    continue;
                }
                catch (Exception)
                {
                    // Any other error, such as the port closing during Read, ends the reader.
                    break;
                }
                for (int i = 0; i < length; i++)
                {
                    // The frame list lives across reads, so a frame may span several Read calls. A
                    // new 0x01 drops any unfinished frame, and bytes outside a frame, including a
                    // stray 0x04, are ignored.
                    if (buffer[i] == 1)
                    {
                        frame = new List<byte>();
                    }
                    else if (frame != null && buffer[i] == 4)
                    {
                        OnFrame(frame.ToArray());
                        frame = null;
                    }
                    else if (frame != null)
                    {
                        frame.Add(buffer[i]);
                    }
                }
            }
        }

        /// <summary>
        /// Drops a frame whose length does not match its count or whose data is not hex.
        /// </summary>
        private void OnFrame(byte[] frame)
        {
            if (frame.Length < 6)
            {
                return;
            }
            string text = Encoding.ASCII.GetString(frame);
            int count;
            // Example: payload "ABCD02FF10" has count 2 and length 10 = 6 + 2 * 2, so it passes
            // with command "ABCD" and data 0xFF, 0x10; count 00 with six characters gives empty
            // data.
            if (!int.TryParse(text.Substring(4, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out count) || frame.Length != 6 + count * 2)
            {
                return;
            }
            byte[] data = new byte[count];
            for (int i = 0; i < count; i++)
            {
                // Bytes above 0x7F decode as '?' through ASCII and fail here; one bad pair drops
                // the whole frame.
                if (!byte.TryParse(text.Substring(6 + i * 2, 2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out data[i]))
                {
                    return;
                }
            }
            FrameReceived?.Invoke(this, new SolderaBatchTesterFrameReceivedEventArgs(text.Substring(0, 4), data));
        }
    }
}
