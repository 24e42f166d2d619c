// Stand-in for the VDS tunnel host (not available here): runs TunnelHostServer from the command line.
using System;
using System.Net;

namespace TunnelHost
{
    internal static class Program
    {
        /// <summary>TunnelHost.exe [agentPort=7000] [publicPort=7001]; Enter stops it.</summary>
        private static int Main(string[] args)
        {
            int ajanPortu = args.Length > 0 ? int.Parse(args[0]) : 7000;
            int disPort = args.Length > 1 ? int.Parse(args[1]) : 7001;
            using (var sunucu = new TunnelHostServer(IPAddress.Any, ajanPortu, disPort))
            {
                sunucu.Baslat();
                Console.WriteLine($"Tunnel host: agents on port {sunucu.AjanPortu}, outside callers on port {sunucu.DisPort}. Enter stops it.");
                // Without a console to read (stdin closed), it runs until the process is ended.
                if (Console.ReadLine() == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
