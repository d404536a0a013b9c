/*
 * Plugs the Soldera smart measure car into the shared serial-port scan. It registers itself with
 * the SerialDeviceDiscover singleton, recognises the car's port by USB vendor and product IDs, and
 * hands a matching port to SmartMeasureCar through a new serial connection.
 */
using BrilaTor.Models.Cars.SolderaMeasureCar;
using PriteDor.WPF.DependencyImplementation;
using PriteDor.WPF.Interfaces;
using PriteDor.WPF.Models;
using System;
using System.Management;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PriteDor.WPF.DependencyImplementation
{
    class SolderaSmartMeasureCarDiscoverOverUsb : IMeasureCarConnectionHandler, ISerialDeviceIdentifier
    {
        public async Task<bool> CheckDevice(ManagementBaseObject device)
        {
            // The PNP device ID must contain "VID_<vendor>", any single character, then
            // "PID_<device>", ignoring case. The caption must also contain "COM" followed by
            // digits.
            Regex regexFindPortDevice = new Regex(String.Format(@"VID_{0}.PID_{1}", SmartMeasureCar.SolderaSmartMeasureCarVendorId, SmartMeasureCar.SolderaSmartMeasureCarDeviceId), RegexOptions.IgnoreCase);
            Regex regexFindPortName = new Regex(@"COM(\d+)", RegexOptions.IgnoreCase);

            if (regexFindPortDevice.Match(device.GetPropertyValue("PNPDeviceID").ToString()).Success)
            {
                var portName = regexFindPortName.Match(device.GetPropertyValue("Caption").ToString());
                if (portName.Success)
                {
                    return true;
                }
            }
            return false;
        }

        public void Discover()
        {
            SerialDeviceDiscover.GetInstance().SerialDeviceIdentifiers.Add(this);
            SerialDeviceDiscover.GetInstance().Start();
        }

        public void Stop()
        {
            SerialDeviceDiscover.GetInstance().SerialDeviceIdentifiers.Remove(this);
        }

        public void UseDevice(string deviceIdentifier)
        {
            SmartMeasureCar.GetInstance(new SolderaSmartMeasureCarConnectionSerial(deviceIdentifier));
        }
    }
}
