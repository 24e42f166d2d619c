// Stand-in for the Gemini REST service (not available here): runs AIServiceServer from the command line.
using System;

namespace AIService
{
    internal static class Program
    {
        /// <summary>AIService.exe [port=8090]; Enter stops it.</summary>
        private static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8090;
            using (var sunucu = new AIServiceServer(port))
            {
                sunucu.Baslat();
                Console.WriteLine($"AI service stand-in: POST http://<this machine>:{port}/v1beta/{{model}}:generateContent. Enter stops it.");
                // Without a console to read (stdin closed), it runs until the process is ended.
                if (Console.ReadLine() == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
