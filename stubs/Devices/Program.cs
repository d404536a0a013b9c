// Stand-in devices for BrilaTor's stations: starts the device stand-ins named on the command line.
using System;

namespace Devices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            if (Array.IndexOf(args, "MeasureCar") >= 0) Console.WriteLine("MeasureCar (300 mm/s) on " + new MeasureCar.MeasureCarDevice(300).PortName);
            if (Array.IndexOf(args, "BatchTester") >= 0) Console.WriteLine("BatchTester (4 slots) on " + new BatchTester.BatchTesterDevice(4).PortName);
            Console.WriteLine("Device stand-ins started; press Enter to stop.");
            Console.ReadLine();
        }
    }
}
