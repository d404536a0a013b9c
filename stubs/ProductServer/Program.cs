// Stand-in for the product server: serves the data files in ProductServerData/ on 127.0.0.1.
using System;
using System.Threading;

namespace ProductServer
{
    public static class Program
    {
        /// <summary>
        /// Arguments: [port] (default 5080).
        /// </summary>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5080;
            using (var server = new Server())
            {
                server.Start(port);
                Console.WriteLine("Product server stand-in at " + server.Address + " (set ProductServerAddress to it); Enter stops it.");
                if (Console.ReadLine() == null)
                {
                    // No console input (run in the background): serve until the process is ended.
                    Thread.Sleep(Timeout.Infinite);
                }
            }
        }
    }
}
