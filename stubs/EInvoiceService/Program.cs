// Stand-in for the e-invoice web service and the VDS e-Belge gateway (not available here): starts both from the
// command line. EInvoiceService.exe <documents.json> [servicePort=5101] [gatewayPort=5100]; Enter stops them.
using System;

namespace EInvoiceService
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("EInvoiceService.exe <documents.json> [servicePort=5101] [gatewayPort=5100]");
                return 1;
            }
            string dosya = args[0];
            Belgeler.Oku(dosya);
            int servisPortu = args.Length > 1 ? int.Parse(args[1]) : 5101;
            int gecitPortu = args.Length > 2 ? int.Parse(args[2]) : 5100;
            using (var servis = new FaturaServisi(dosya, servisPortu))
            using (var gecit = new VdsGecidi(dosya, gecitPortu, servis.Adres))
            {
                servis.Baslat();
                gecit.Baslat();
                Console.WriteLine($"e-invoice service: {servis.Adres}  (documents: {dosya})");
                Console.WriteLine($"VDS gateway: http://127.0.0.1:{gecitPortu}/api/efatura/ping, /api/efatura/entegratorler. Enter stops them.");
                // Without a console to read (stdin closed), it runs until the process is ended.
                if (Console.ReadLine() == null) System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            }
            return 0;
        }
    }
}
