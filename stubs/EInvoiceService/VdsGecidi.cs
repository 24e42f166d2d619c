// Stand-in for the VDS e-Belge gateway (not available here), written from frmEEntegrasyonAyarlari's calls:
// GET /api/efatura/ping answers 200 while the gateway runs (with the e-invoice service it fronts), and
// GET /api/efatura/entegratorler answers the integrators of the documents file as a JSON string list.
using System;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;

namespace EInvoiceService
{
    public sealed class VdsGecidi : IDisposable
    {
        private readonly HttpListener _dinleyici = new HttpListener();
        private readonly string _dosya;
        private readonly string _servisAdresi;

        public VdsGecidi(string belgeDosyasi, int port, string servisAdresi)
        {
            _dosya = belgeDosyasi;
            _servisAdresi = servisAdresi;
            _dinleyici.Prefixes.Add("http://*:" + port + "/");
        }

        public void Baslat()
        {
            _dinleyici.Start();
            Task.Run(async () =>
            {
                while (_dinleyici.IsListening)
                {
                    HttpListenerContext istek;
                    try { istek = await _dinleyici.GetContextAsync(); }
                    catch (Exception) { break; }
                    try { Cevapla(istek); }
                    catch (Exception ex) { Console.WriteLine("VDS gateway: " + ex.Message); }
                }
            });
        }

        private void Cevapla(HttpListenerContext istek)
        {
            string yol = istek.Request.Url.AbsolutePath.TrimEnd('/');
            Console.WriteLine($"VDS gateway: {istek.Request.HttpMethod} {yol}");
            object cevap = null;
            if (istek.Request.HttpMethod == "GET" && yol == "/api/efatura/ping")
                cevap = new Durum { Gecit = "Aktif", EFaturaServisi = _servisAdresi };
            else if (istek.Request.HttpMethod == "GET" && yol == "/api/efatura/entegratorler")
                cevap = Belgeler.Oku(_dosya).Entegratorler;

            var yanit = istek.Response;
            if (cevap == null)
                yanit.StatusCode = 404;
            else
            {
                var bellek = new MemoryStream();
                new DataContractJsonSerializer(cevap.GetType()).WriteObject(bellek, cevap);
                yanit.ContentType = "application/json; charset=utf-8";
                yanit.ContentLength64 = bellek.Length;
                bellek.WriteTo(yanit.OutputStream);
            }
            yanit.Close();
        }

        [DataContract]
        private class Durum
        {
            [DataMember] public string Gecit { get; set; }
            [DataMember] public string EFaturaServisi { get; set; }
        }

        public void Dispose()
        {
            if (_dinleyici.IsListening) _dinleyici.Stop();
            _dinleyici.Close();
        }
    }
}
