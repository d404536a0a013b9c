// Stand-in devices for BrilaTor's stations: starts the device stand-ins named on the command line.
using System;

namespace Devices
{
    /// <summary>
    /// Splits each argument into a device name, an optional port and, for SmartProgrammer, an
    /// optional "new", then starts that device and prints where it listens. Once every argument is
    /// handled, a MeasureCar takes its speed from the SmartProgrammer's loco if both were started,
    /// and each console line goes to the programmer until an empty line.
    /// </summary>
    public static class Program
    {
        /// <summary>Arguments: device names, each optionally with ":port" (else a free port; 0 too).</summary>
        public static void Main(string[] args)
        {
            SmartProgrammer.SmartProgrammerDevice programmer = null;
            MeasureCar.MeasureCarDevice measureCar = null;
            foreach (string arg in args)
            {
                string[] nameAndPort = arg.Split(':');
                int port = nameAndPort.Length > 1 ? int.Parse(nameAndPort[1]) : 0;
                if (nameAndPort[0] == "SmartBox" || nameAndPort[0] == "ECoS2")
                {
                    var station = new EsuPlatform2.EsuPlatform2Device(nameAndPort[0]);
                    string name = nameAndPort[0];
                    station.Reported += state => Console.WriteLine(name + ": " + state);
                    Console.WriteLine(name + " on " + station.Start(port).Address);
                }
                if (nameAndPort[0] == "ProgrammerBoard") Console.WriteLine("ProgrammerBoard on " + new ProgrammerBoard.ProgrammerBoardDevice().Start(port).Address);
                if (nameAndPort[0] == "NetworkDeviceConnector") Console.WriteLine("NetworkDeviceConnector on " + new NetworkDeviceConnector.NetworkDeviceConnectorDevice("NetworkDeviceConnector", System.IO.File.ReadAllBytes(System.IO.Path.Combine(AppContext.BaseDirectory, "NetworkDeviceConnector", "picture.png"))).Start(port).Address);
                if (nameAndPort[0] == "SmartProgrammer")
                {
                    // SmartProgrammer:port:new has no WiFi network yet: its next connection is its first.
                    programmer = new SmartProgrammer.SmartProgrammerDevice(port);
                    if (nameAndPort.Length > 2 && nameAndPort[2] == "new") programmer.Configuration["WiFiSsid"] = string.Empty;
                    programmer.Reported += state => Console.WriteLine("SmartProgrammer: " + state);
                    Console.WriteLine("SmartProgrammer on " + programmer.Start().Address);
                }
                if (nameAndPort[0] == "MeasureCar") Console.WriteLine("MeasureCar (300 mm/s) on " + (measureCar = new MeasureCar.MeasureCarDevice(300)).PortName);
                if (nameAndPort[0] == "BatchTester") Console.WriteLine("BatchTester (4 slots) on " + new BatchTester.BatchTesterDevice(4).PortName);
            }

            if (programmer != null && measureCar != null)
            {
                // The measure car rides behind the loco on the programmer's track.
                measureCar.SpeedSource = () => programmer.DecoderSpeed;
                Console.WriteLine("MeasureCar runs at the speed of the SmartProgrammer's loco");
            }

            Console.WriteLine("Press Enter to stop.");
            string line;
            while (!string.IsNullOrEmpty(line = Console.ReadLine()))
            {
                Console.WriteLine(programmer?.Console(line));
            }
        }
    }
}
