// Stand-in devices for BrilaTor's stations: starts the device stand-ins named on the command line.
using System;

namespace Devices
{
    public static class Program
    {
        /// <summary>Arguments: device names, each optionally with ":port" (else a free port).</summary>
        public static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                string[] nameAndPort = arg.Split(':');
                int port = nameAndPort.Length > 1 ? int.Parse(nameAndPort[1]) : 0;
                if (nameAndPort[0] == "SmartProgrammer") Console.WriteLine("SmartProgrammer on " + new SmartProgrammer.SmartProgrammerDevice(port).Start().Address);
            }

            Console.WriteLine("Press Enter to stop.");
            Console.ReadLine();
        }
    }
}
