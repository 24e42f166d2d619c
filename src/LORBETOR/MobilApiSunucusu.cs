/*
 * Runs a small HTTP server for a mobile client. Baslat prepares the schema and backups, takes the
 * port from config or 5000, and uses HTTPS when a certificate is ready or plain HTTP when not. It
 * then starts a background accept loop, port forwarding and a tunnel. Each accepted request runs
 * on its own task: CORS headers are added, OPTIONS preflights close at once, /api/ paths go to the
 * route handler with a freshly opened SQL connection, and other paths are served as files from the
 * first content folder that holds them. The static listener and token source are shared by start,
 * stop and the loop.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LORBETOR._4
{
    public static partial class MobilApiSunucusu
    {
        /// <summary>
        /// Shared by Baslat, Durdur and DinleAsync; null until the first successful start, and not
        /// cleared by Durdur.
        /// </summary>
        private static HttpListener? _listener;
        private static CancellationTokenSource? _cts;
        /// <summary>
        /// Guard for both Baslat and Durdur: a second start returns early, and a stop while not
        /// listening does nothing.
        /// </summary>
        public static bool CalisiyorMu => _listener != null && _listener.IsListening;
        /// <summary>
        /// async void, so callers cannot await it or see its exceptions; failures are only logged
        /// and dumped to a desktop file in the catch. A port of -1 means read it from config, e.g.
        /// a configured port of 0 becomes 5000.
        /// </summary>
        public static async void Baslat(int port = -1)
        {
            if (CalisiyorMu) return;
            try
            {
                // Called before the listener exists, so no request is handled until this step and
                // the backup start have finished.
                SahaSiparisYonetimi.Yol1SemasiniGarantile(null, null, false);

                AutoBackupManager.Start();

                // Eğer port belirtilmediyse config'den oku
                if (port == -1)
                {
                    var duckDnsConfig = DuckDnsConfig.AyarlariGetir();
                    port = duckDnsConfig.Port > 0 ? duckDnsConfig.Port : 5000;
                }

                // The HTTPS prefix is used only when certificate preparation reports success;
                // otherwise the same port is bound as plain HTTP.
                bool sslBasarili = await SslManager.SertifikayiHazirlaAsync(port);
                
                _listener = new HttpListener();
                if (sslBasarili)
                {
                    _listener.Prefixes.Add($"https://*:{port}/");
                    Logger.Kaydet("Sistem", "Mobil API", $"Mobil API guvenli (HTTPS) olarak {port} portunda baslatildi.");
                }
                else
                {
                    _listener.Prefixes.Add($"http://*:{port}/");
                    Logger.Kaydet("Sistem", "Mobil API", $"Mobil API (HTTP) olarak {port} portunda baslatildi.");
                }

                // Start must run before the accept loop, because GetContextAsync needs a started
                // listener. If Start throws, the catch logs it and the UPnP, loop and tunnel steps
                // are skipped.
                _listener.Start();

                // Otomatik Port Yönlendirme (UPnP) denemesi
                _ = Task.Run(() => UPnPManager.PortAcAsync(port));

                // A new token source on every start, so a token cancelled by an earlier Durdur
                // cannot stop the new loop.
                _cts = new CancellationTokenSource();
                _ = Task.Run(() => DinleAsync(_cts.Token));

                TunnelManager.Baslat(port);
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "Mobil API", "Sunucu başlatılamadı: " + ex.Message);
                try { System.IO.File.WriteAllText(System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "MobilApi_Error.txt"), ex.ToString()); } catch { Console.Error.WriteLine(ex); } // masaüstü klasörü yoksa (Mono) hata konsola yazılır
            }
        }
        /// <summary>
        /// The token is cancelled before the listener stops. Stopping makes the pending
        /// GetContextAsync fail, which ends the loop through the HttpListenerException branch or
        /// the next token check.
        /// </summary>
        public static void Durdur()
        {
            if (CalisiyorMu)
            {
                _cts?.Cancel();
                _listener?.Stop();
                Logger.Kaydet("Sistem", "Mobil API", "Mobil API Sunucusu durduruldu.");
                TunnelManager.Durdur();
            }
        }
        /// <summary>
        /// Accepts one context at a time and passes it to IstegiIsle on the thread pool without
        /// awaiting, so a slow request never blocks the next accept. An HttpListenerException ends
        /// the loop; other errors are logged and accepting goes on.
        /// </summary>
        private static async Task DinleAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    if (_listener != null)
                    {
                        var context = await _listener.GetContextAsync();
                        _ = Task.Run(() => IstegiIsle(context));
                    }
                }
                catch (HttpListenerException) { break; }
                catch (Exception ex) { Logger.Kaydet("Hata", "Mobil API", "İstek dinleme hatası: " + ex.Message); }
            }
        }
        /// <summary>
        /// async void, so its own catch is the only handler for failures in both the API and static
        /// file branches.
        /// </summary>
        private static async void IstegiIsle(HttpListenerContext context)
        {
            var req = context.Request;
            var resp = context.Response;

            // CORS headers are added before any branch, so preflight, 404 and 500 responses carry
            // them too; Max-Age 86400 lets clients cache the preflight for one day.
            resp.AddHeader("Access-Control-Allow-Origin", "*");
            resp.AddHeader("Access-Control-Allow-Methods", "GET, POST, DELETE, OPTIONS");
            resp.AddHeader("Access-Control-Allow-Headers", "Content-Type, Authorization, X-Auth-Token");
            resp.AddHeader("Access-Control-Max-Age", "86400");

            // The preflight gets an empty 200 before routing, so no database connection is opened
            // for it.
            if (req.HttpMethod == "OPTIONS") { resp.StatusCode = 200; resp.Close(); return; }

            // AbsolutePath excludes the query string, so "/api/x?id=1" is routed as "/api/x".
            string path = req.Url?.AbsolutePath ?? "/";
            try
            {
                if (path.StartsWith("/api/"))
                {
                    await HandleApiRequest(path, req, resp);
                    return;
                }
                ServeStaticFile(path, req, resp);
            }
            catch (Exception ex)
            {
                Logger.Kaydet("Hata", "API İsteği", $"Path: {path} | Hata: " + ex.Message);
                // Inner try because the response may already be written or closed; the exception
                // text becomes the 500 body.
                try { resp.StatusCode = 500; byte[] err = Encoding.UTF8.GetBytes(ex.ToString()); resp.OutputStream.Write(err, 0, err.Length); resp.Close(); } catch { } // yanıt kapanmışsa sunucu düşmesin
            }
        }

        // /api/ istekleri: rotaların kullandığı bağlantıyı açar ve MobilTeklifSunucusu'na verir (o önce MobilApiExtSunucusu yönlendiricisini çağırır); hiçbir rotanın almadığı yol JSON 404 alır.
        private static async Task HandleApiRequest(string path, HttpListenerRequest req, HttpListenerResponse resp)
        {
            // One connection per API request, opened before routing and disposed when this method
            // returns.
            using var conn = new SqlConnection(DatabaseHelper.BaglantiDizesiAl());
            await conn.OpenAsync();
            // A true result means a route wrote the response; only false falls through to the 404.
            if (await MobilTeklifSunucusu.HandleRequestAsync(path, req, resp, conn)) return;
            string mesaj = "API ucu bulunamadı: " + path;
            resp.StatusCode = 404;
            // The status is set before SendJson because SendJson writes the body and closes the
            // response.
            SendJson(resp, new { ok = false, showRed = false, showBlue = true, message = mesaj, error = mesaj });
        }

        private static void ServeStaticFile(string path, HttpListenerRequest req, HttpListenerResponse resp)
        {
            // Root and the saha aliases map to index.html; the three download aliases map to the
            // installer file name.
            if (path == "/" || path.Equals("/saha", StringComparison.OrdinalIgnoreCase) || path.Equals("/saha/", StringComparison.OrdinalIgnoreCase) || path.Equals("/saha.html", StringComparison.OrdinalIgnoreCase))
                path = "/index.html";
            else if (path.Equals("/indir", StringComparison.OrdinalIgnoreCase) || path.Equals("/setup", StringComparison.OrdinalIgnoreCase) || path.Equals("/guncelle", StringComparison.OrdinalIgnoreCase))
                path = "/VELRELOR_v1.4_Pro_Setup.exe";

            // Turns the URL path into a relative file path, e.g. "/css/app.css" becomes
            // "css\app.css" on Windows.
            string cleanPath = path.TrimStart('/').Replace('/', System.IO.Path.DirectorySeparatorChar);
            
            // Each candidate is null when the resolved path leaves its root folder; the roots are
            // tried in this order below.
            string? projFile = KlasorIcindeYol(@"C:\velrelorvdsmobil", cleanPath);
            string? projFile2 = KlasorIcindeYol(@"C:\lorbetor_4_mobil", cleanPath);
            string? desktopFile = KlasorIcindeYol(@"C:\Users\Ornek Kullanici\Desktop\velrelorvdsmobil", cleanPath);
            string? baseDirFile = KlasorIcindeYol(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wwwroot"), cleanPath);

            // 404 here only when every root rejects the path. A path that stays inside a root but
            // names no file goes on to the existence checks.
            if (projFile == null && projFile2 == null && desktopFile == null && baseDirFile == null)
            {
                resp.StatusCode = 404;
                resp.Close();
                return;
            }
            
            // The first existing candidate wins; File.Exists is false for null, so rejected
            // candidates are skipped, and if none exists baseDirFile is kept.
            string filePath = System.IO.File.Exists(projFile) ? projFile : (System.IO.File.Exists(projFile2) ? projFile2 : (System.IO.File.Exists(desktopFile) ? desktopFile : baseDirFile));

            // A missing installer is redirected to an external download with 302 instead of
            // getting a 404.
            if (!System.IO.File.Exists(filePath) && path.Equals("/VELRELOR_v1.4_Pro_Setup.exe", StringComparison.OrdinalIgnoreCase))
            {
                resp.StatusCode = 302;
                resp.RedirectLocation = "https://downloads.example/VELRELOR_v1.4_Pro_Setup.exe";
                resp.Close();
                return;
            }

            if (System.IO.File.Exists(filePath))
            {
                // Lower-cased, so ".PNG" still maps to image/png; unknown extensions are sent as
                // octet-stream.
                string ext = System.IO.Path.GetExtension(filePath).ToLower();
                string contentType = ext switch
                {
                    ".html" => "text/html; charset=utf-8",
                    ".js" => "application/javascript; charset=utf-8",
                    ".css" => "text/css; charset=utf-8",
                    ".png" => "image/png",
                    ".jpeg" or ".jpg" => "image/jpeg",
                    ".svg" => "image/svg+xml",
                    ".ico" => "image/x-icon",
                    ".json" => "application/json; charset=utf-8",
                    ".exe" => "application/octet-stream",
                    _ => "application/octet-stream"
                };
                // The attachment disposition makes browsers save the installer rather than try to
                // show it.
                if (ext == ".exe")
                {
                    resp.AddHeader("Content-Disposition", $"attachment; filename=\"{System.IO.Path.GetFileName(filePath)}\"");
                }
                resp.ContentType = contentType;
                // Önbelleğe alınmasını (Cache) engellemek için başlıklar
                resp.AddHeader("Cache-Control", "no-cache, no-store, must-revalidate");
                resp.AddHeader("Pragma", "no-cache");
                resp.AddHeader("Expires", "0");
                // The whole file is read into memory; ContentLength64 is set before the first
                // write, as HttpListener requires.
                byte[] buffer = System.IO.File.ReadAllBytes(filePath);
                resp.ContentLength64 = buffer.Length;
                resp.OutputStream.Write(buffer, 0, buffer.Length);
            }
            else
            {
                resp.StatusCode = 404;
            }
            // Closes the response in both the found and the 404 case.
            resp.Close();
        }
        /// <summary>
        /// Returns the full path only if it stays under the root. GetFullPath resolves "..", so
        /// root C:\r with "..\x" gives C:\x and is refused. The trailing separator stops a sibling
        /// such as C:\r2 from matching C:\r.
        /// </summary>
        private static string? KlasorIcindeYol(string kokKlasor, string goreliYol)
        {
            string kok = System.IO.Path.GetFullPath(kokKlasor);
            string tamYol = System.IO.Path.GetFullPath(System.IO.Path.Combine(kok, goreliYol));
            string kokAyracli = kok.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ? kok : kok + System.IO.Path.DirectorySeparatorChar;
            return tamYol.StartsWith(kokAyracli, StringComparison.OrdinalIgnoreCase) ? tamYol : null;
        }

        #region Yardımcı Sınıflar ve Değişkenler

        private class MobilYuklemeHamItem
        {
            public int FisID { get; set; }
            public string FisNo { get; set; }
            public int CariID { get; set; }
            public string CariAdi { get; set; }
            public DateTime Tarih { get; set; }
            public decimal GenelToplam { get; set; }
            public string Aciklama { get; set; }
            public string Kaynak { get; set; }
        }

        // Barkod arama için yardımcı sınıf
        private sealed class MobilBarkodDetay
        {
            /// <summary>
            /// The defaults match the SQL fallbacks: multiplier 1 and unit "Adet".
            /// </summary>
            public string Barkod { get; set; } = "";
            public decimal Carpan { get; set; } = 1m;
            public decimal OzelFiyat { get; set; }
            public string Birim { get; set; } = "Adet";
        }

        private static TextParserService _parserService = new TextParserService();

        // BARKOD -> URUN haritalaması (Sunucu tarafında ürün kodu çözme için)
        // Birden çok barkod aynı StokID'ye bağlanabilir (ör. Adet/Kutu/Koli).
        private static async Task<(
            Dictionary<int, List<MobilBarkodDetay>> spById,
            Dictionary<string, List<MobilBarkodDetay>> spByAdi)> BarkodDetayHaritasiGetirAsync(SqlConnection conn)
        {
            // Name keys compare case-insensitively, so names differing only in case share one
            // list.
            var byId = new Dictionary<int, List<MobilBarkodDetay>>();
            var byAdi = new Dictionary<string, List<MobilBarkodDetay>>(StringComparer.OrdinalIgnoreCase);

            // Two dialects of the same query. Both trim barcodes, turn non-positive multipliers
            // into 1, take the unit from the barcode, then the stock, then "Adet", skip inactive
            // stocks and blank barcodes, and list default barcodes first, then by BarkodID.
            string barkodMapSql = DatabaseHelper.IsSqlite
                ? @"
				SELECT sb.StokID,
				       IFNULL(s.StokAdi, ''),
				       TRIM(sb.Barkod) AS Barkod,
				       CASE WHEN IFNULL(sb.Carpan, 1) <= 0 THEN 1 ELSE sb.Carpan END AS Carpan,
				       IFNULL(sb.OzelSatisFiyati, 0) AS OzelSatisFiyati,
				       IFNULL(NULLIF(TRIM(sb.Birim), ''), IFNULL(NULLIF(TRIM(s.Birim), ''), 'Adet')) AS Birim
				FROM StokBarkodlari sb
				INNER JOIN Stoklar s ON s.StokID = sb.StokID
				WHERE sb.Barkod IS NOT NULL AND TRIM(sb.Barkod) <> '' AND IFNULL(s.AktifMi, 1) = 1
				ORDER BY CASE WHEN IFNULL(sb.VarsayilanMi, 0) = 1 THEN 0 ELSE 1 END, sb.BarkodID ASC"
                : @"
				SELECT sb.StokID,
				       ISNULL(s.StokAdi, N''),
				       LTRIM(RTRIM(sb.Barkod)) AS Barkod,
				       CASE WHEN ISNULL(sb.Carpan, 1) <= 0 THEN 1 ELSE sb.Carpan END AS Carpan,
				       ISNULL(sb.OzelSatisFiyati, 0) AS OzelSatisFiyati,
				       ISNULL(NULLIF(LTRIM(RTRIM(sb.Birim)), N''), ISNULL(NULLIF(LTRIM(RTRIM(s.Birim)), N''), N'Adet')) AS Birim
				FROM StokBarkodlari sb
				INNER JOIN Stoklar s ON s.StokID = sb.StokID
				WHERE sb.Barkod IS NOT NULL AND LTRIM(RTRIM(sb.Barkod)) <> N'' AND ISNULL(s.AktifMi, 1) = 1
				ORDER BY CASE WHEN ISNULL(sb.VarsayilanMi, 0) = 1 THEN 0 ELSE 1 END, sb.BarkodID ASC";

            try
            {
                using (var cmd = new SqlCommand(barkodMapSql, conn))
                {
                    cmd.CommandTimeout = 30;
                    using (var dr = await cmd.ExecuteReaderAsync())
                    {
                        while (await dr.ReadAsync())
                        {
                            // A null or zero stock id keeps the row out of byId, but it can still
                            // enter byAdi.
                            int stokId = dr.IsDBNull(0) ? 0 : Convert.ToInt32(dr.GetValue(0));
                            string stokAdi = await dr.IsDBNullAsync(1) ? "" : ((dr.GetString(1) ?? "").Trim());
                            string barkod = await dr.IsDBNullAsync(2) ? "" : ((dr.GetString(2) ?? "").Trim());
                            if (string.IsNullOrEmpty(barkod)) continue;

                            // These guards repeat the SQL rules in code: null or non-positive
                            // multipliers become 1, and negative special prices become 0.
                            decimal carpan = await dr.IsDBNullAsync(3) ? 1m : Convert.ToDecimal(dr.GetValue(3));
                            if (carpan <= 0) carpan = 1m;

                            decimal ozelFiyat = await dr.IsDBNullAsync(4) ? 0m : Convert.ToDecimal(dr.GetValue(4));
                            if (ozelFiyat < 0) ozelFiyat = 0m;

                            string birim = await dr.IsDBNullAsync(5) ? "Adet" : ((dr.GetString(5) ?? "Adet").Trim());
                            if (string.IsNullOrEmpty(birim)) birim = "Adet";

                            var detay = new MobilBarkodDetay { Barkod = barkod, Carpan = carpan, OzelFiyat = ozelFiyat, Birim = birim };

                            if (stokId > 0)
                            {
                                if (!byId.TryGetValue(stokId, out var bList)) { bList = new List<MobilBarkodDetay>(); byId[stokId] = bList; }
                                // Duplicate barcodes per stock compare case-insensitively and the
                                // first row is kept. Because of the ORDER BY this is the default
                                // barcode, e.g. "ABC" marked default with multiplier 1 wins over a
                                // later "abc" with multiplier 12.
                                if (!bList.Any(x => string.Equals(x.Barkod, barkod, StringComparison.OrdinalIgnoreCase)))
                                    bList.Add(detay);
                            }

                            // The same detail object goes into both maps, and stocks with equal
                            // names merge their barcodes into one list.
                            if (!string.IsNullOrEmpty(stokAdi))
                            {
                                if (!byAdi.TryGetValue(stokAdi, out var aList)) { aList = new List<MobilBarkodDetay>(); byAdi[stokAdi] = aList; }
                                if (!aList.Any(x => string.Equals(x.Barkod, barkod, StringComparison.OrdinalIgnoreCase)))
                                    aList.Add(detay);
                            }
                        }
                    }
                }
            }
            catch { }

            // A query error is swallowed, so callers get whatever rows were read before it,
            // possibly two empty maps.
            return (byId, byAdi);
        }

        /// <summary>
        /// Writes the body with its length and closes the response, so the status and headers must
        /// be set before the call; property names are camel-cased.
        /// </summary>
        private static void SendJson(HttpListenerResponse resp, object data)
        {
            string json = JsonSerializer.Serialize(data, new JsonSerializerOptions { PropertyNamingPolicy = JsonNamingPolicy.CamelCase });
            byte[] buf = Encoding.UTF8.GetBytes(json); resp.ContentLength64 = buf.Length; resp.OutputStream.Write(buf, 0, buf.Length); resp.Close();
        }

        #endregion
    }
}
