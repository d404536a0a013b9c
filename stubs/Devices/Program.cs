// Stand-in devices for BrilaTor's stations: starts the device stand-ins named on the command line.
using System;

namespace Devices
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("Device stand-ins: none started.");
        }
    }
}
