/*
 * Adds extra mobile API endpoints, along with the token and permission checks they rely on.
 * TryHandleAsync is the entry point. It makes sure the extra schema exists, rejects every request
 * when the mobile field licence feature is off, and serves login without a token. It then
 * authenticates the caller, checks the endpoint's permission keys, and dispatches by path to a
 * handler. It returns false for paths it does not own. Tokens are a base64url JSON payload plus an
 * HMAC-SHA256 signature keyed by a secret that is stored on disk and cached in a static field. The
 * user cache and the session-touch map are static state shared by all requests, and the Invalidate
 * methods clear them.
 */
using DevExpress.XtraReports.UI;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Export.Pdf;
using Microsoft.Data.Sqlite;
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    /// <summary>
    /// Mobil API uçlarını (/api/teklif/*) eklemek için kısmi sınıf.
    /// Programdaki başka bir dosyaya (ör. MobilTeklifSunucusu.cs) dokunmadan
    /// ek endpoint eklenmesini sağlar.
    /// </summary>
    public static partial class MobilApiExtSunucusu
    {
        // Token imzalama için gizli anahtar (ilk kullanımda oluşturulur ve CommonApplicationData'ya kaydedilir)
        private static byte[] _cachedSecret;
        /// <summary>
        /// Set to true only after every schema step succeeds. If a step throws, it stays false and
        /// the next request tries the whole sequence again.
        /// </summary>
        private static bool _extSchemaEnsured;

        // ════════════════════════════════════════════════════════════════════
        // ÖNBELLEK YÖNETİMİ
        // ════════════════════════════════════════════════════════════════════

        public static void InvalidateUserCache(int kullaniciId)
        {
            // Drops the cache entry for this one user only. Removing a missing id is a no-op.
            _userCache.TryRemove(kullaniciId, out _);
            // Clears the session-touch map for every user, not just the one whose cache entry was
            // removed.
            _sessionTouchMap.Clear();
        }

        /// <summary>
        /// Empties both static maps, so the next request from any user starts with no cached user
        /// data and no recorded session touches.
        /// </summary>
        public static void InvalidateAllUsers()
        {
            _userCache.Clear();
            _sessionTouchMap.Clear();
        }

        /// <summary>
        /// ServerPanel'de çalışan MobilTeklifSunucusu veya MobilSunucu uçları için güvenli ve merkezi yetki doğrulama.
        /// </summary>
        public static bool TryCheckRequestPermission(HttpListenerRequest req, SqlConnection conn, string yetkiAnahtari,
            out string errorMsg, out string userDisplayName, out int userId)
        {
            // These defaults stay in the out parameters on every failure before authentication
            // succeeds. A caller that logs userId on failure will see 1 and the generic display
            // name.
            errorMsg = "Bu işlem için yetkiniz bulunmamaktadır.";
            userDisplayName = "Saha Elemanı";
            userId = 1;

            // The licence gate comes first, so an unlicensed install never reaches token parsing
            // or the database lookups done by TryAuthenticate.
            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha))
            {
                errorMsg = $"Mobil Saha özelliği mevcut lisans paketinizde ({LisansManager.AktifPaketAdiGetir()}) kapalıdır. Ömür Boyu Sınırsız VIP pakete geçiniz.";
                return false;
            }

            if (!TryAuthenticate(req, conn, out AuthUserInfo? u, out string? errMsg, out _))
            {
                // Passes the authentication error text through unchanged. The HTTP status that
                // TryAuthenticate produces is discarded here, because this method reports only
                // true or false.
                errorMsg = errMsg;
                return false;
            }

            // From this point on, a permission failure still reports the real user id and display
            // name, unlike the earlier failures.
            userDisplayName = u.DisplayName;
            userId = u.KullaniciID;

            // HasPerm treats an empty or whitespace key as always allowed, so an empty
            // yetkiAnahtari passes for any active user.
            if (HasPerm(u, yetkiAnahtari)) return true;

            // Shows the permission's human-readable title when the key appears in the mobile
            // definitions list, matched case-insensitively. Otherwise the raw key is shown.
            string baslik = YetkiSistemi.MobilTanimlari.FirstOrDefault(x => string.Equals(x.Anahtar, yetkiAnahtari, StringComparison.OrdinalIgnoreCase))?.Baslik ?? yetkiAnahtari;
            errorMsg = $"Bu işlem için '{baslik}' yetkisi gereklidir.";
            return false;
        }

        /// <summary>
        /// Mobil token yetki kontrolü; JSON içe aktarma gibi tekil uçlarda ek doğrulama için kullanılabilir.
        /// </summary>
        private static bool HasPerm(AuthUserInfo u, string key)
        {
            // Inactive or missing users are refused before the admin check, so an inactive admin
            // is also denied.
            if (u == null || !u.IsActive) return false;
            // Admins and users whose permission set grants everything bypass the per-key map
            // entirely.
            if (u.IsAdmin || (u.Permissions?.TumYetkiler == true)) return true;
            if (string.IsNullOrWhiteSpace(key)) return true;
            // A key that is absent from the map counts as denied, the same as a key stored as
            // false.
            return u.MobilPermMap != null && u.MobilPermMap.TryGetValue(key, out bool izin) && izin;
        }

        // ════════════════════════════════════════════════════════════════════
        // YÖNLENDİRİCİ
        // ════════════════════════════════════════════════════════════════════

        /// <summary>
        /// MobilTeklifSunucusu.HandleRequestAsync tarafından, beklenen uçlar işlenmeden önce çağrılır.
        /// Eğer bu dosya istekte bulunduğu bir yol ile ele alındıysa true döndürür;
        /// böylece istek normal akışa düşmez.
        /// </summary>
        public static async Task<bool> TryHandleAsync(string path, HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn)
        {
            // Runs on every request, even one that the licence check below rejects. After the
            // first success, it returns immediately because of the cached flag.
            EnsureExtSchema(conn);

            if (!LisansManager.OzellikIzinliMi(LisansOzellik.MobilSaha))
            {
                // Every response returns true once written, so the caller's normal routing never
                // runs for a request this method has already answered.
                string uyari = $"🔒 Mobil Saha özelliği mevcut lisans paketinizde ({LisansManager.AktifPaketAdiGetir()}) kapalıdır. Kullanmak için Ömür Boyu Sınırsız VIP pakete geçiniz.";
                var lisansHata = new { ok = false, showRed = false, showBlue = true, message = uyari, error = uyari };
                WriteJson(resp, lisansHata, 403);
                return true;
            }

            // ── Giriş / çıkış herkese açık (token gerektirmez) ──
            if (path == "/api/teklif/login") { await HandleLoginAsync(req, resp, conn); return true; }

            // ── Diğer tüm uçlarda token gerekli ──
            if (!TryAuthenticate(req, conn, out AuthUserInfo authUser, out string authErr, out int authCode))
            {
                var authFail = new { ok = false, showRed = false, showBlue = true, message = authErr, error = authErr };
                // Uses the status code chosen by TryAuthenticate rather than a fixed 403, so
                // different authentication failures can map to different codes.
                WriteJson(resp, authFail, authCode);
                return true;
            }

            // Logout is routed before the endpoint permission check, so any authenticated user can
            // log out whatever their mobile permissions are.
            if (path == "/api/teklif/logout") { await HandleLogoutAsync(req, resp, conn); return true; }

            // ── Uç bazlı yetki doğrulama ──
            if (!HasEndpointPermission(path, req, authUser, out string requiredTitle))
            {
                string failMsg = $"Bu işlem için '{requiredTitle}' yetkisi gereklidir.";
                var permFail = new { ok = false, showRed = false, showBlue = true, message = failMsg, error = failMsg };
                WriteJson(resp, permFail, 403);
                return true;
            }

            // Returns the caller's own identity and permission map. GetRequiredEndpointPermissions
            // maps this path to the basic mobile access key, so it is still gated by that key.
            if (path == "/api/auth/me")
            {
                WriteJson(resp, new { ok = true, userId = authUser.KullaniciID, username = authUser.KullaniciAdi, displayName = authUser.DisplayName, yetki = authUser.Yetki, rolAdi = authUser.RolAdi, isAdmin = authUser.IsAdmin, mobilPermMap = authUser.MobilPermMap }, 200);
                return true;
            }

            // Path matching here is exact and case-sensitive with ==. The permission lookup
            // compares case-insensitively, so a differently cased path is permission-checked and
            // then falls through to return false.
            if (path == "/api/harici-teklif/liste") { await HandleHariciTeklifListeAsync(req, resp, conn); return true; }
            if (path.StartsWith("/api/harici-teklif/detay/", StringComparison.OrdinalIgnoreCase)) { await HandleHariciTeklifDetayAsync(path, resp, conn); return true; }
            if (path == "/api/harici-teklif/islem" && req.HttpMethod == "POST") { await HandleHariciTeklifIslemAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/plasiyer/gunluk-ozet") { await HandlePlasiyerGunlukOzetAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/saha/rota") { await HandleSahaRotaAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/saha/duyurular") { await HandleSahaDuyurularAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/saha/duyuru-islem" && req.HttpMethod == "POST") { await HandleSahaDuyuruIslemAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/saha/son-siparisler") { await HandleSahaSonSiparislerAsync(req, resp, conn); return true; }
            // This is the only route that returns the handler's own result, so that handler can
            // decline the request and let the caller continue with its normal flow.
            if (path == "/api/teklif/belge-olustur" && req.HttpMethod == "POST") { return await TryHandleBelgeTipiTeklifOlusturAsync(req, resp, conn, authUser); }
            if (path == "/api/bekleyen/liste") { await HandleBekleyenListeAsync(req, resp, conn); return true; }
            // Passes the prefix so the handler can cut the record id off the end of the path.
            if (path.StartsWith("/api/bekleyen/detay/", StringComparison.OrdinalIgnoreCase)) { await HandleBekleyenDetayAsync(path, resp, conn, "/api/bekleyen/detay/"); return true; }
            if (path == "/api/bekleyen/guncelle" && req.HttpMethod == "POST") { await HandleBekleyenGuncelleAsync(req, resp, conn); return true; }
            if (path == "/api/bekleyen/islem" && req.HttpMethod == "POST") { await HandleBekleyenIslemAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/hatirlatma/liste") { await HandleHatirlatmaListeAsync(req, resp, conn); return true; }
            if (path.StartsWith("/api/hatirlatma/cari-ozet/", StringComparison.OrdinalIgnoreCase)) { await HandleHatirlatmaCariOzetAsync(path, resp, conn); return true; }
            if (path == "/api/hatirlatma/kaydet" && req.HttpMethod == "POST") { await HandleHatirlatmaKaydetAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/hatirlatma/sil" && req.HttpMethod == "POST") { await HandleHatirlatmaSilAsync(req, resp, conn); return true; }
            if (path == "/api/hatirlatma/durum" && req.HttpMethod == "POST") { await HandleHatirlatmaDurumAsync(req, resp, conn); return true; }
            if (path == "/api/ceksenet/rapor") { await HandleCekSenetRaporAsync(req, resp); return true; }
            if (path == "/api/kritik-stok/kategoriler") { await HandleKritikStokKategorilerAsync(resp, conn); return true; }
            if (path == "/api/kritik-stok/liste") { await HandleKritikStokListeAsync(req, resp, conn); return true; }
            if (path == "/api/kritik-stok/siparis-olustur" && req.HttpMethod == "POST") { await HandleKritikStokSiparisOlusturAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/ai/sor" && req.HttpMethod == "POST") { await HandleAiSorAsync(req, resp, authUser); return true; }
            // Resetting the AI chat just removes this user's entry from the shared session map.
            // Removing an entry that does not exist still reports success.
            if (path == "/api/ai/sifirla" && req.HttpMethod == "POST") { _aiSessions.TryRemove(authUser.KullaniciID, out _); WriteJson(resp, new { ok = true, message = "Sohbet geçmişi sıfırlandı." }, 200); return true; }

            if (path == "/api/cari/ozet-durum") { await HandleCariOzetDurumAsync(req, resp, conn); return true; }
            if (path.StartsWith("/api/cari/hareket-ozeti/", StringComparison.OrdinalIgnoreCase)) { await HandleCariHareketOzetiAsync(path, resp, conn); return true; }
            if (path.StartsWith("/api/cari/hareket-tekil/", StringComparison.OrdinalIgnoreCase)) { await HandleCariHareketTekilAsync(path, resp, conn); return true; }
            if (path == "/api/cari/hareket-ekle" && req.HttpMethod == "POST") { await HandleCariHareketEkleAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/cari/hareket-guncelle" && req.HttpMethod == "POST") { await HandleCariHareketGuncelleAsync(req, resp, conn, authUser); return true; }
            if (path == "/api/cari/hareket-sil" && req.HttpMethod == "POST") { await HandleCariHareketSilAsync(req, resp, conn, authUser); return true; }

            if (path.StartsWith("/api/cari/ekstre-veri/", StringComparison.OrdinalIgnoreCase)) { await HandleCariEkstreVeriAsync(path, req, resp, conn); return true; }

            if (path.StartsWith("/api/stok/detay/", StringComparison.OrdinalIgnoreCase)) { await HandleStokDetayAsync(path, resp, conn); return true; }
            if (path == "/api/stok/kaydet" && req.HttpMethod == "POST") { await HandleStokKaydetAsync(req, resp, conn); return true; }
            if (path == "/api/stok/hizli-fiyat-guncelle" && req.HttpMethod == "POST") { await HandleStokHizliFiyatAsync(req, resp, conn); return true; }

            // False tells the caller that this method wrote no response, so it must handle the
            // path itself.
            return false;
        }

        /// <summary>
        /// Grants access when the user holds any one of the keys returned for the path. A list such
        /// as siparisGiris or hariciTeklifGonder therefore means "either", not "both".
        /// </summary>
        private static bool HasEndpointPermission(string path, HttpListenerRequest req, AuthUserInfo u, out string missingTitle)
        {
            missingTitle = "Yetkisiz Erişim";
            if (u == null || !u.IsActive) return false;
            if (u.IsAdmin || (u.Permissions?.TumYetkiler == true)) return true;

            // The returned array is never empty, because unmatched paths fall back to the basic
            // access key. The Length check below still guards the title lookup.
            string[] reqKeys = GetRequiredEndpointPermissions(path);
            foreach (string k in reqKeys)
            {
                if (HasPerm(u, k)) return true;
            }

            if (reqKeys.Length > 0)
            {
                // When every key is missing, the message names only the first key in the list. For
                // that reason the first key in each list should be the most representative
                // permission.
                missingTitle = YetkiSistemi.MobilTanimlari.FirstOrDefault(x => string.Equals(x.Anahtar, reqKeys[0], StringComparison.OrdinalIgnoreCase))?.Baslik ?? reqKeys[0];
            }
            return false;
        }

        /// <summary>
        /// The checks run from top to bottom, and the first match wins. Specific paths must
        /// therefore come before broader prefixes that also match them. For example,
        /// /api/kritik-stok/siparis-olustur must precede /api/kritik-stok/, and
        /// /api/hatirlatma/liste must precede /api/hatirlatma/. All comparisons ignore case.
        /// </summary>
        private static string[] GetRequiredEndpointPermissions(string path)
        {
            // A null or empty path, along with these basic screens, needs only general mobile
            // access.
            if (string.IsNullOrEmpty(path) || path.Equals("/api/auth/me", StringComparison.OrdinalIgnoreCase) ||
                path.Equals("/api/teklif/logout", StringComparison.OrdinalIgnoreCase) ||
                path.Equals("/api/teklif/parametreler", StringComparison.OrdinalIgnoreCase) ||
                path.Equals("/api/saha/duyurular", StringComparison.OrdinalIgnoreCase) ||
                path.Equals("/api/saha/duyuru-islem", StringComparison.OrdinalIgnoreCase))
            {
                return new[] { "mobil.erisimAktif" };
            }

            if (path.Equals("/api/teklif/olustur", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.siparisGiris", "mobil.hariciTeklifGonder" };

            if (path.Equals("/api/teklif/belge-olustur", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.alisIadeGiris" };

            if (path.Equals("/api/saha/son-siparisler", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.siparisGiris", "mobil.bekleyenGor" };

            if (path.Equals("/api/teklif/musteriler", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.siparisGiris", "mobil.cariGor", "mobil.bekleyenGor", "mobil.hariciTeklifGonder", "mobil.alisIadeGiris", "mobil.hatirlatmaGor", "mobil.tahsilatRota" };

            // The stok-bakiye prefix is checked here, before the general /api/depotransfer/ prefix
            // further down. Stock-balance lookups are therefore open to any stock-related
            // permission, not only to depot transfer.
            if (path.Equals("/api/teklif/urunler", StringComparison.OrdinalIgnoreCase) ||
                path.Equals("/api/depo/liste", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith("/api/depotransfer/stok-bakiye", StringComparison.OrdinalIgnoreCase))
            {
                return new[] { "mobil.siparisGiris", "mobil.fiyatStokGor", "mobil.depoSayim", "mobil.depoTransfer", "mobil.bekleyenGor", "mobil.alisIadeGiris", "mobil.hariciTeklifGonder", "mobil.stokKartAcDuzenle" };
            }

            // These are prefix matches, so query-style suffixes or extra path segments after
            // barkod/ara or fiyat-sorgula still land in this group.
            if (path.StartsWith("/api/barkod/ara", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith("/api/stok/barkod-ara", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith("/api/stok/fiyat-sorgula", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.siparisGiris", "mobil.fiyatStokGor", "mobil.depoSayim", "mobil.depoTransfer", "mobil.stokKartAcDuzenle", "mobil.hizliFiyatGuncelle" };

            if (path.StartsWith("/api/stok/detay/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.fiyatStokGor", "mobil.stokKartAcDuzenle", "mobil.hizliFiyatGuncelle" };

            if (path.Equals("/api/stok/kaydet", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.stokKartAcDuzenle" };

            if (path.Equals("/api/stok/hizli-fiyat-guncelle", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.hizliFiyatGuncelle", "mobil.stokKartAcDuzenle" };

            if (path.Equals("/api/teklif/yukleme-bekleyenler", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.yuklemeMerkezi" };

            if (path.Equals("/api/teklif/teslim-et", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.teslimatYap" };

            if (path.Equals("/api/teklif/teslim-edilenler", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.teslimEdilenlerGor" };

            if (path.StartsWith("/api/teklif/detay/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.yuklemeMerkezi", "mobil.teslimEdilenlerGor", "mobil.siparisGiris" };

            if (path.StartsWith("/api/mobilsayim/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.depoSayim" };

            if (path.StartsWith("/api/depotransfer/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.depoTransfer" };

            if (path.Equals("/api/bekleyen/liste", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/api/bekleyen/detay/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.bekleyenGor" };

            if (path.Equals("/api/bekleyen/guncelle", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.bekleyenDuzenle" };

            if (path.Equals("/api/bekleyen/islem", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.bekleyenOnayla", "mobil.bekleyenIptalSil" };

            if (path.Equals("/api/harici-teklif/liste", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/api/harici-teklif/detay/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.hariciTeklifListe", "mobil.hariciTeklifGonder" };

            if (path.Equals("/api/harici-teklif/islem", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.hariciTeklifListe", "mobil.bekleyenOnayla", "mobil.bekleyenIptalSil" };

            if (path.Equals("/api/plasiyer/gunluk-ozet", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.plasiyerGunlukOzet", "mobil.patronOzeti" };

            if (path.Equals("/api/saha/rota", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.tahsilatRota", "mobil.hatirlatmaGor" };

            if (path.Equals("/api/hatirlatma/liste", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/api/hatirlatma/cari-ozet/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.hatirlatmaGor", "mobil.tahsilatRota" };

            // Catches every remaining reminder path, such as kaydet, sil and durum, after the
            // read-only list and summary paths above have been matched.
            if (path.StartsWith("/api/hatirlatma/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.hatirlatmaIslem" };

            if (path.Equals("/api/cari/ozet-durum", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariBakiyeRiskGor", "mobil.cariGor" };

            if (path.Equals("/api/cari/liste", StringComparison.OrdinalIgnoreCase) || path.StartsWith("/api/cari/getir/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariGor", "mobil.cariBakiyeRiskGor", "mobil.cariEkleDuzenle", "mobil.cariHareketEkle" };

            if (path.Equals("/api/cari/ekle", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariEkleDuzenle" };

            // Being a prefix, this also matches longer paths that begin with pasif-yap.
            if (path.StartsWith("/api/cari/pasif-yap", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariEkleDuzenle", "mobil.cariSil" };

            if (path.StartsWith("/api/cari/sil", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariSil" };

            if (path.StartsWith("/api/cari/hareket-ozeti/", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith("/api/cari/hareket-tekil/", StringComparison.OrdinalIgnoreCase) ||
                path.StartsWith("/api/cari/ekstre-veri/", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariGor", "mobil.kasaGor", "mobil.ekstreMakbuzPaylas" };

            if (path.Equals("/api/cari/hareket-ekle", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariHareketEkle", "mobil.kasaIslem" };

            if (path.Equals("/api/cari/hareket-guncelle", StringComparison.OrdinalIgnoreCase) || path.Equals("/api/cari/hareket-sil", StringComparison.OrdinalIgnoreCase))
                return new[] { "mobil.cariHareketDuzenleSil", "mobil.kasaIslem" };

            if (path.StartsWith("/api/kasa/", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.kasaGor" };
            if (path.StartsWith("/api/ceksenet/", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.cekSenetRapor" };
            if (path.Equals("/api/kritik-stok/siparis-olustur", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.kritikStokSiparis" };
            if (path.StartsWith("/api/kritik-stok/", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.kritikStokGor" };
            if (path.StartsWith("/api/ai/", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.aiAsistan" };
            // Being a prefix without a trailing slash, this matches both /api/rapor and
            // /api/raporlar.
            if (path.StartsWith("/api/rapor", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.raporlarGor" };
            if (path.StartsWith("/api/patron-ozeti", StringComparison.OrdinalIgnoreCase)) return new[] { "mobil.patronOzeti" };

            // Any path not listed above requires only the basic access key.
            return new[] { "mobil.erisimAktif" };
        }

        // ════════════════════════════════════════════════════════════════════
        // YARDIMCI: EKSTRA SCHEMA
        // ════════════════════════════════════════════════════════════════════

        private static void EnsureExtSchema(SqlConnection conn)
        {
            // Double-checked locking: the unlocked read skips the lock once the schema is ready,
            // and the second read inside the lock stops two threads that both passed the first
            // check from running the migration twice.
            if (_extSchemaEnsured) return;
            lock (_extSchemaLock)
            {
                if (_extSchemaEnsured) return;
                try
                {
                    // Schema work from other modules runs first and on every attempt until the
                    // flag is set, so those calls have to tolerate running again.
                    YetkiSistemi.SemaGarantile(conn);
                    SahaSiparisYonetimi.Yol1SemasiniGarantile(conn, null, false);
                    // On SQLite, the SQL Server column migration below is skipped, and the flag is
                    // set after only the two shared schema calls.
                    if (DatabaseHelper.IsSqlite) { _extSchemaEnsured = true; return; }
                    // Adds the Aciklama column only when COL_LENGTH reports that it is missing, so
                    // running this again does no harm.
                    const string sql = @"
                        IF COL_LENGTH('dbo.CariHatirlatmalar', 'Aciklama') IS NULL
                            ALTER TABLE [dbo].[CariHatirlatmalar] ADD [Aciklama] [nvarchar](300) NULL;";
                    // The flag is set only after ExecuteNonQuery returns. An exception goes to the
                    // empty catch and leaves the flag false, which causes a retry on the next
                    // request.
                    using (var cmd = new SqlCommand(sql, conn)) { cmd.ExecuteNonQuery(); _extSchemaEnsured = true; }
                }
                catch { }
            }
        }

        // ════════════════════════════════════════════════════════════════════
        // YARDIMCI: TOKEN ÜRETİMİ VE DOĞRULAMA
        // ════════════════════════════════════════════════════════════════════

        private static byte[] GetTokenSecret()
        {
            // Double-checked locking on the cached secret: after the first load, no lock or file
            // access happens.
            if (_cachedSecret != null) return _cachedSecret;
            lock (_secretLock)
            {
                if (_cachedSecret != null) return _cachedSecret;

                // The secret is stored under the machine-wide CommonApplicationData folder, so
                // every process on this machine that uses the same path shares one key.
                // CreateDirectory does nothing if the folder already exists.
                string dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "VELRELOR");
                System.IO.Directory.CreateDirectory(dir);
                string filePath = System.IO.Path.Combine(dir, "mobil_token_secret.txt");

                if (System.IO.File.Exists(filePath))
                {
                    // Surrounding whitespace and newlines are trimmed before decoding, so a file
                    // edited by hand with a trailing newline still loads.
                    var content = System.IO.File.ReadAllText(filePath, Encoding.UTF8).Trim();
                    if (!string.IsNullOrEmpty(content))
                    {
                        try
                        {
                            var decoded = Convert.FromBase64String(content);
                            // Keys shorter than 32 bytes are rejected, as is text that is not
                            // valid base64. Both cases fall through to generating a new key.
                            if (decoded.Length >= 32) { _cachedSecret = decoded; return _cachedSecret; }
                        }
                        catch { }
                    }
                }

                // Yeni anahtar oluştur ve kaydet
                var newSecret = new byte[32]; using (var rng = RandomNumberGenerator.Create()) rng.GetBytes(newSecret);
                // Overwrites any existing file. A new key makes every token issued under the old
                // key fail signature checks, so all users must log in again.
                System.IO.File.WriteAllText(filePath, Convert.ToBase64String(newSecret), Encoding.UTF8);
                _cachedSecret = newSecret;
                return _cachedSecret;
            }
        }

        /// <summary>
        /// Turns standard base64 into URL-safe base64 by dropping the '=' padding and replacing '+'
        /// and '/'. This lets the token travel in the token query parameter and in headers without
        /// escaping.
        /// </summary>
        private static string Base64UrlEncode(byte[] data)
            => Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');

        private static byte[] Base64UrlDecode(string s)
        {
            // Reverses the URL-safe characters, then restores the padding. For example, a
            // 22-character segment has remainder 2, so two '=' are added to reach 24. A remainder
            // of 1 cannot come from base64 encoding, and the decode will fail.
            string padded = s.Replace('-', '+').Replace('_', '/');
            int mod = padded.Length % 4;
            if (mod > 0) padded += new string('=', 4 - mod);
            return Convert.FromBase64String(padded);
        }

        private static string IssueToken(int userId, string username)
        {
            // Times are Unix seconds in UTC. Adding 2592000 seconds sets expiry 30 days after
            // issue.
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var payload = new TokenPayload { uid = userId, u = username, iat = now, exp = now + 2592000L };
            string json = JsonSerializer.Serialize(payload);
            // The signature is computed over this base64url text, not over the raw JSON. The
            // verifier must therefore hash parts[0] exactly as received.
            string payloadB64 = Base64UrlEncode(Encoding.UTF8.GetBytes(json));

            using (var hmac = new HMACSHA256(GetTokenSecret()))
            {
                string sigB64 = Base64UrlEncode(hmac.ComputeHash(Encoding.UTF8.GetBytes(payloadB64)));
                // Token format: base64url(JSON payload) + "." + base64url(HMAC-SHA256 of that
                // first part). It has exactly one dot.
                return payloadB64 + "." + sigB64;
            }
        }

        private static bool TryVerifySignature(string token, out TokenPayload payload)
        {
            payload = null;
            if (string.IsNullOrWhiteSpace(token)) return false;
            // Base64url text never contains '.', so a valid token always splits into exactly two
            // parts. Anything else, such as a three-part token, is rejected before any
            // cryptography runs.
            string[] parts = token.Trim().Split('.');
            if (parts.Length != 2) return false;

            try
            {
                byte[] expectedSig;
                using (var hmac = new HMACSHA256(GetTokenSecret()))
                    expectedSig = hmac.ComputeHash(Encoding.UTF8.GetBytes(parts[0]));

                // A malformed signature segment throws here, and the outer catch turns that into
                // false.
                byte[] actualSig = Base64UrlDecode(parts[1]);
                // The signature is checked before the payload is decoded, so unsigned JSON is
                // never deserialised. The compare takes the same time for any content, and is false when the lengths differ.
                if (expectedSig.Length != actualSig.Length || expectedSig.Zip(actualSig, (a, b) => a ^ b).Aggregate(0, (x, y) => x | y) != 0) return false;

                string json = Encoding.UTF8.GetString(Base64UrlDecode(parts[0]));
                payload = JsonSerializer.Deserialize<TokenPayload>(json);

                // A payload without a positive user id is rejected even when the signature is
                // valid.
                if (payload == null || payload.uid <= 0) return false;
                // A token counts as expired from the exact second equal to exp onward, not only
                // after it.
                if (payload.exp <= DateTimeOffset.UtcNow.ToUnixTimeSeconds()) return false;
                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Treats a user as admin when the trimmed role is Admin, Yönetici or Yonetici, or when the
        /// trimmed username is admin. All comparisons ignore case, and null inputs are treated as
        /// empty strings.
        /// </summary>
        private static bool IsAdminRole(string yetki, string kullaniciAdi)
        {
            string y = (yetki ?? string.Empty).Trim();
            string k = (kullaniciAdi ?? string.Empty).Trim();
            return string.Equals(y, "Admin", StringComparison.OrdinalIgnoreCase)
                || string.Equals(y, "Yönetici", StringComparison.OrdinalIgnoreCase)
                || string.Equals(y, "Yonetici", StringComparison.OrdinalIgnoreCase)
                || string.Equals(k, "admin", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Looks for the token in a fixed order: the X-Auth-Token header, then an Authorization
        /// Bearer header, then the token query parameter. The first non-blank value wins.
        /// </summary>
        private static string ExtractToken(HttpListenerRequest req)
        {
            string token = req.Headers["X-Auth-Token"];
            if (string.IsNullOrWhiteSpace(token))
            {
                string auth = req.Headers["Authorization"];
                // The scheme word is matched case-insensitively. Substring(7) skips the seven
                // characters of "Bearer " and the result is trimmed.
                if (!string.IsNullOrWhiteSpace(auth) && auth.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase))
                    token = auth.Substring(7).Trim();
            }
            if (string.IsNullOrWhiteSpace(token))
                token = req.QueryString["token"];
            // Never returns null. A missing token comes back as an empty string, which
            // TryVerifySignature rejects as blank.
            return token ?? string.Empty;
        }
    }
}
