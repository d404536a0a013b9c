/*
 * Identifies the tester among serial devices during discovery. StartDiscovering adds this object
 * to the shared SerialDeviceDiscover instance's identifier list and starts it, and StopDiscovering
 * removes it and stops. CheckDevice takes a WMI device object and requires a vendor/product match
 * in PNPDeviceID and a COM port in Caption. It then opens the port and reads byte by byte for up
 * to about 5 seconds, looking for a frame whose length agrees with its own length field. UseDevice
 * hands the chosen port identifier to SolderaBatchTester.GetInstance inside a serial connection.
 */
using BrilaTor.Models.CommandStations.SolderaBatchTester;
using PriteDor.WPF.Interfaces;
using PriteDor.WPF.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace PriteDor.WPF.DependencyImplementation
{
    public class SolderaBatchTesterDiscoverOverUsb : ISolderaBatchTesterDiscover, ISerialDeviceIdentifier
    {
        public async Task<bool> CheckDevice(ManagementBaseObject device)
        {
            // The pattern is "VID_x.PID_y", where '.' matches any single character between the two
            // parts, and matching ignores case.
            Regex guidRegex = new Regex(string.Format("VID_{0}.PID_{1}", SolderaBatchTester.SolderaBatchTesterSerialVendorId, SolderaBatchTester.SolderaBatchTesterSerialDeviceId), RegexOptions.IgnoreCase);
            Regex comRegex = new Regex("COM(\\d+)", RegexOptions.IgnoreCase);
            if (guidRegex.Match(device.GetPropertyValue("PNPDeviceID").ToString()).Success)
            {
                // The first "COMn" in the caption becomes the port name; for example, a caption
                // ending "(COM5)" gives "COM5".
                Match comMatch = comRegex.Match(device.GetPropertyValue("Caption").ToString());
                if (comMatch.Success)
                {
                    SerialPort serialDevice = new SerialPort(comMatch.Value, (int)SolderaBatchTester.SolderaBatchTesterBaudrate, Parity.None, 8, StopBits.One);
                    // A Read that gets no byte for 5 seconds throws TimeoutException, which the
                    // outer catch swallows, ending the probe. The token is only checked after each
                    // Read returns, so a port sending other data is read for about 5 seconds.
                    serialDevice.ReadTimeout = 5000;
                    string receivedData = "";
                    CancellationTokenSource dataReaderCancellationTokenSource = new CancellationTokenSource();
                    dataReaderCancellationTokenSource.CancelAfter(5000);
                    try
                    {
                        serialDevice.Open();
                        if (serialDevice.IsOpen)
                        {
                            List<byte> messageData = null;
                            do
                            {
                                // Only one byte is read at a time, so incomeLength is at most 1
                                // and the inner loop runs at most once.
                                byte[] incomeByteData = new byte[1];
                                int incomeLength = serialDevice.Read(incomeByteData, 0, incomeByteData.Length);
                                if (dataReaderCancellationTokenSource.Token.IsCancellationRequested || serialDevice == null)
                                {
                                    break;
                                }
                                if (incomeLength > 0)
                                {
                                    byte[] message = null;
                                    for (int i = 0; i < incomeLength; i++)
                                    {
                                        // Byte 1 starts a new frame and discards any partial one,
                                        // byte 4 ends it, and bytes before the first 1 are
                                        // ignored.
                                        if (incomeByteData[i] == 1)
                                        {
                                            messageData = new List<byte>();
                                        }
                                        else if (messageData != null)
                                        {
                                            if (incomeByteData[i] == 4)
                                            {
                                                message = messageData.ToArray();
                                                break;
                                            }
                                            else
                                            {
                                                messageData.Add(incomeByteData[i]);
                                            }
                                        }
                                    }
                                    if (message != null)
                                    {
                                        try
                                        {
                                            if (message.Length > 7)
                                            {
                                                // Bytes 4 and 5 are read as two ASCII hex digits
                                                // giving a count, and the frame must be 6 + 2 ×
                                                // count bytes long. For example, '0','3' gives 3, so
                                                // the frame must be 12 bytes. Frames of 7 bytes or
                                                // fewer are skipped, and parse errors are swallowed.
                                                int controlDataLength = 6 + (int.Parse(string.Format("{0}{1}", Convert.ToChar(message[4]), Convert.ToChar(message[5])), NumberStyles.HexNumber) * 2);
                                                if (message.Length == controlDataLength)
                                                {
                                                    // Assigning the marker replaces any text gathered so
                                                    // far. The append on the next line keeps the marker
                                                    // in the string, so the check below succeeds.
                                                    receivedData = "|PBT|";
                                                }
                                            }
                                        }
                                        catch (Exception){ }
                                    }
                                    // Every received byte is also appended as ASCII text, so the
                                    // marker check works on the accumulated string.
                                    receivedData += Encoding.ASCII.GetString(incomeByteData, 0, incomeLength);
                                }
                                if (receivedData.Contains("|PBT|"))
                                {
                                    try
                                    {
                                        // Closing the port and cancelling the token make the loop
                                        // condition false, so reading stops after this pass.
                                        serialDevice.Close();
                                        dataReaderCancellationTokenSource.Cancel();
                                        await Task.Delay(500);
                                    }
                                    catch (Exception){ }
                                }
                            } while (!dataReaderCancellationTokenSource.Token.IsCancellationRequested && serialDevice != null);
                        }
                    }
                    catch (Exception) {}
                    // This closes a port left open by an exception or timeout before the result is
                    // decided.
                    if (serialDevice != null && serialDevice.IsOpen) {
                        serialDevice.Close();
                        await Task.Delay(500);
                    }
                    if (receivedData.Contains("|PBT|")) {
                        return true;
                    }
                }
            }
            return false;
        }

        public async Task<bool> StartDiscovering()
        {
            // The discoverer is a shared instance, so Stop in StopDiscovering affects every
            // identifier registered with it.
            SerialDeviceDiscover.GetInstance().SerialDeviceIdentifiers.Add(this);
            SerialDeviceDiscover.GetInstance().Start();
            return true;
        }

        public async Task<bool> StopDiscovering()
        {
            SerialDeviceDiscover.GetInstance().SerialDeviceIdentifiers.Remove(this);
            SerialDeviceDiscover.GetInstance().Stop();
            return true;
        }

        public void UseDevice(string deviceIdentifier)
        {
            // The identifier passed here is used directly as the serial connection's port
            // identifier.
            SolderaBatchTester.GetInstance(new SolderaBatchTesterConnectionSerial(deviceIdentifier), null);
        }
    }
}
