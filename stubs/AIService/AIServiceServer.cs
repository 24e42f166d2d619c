// Stand-in for the Gemini REST service (not available here): written from the client side in src/ (AIAssistantHelper.cs).
// POST /v1beta/{model}:generateContent?key=... with {contents, tools, system_instruction} is answered as Gemini does,
// {candidates:[{content:{role:"model",parts:[...]}}]}:
// - the last content holds a functionResponse: a text answer built from the function's result;
// - the last user text holds "sorgu: SELECT ..." and the request declares SorguCalistir: a functionCall to it with that SQL;
// - otherwise: a text answer built from the last user text.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace AIService
{
    public sealed class AIServiceServer : IDisposable
    {
        private static readonly Regex YolKalibi = new Regex(@"^/v1beta/(.+):generateContent$");
        private static readonly Regex SorguKalibi = new Regex(@"sorgu:\s*(select\b.*)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private readonly HttpListener _dinleyici = new HttpListener();

        public AIServiceServer(int port)
        {
            _dinleyici.Prefixes.Add($"http://*:{port}/");
        }

        public void Baslat()
        {
            _dinleyici.Start();
            Task.Run(DinleAsync);
        }

        public void Dispose()
        {
            _dinleyici.Close();
        }

        private async Task DinleAsync()
        {
            while (_dinleyici.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _dinleyici.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Isle(ctx));
            }
        }

        private static void Isle(HttpListenerContext ctx)
        {
            var req = ctx.Request;
            try
            {
                var yol = YolKalibi.Match(req.Url.AbsolutePath);
                if (req.HttpMethod != "POST" || !yol.Success)
                {
                    Yaz(ctx.Response, 404, Hata(404, "NOT_FOUND", "Unknown path: " + req.Url.AbsolutePath));
                    return;
                }
                // Only the key query parameter is checked, and any non-empty value passes; the
                // real Gemini API also accepts the key in an x-goog-api-key header and rejects
                // keys it does not recognise.
                if (string.IsNullOrEmpty(req.QueryString["key"]))
                {
                    Yaz(ctx.Response, 403, Hata(403, "PERMISSION_DENIED", "Method doesn't allow unregistered callers. Please use an API key."));
                    return;
                }

                string govde;
                using (var okuyucu = new StreamReader(req.InputStream, Encoding.UTF8)) govde = okuyucu.ReadToEnd();
                object[] parcalar;
                try
                {
                    using (var doc = JsonDocument.Parse(govde)) parcalar = Yanitla(doc.RootElement);
                }
                catch (Exception ex) when (ex is JsonException || ex is InvalidOperationException || ex is System.Collections.Generic.KeyNotFoundException)
                {
                    Yaz(ctx.Response, 400, Hata(400, "INVALID_ARGUMENT", "Invalid JSON payload received. " + ex.Message));
                    return;
                }

                Yaz(ctx.Response, 200, new
                {
                    candidates = new[] { new { content = new { role = "model", parts = parcalar }, finishReason = "STOP", index = 0 } }
                });
            }
            catch (Exception ex)
            {
                try { Yaz(ctx.Response, 500, Hata(500, "INTERNAL", ex.Message)); } catch { }
            }
        }

        private static object[] Yanitla(JsonElement istek)
        {
            var icerikler = istek.GetProperty("contents").EnumerateArray().ToList();
            if (icerikler.Count == 0) throw new InvalidOperationException("contents is empty.");

            // After a functionCall the helper sends the function's result back in the last content.
            foreach (var parca in icerikler[icerikler.Count - 1].GetProperty("parts").EnumerateArray())
            {
                if (parca.TryGetProperty("functionResponse", out var fr))
                {
                    string ad = fr.GetProperty("name").GetString();
                    var cevap = fr.GetProperty("response");
                    string sonuc = cevap.TryGetProperty("result", out var r) && r.ValueKind == JsonValueKind.String ? r.GetString() : cevap.GetRawText();
                    int satir = sonuc.Split('\n').Count(s => s.Contains(" | "));
                    string baslik = satir > 0 ? $"{ad} sonucu ({satir} kayıt):" : $"{ad} sonucu:";
                    // The function's result comes back word for word under a header that counts
                    // the lines containing " | ", whereas Gemini would have its model write the
                    // answer.
                    return new object[] { new { text = baslik + "\n" + sonuc.TrimEnd() } };
                }
            }

            string metin = SonKullaniciMetni(icerikler);
            var sorgu = SorguKalibi.Match(metin);
            // In Gemini the model decides for itself when to call a declared function; this stub
            // returns a functionCall only when the last user text matches the sorgu pattern and
            // SorguCalistir is declared.
            if (sorgu.Success && FonksiyonTanimliMi(istek, "SorguCalistir"))
            {
                string sql = sorgu.Groups[1].Value.Trim();
                return new object[]
                {
                    new { text = "Veritabanında sorgu çalıştırılıyor." },
                    new { functionCall = new { name = "SorguCalistir", args = new { sqlKodu = sql } } }
                };
            }

            // Where the real service generates an answer, this stub only echoes the last user text
            // with its word count.
            int kelime = metin.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Length;
            return new object[] { new { text = $"Yerel AI servisi: \"{metin.Trim()}\" mesajınızı aldım ({kelime} kelime). Veritabanından bilgi için \"sorgu: SELECT ...\" yazınız." } };
        }

        private static string SonKullaniciMetni(System.Collections.Generic.List<JsonElement> icerikler)
        {
            for (int i = icerikler.Count - 1; i >= 0; i--)
            {
                if (!icerikler[i].TryGetProperty("role", out var rol) || rol.GetString() != "user") continue;
                foreach (var parca in icerikler[i].GetProperty("parts").EnumerateArray())
                    if (parca.TryGetProperty("text", out var t)) return t.GetString() ?? "";
            }
            return "";
        }

        private static bool FonksiyonTanimliMi(JsonElement istek, string ad)
        {
            if (!istek.TryGetProperty("tools", out var araclar) || araclar.ValueKind != JsonValueKind.Array) return false;
            foreach (var arac in araclar.EnumerateArray())
            {
                if ((arac.TryGetProperty("function_declarations", out var tanimlar) || arac.TryGetProperty("functionDeclarations", out tanimlar))
                    && tanimlar.EnumerateArray().Any(t => t.TryGetProperty("name", out var n) && n.GetString() == ad))
                    return true;
            }
            return false;
        }

        private static object Hata(int kod, string durum, string mesaj) => new { error = new { code = kod, message = mesaj, status = durum } };

        private static void Yaz(HttpListenerResponse resp, int kod, object govde)
        {
            byte[] veri = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(govde));
            resp.StatusCode = kod;
            resp.ContentType = "application/json; charset=UTF-8";
            resp.ContentLength64 = veri.Length;
            resp.OutputStream.Write(veri, 0, veri.Length);
            resp.Close();
        }
    }
}
