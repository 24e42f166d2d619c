/*
 * Implements the mobile API endpoints that add, update and delete current-account movement rows in
 * CariHareketler, and the endpoint that returns an account statement. The three write handlers
 * follow the same sequence. They parse the JSON body, validate it, look up the account's CariTipi,
 * and then check a permission chosen by that type. Only after that do they change the database,
 * followed by best-effort follow-up calls into PosTerminalServisi, SahaSiparisYonetimi and
 * StokDepoServisi. Every handler receives an already-open SqlConnection and the authenticated
 * user, and writes exactly one JSON response through WriteJson before returning.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.XtraPrinting.Native;
using Microsoft.Data.Sqlite;
using Open.Nat;
using ConnectionState = System.Data.ConnectionState;
using CultureInfo = System.Globalization.CultureInfo;
using Guid = System.Guid;
using HtmlEncoder = System.Text.Encodings.Web.HtmlEncoder;
using HttpListener = System.Net.HttpListener;
using HttpListenerRequest = System.Net.HttpListenerRequest;
using HttpListenerResponse = System.Net.HttpListenerResponse;
using ThreadState = System.Threading.ThreadState;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        /// <summary>
        /// Adds one movement for an account. The amount can arrive directly as tutar, or be derived
        /// from miktar, birimFiyat and kdvOrani. The permission required depends on whether the
        /// account is of type Kasa. After the insert, the new HareketID is passed on to the
        /// cash-sync and reminder routines.
        /// </summary>
        private static async Task HandleCariHareketEkleAsync(HttpListenerRequest req, HttpListenerResponse resp, System.Data.SqlClient.SqlConnection conn, AuthUserInfo authUser)
        {
            var root = await ReadBodyElementAsync(req);
            int cariId = GetInt(root, "cariId");
            string islemTipi = GetStr(root, "islemTipi").Trim();
            string aciklama = GetStr(root, "aciklama").Trim();
            decimal miktar = GetDec(root, "miktar");
            // A missing, zero or negative quantity becomes 1. This keeps the derived amount below
            // from collapsing to zero when a client sends only a unit price.
            if (miktar <= 0) miktar = 1;
            decimal birimFiyat = GetDec(root, "birimFiyat");
            decimal kdvOrani = GetDec(root, "kdvOrani");
            decimal netTutar = GetDec(root, "netTutar");
            decimal kdvTutari = GetDec(root, "kdvTutari");
            decimal tutar = GetDec(root, "tutar");

            // The net, VAT and total amounts are recomputed only when no positive total was sent.
            // For example, miktar 2, birimFiyat 50 and kdvOrani 20 give netTutar 100, kdvTutari 20
            // and tutar 120. When a positive tutar is present, the client's own net and VAT values
            // are kept as sent.
            if (tutar <= 0 && birimFiyat > 0)
            {
                netTutar = miktar * birimFiyat;
                kdvTutari = netTutar * (kdvOrani / 100m);
                tutar = netTutar + kdvTutari;
            }

            // A missing or unparseable date falls back to the server's current local time.
            DateTime tarih = ParseDateNullable(GetStr(root, "tarih")) ?? DateTime.Now;
            string islemNotu = GetStr(root, "islemNotu");

            // Validation runs after the derivation step. A request with tutar 0 therefore still
            // passes if a positive birimFiyat produced a positive total.
            if (cariId <= 0 || string.IsNullOrWhiteSpace(islemTipi) || tutar <= 0)
            {
                WriteJson(resp, new { ok = false, msg = "Cari, işlem tipi ve tutar (>0) zorunludur.", message = "Cari, işlem tipi ve tutar (>0) zorunludur." }, 400);
                return;
            }

            string cariTipi = "Müşteri";
            // If no Cariler row exists for the id, ExecuteScalarAsync returns null and cariTipi
            // stays "Müşteri". An unknown cariId therefore reaches the insert rather than getting
            // a 404.
            using (var cmdC = new System.Data.SqlClient.SqlCommand("SELECT ISNULL(CariTipi, N'Müşteri') FROM Cariler WHERE CariID = @cid", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                cariTipi = (await cmdC.ExecuteScalarAsync())?.ToString() ?? "Müşteri";
            }

            // Kasa accounts are guarded by the mobil.kasaIslem permission. Every other account
            // type needs mobil.cariHareketEkle.
            string requiredPerm = string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase) ? "mobil.kasaIslem" : "mobil.cariHareketEkle";
            if (!HasPerm(authUser, requiredPerm))
            {
                WriteJson(resp, new { ok = false, forbidden = true, msg = "Bu hesap için hareket ekleme yetkiniz yok.", message = "Bu hesap için hareket ekleme yetkiniz yok." }, 403);
                return;
            }

            // The client may send "Gelir" or "Gider". These are stored as "Alacak" and "Borç",
            // because those are the two values the statement query and balance sums test for. Any
            // other text is stored unchanged.
            string dbTip = islemTipi;
            if (string.Equals(dbTip, "Gelir", StringComparison.OrdinalIgnoreCase)) dbTip = "Alacak";
            if (string.Equals(dbTip, "Gider", StringComparison.OrdinalIgnoreCase)) dbTip = "Borç";

            // The description is uppercased with _trCulture and checked for both the dotted and
            // the plain spelling of each keyword, so either form typed by the user matches. The
            // resulting flag is passed to the cash sync as a forced-collection marker.
            bool forceTahsilat = (aciklama ?? "").ToUpper(_trCulture).Contains("TAHSİLAT") || (aciklama ?? "").ToUpper(_trCulture).Contains("TAHSILAT") || (aciklama ?? "").ToUpper(_trCulture).Contains("ÖDEME") || (aciklama ?? "").ToUpper(_trCulture).Contains("ODEME");

            int hareketId;
            // OUTPUT INSERTED.HareketID returns the new identity from the same statement. That is
            // why ExecuteScalarAsync below yields the id directly.
            const string sql = @"
                INSERT INTO CariHareketler
                    (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                OUTPUT INSERTED.HareketID
                VALUES
                    (@cid, @tip, @ack, @mik, @bf, @tutar, @tar, @kdvO, @kdvT, @net, @uid, @notu);";

            using (var cmdC = new System.Data.SqlClient.SqlCommand(sql, conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                cmdC.Parameters.AddWithValue("@tip", dbTip);
                cmdC.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(aciklama) ? (forceTahsilat ? (dbTip == "Alacak" ? "TAHSİLAT" : "ÖDEME") : "İŞLEM") : aciklama);
                cmdC.Parameters.AddWithValue("@mik", miktar);
                // When no unit price was given, the total itself is stored as the unit price. With
                // the quantity default of 1, miktar × BirimFiyat then still equals Tutar.
                cmdC.Parameters.AddWithValue("@bf", birimFiyat > 0 ? birimFiyat : tutar);
                cmdC.Parameters.AddWithValue("@tutar", tutar);
                cmdC.Parameters.AddWithValue("@tar", tarih);
                cmdC.Parameters.AddWithValue("@kdvO", kdvOrani);
                cmdC.Parameters.AddWithValue("@kdvT", kdvTutari);
                // A zero net amount is stored as the total, so NetTutar is never left at zero for
                // a row that has a positive Tutar.
                cmdC.Parameters.AddWithValue("@net", netTutar > 0 ? netTutar : tutar);
                cmdC.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                // An empty or whitespace note is written as SQL NULL rather than as an empty
                // string.
                cmdC.Parameters.AddWithValue("@notu", (object?)(!string.IsNullOrWhiteSpace(islemNotu) ? islemNotu : DBNull.Value));

                hareketId = Convert.ToInt32(await cmdC.ExecuteScalarAsync());
            }

            // The cash sync runs after the insert has committed on its own. Any exception it
            // throws is discarded, so the movement stays saved and the response still reports
            // success.
            try
            {
                PosTerminalServisi.KasaSenkronizasyonuYap(conn, hareketId, cariId, cariTipi, dbTip, aciklama, tutar, tarih, authUser.KullaniciID, forceTahsilat, false);
            }
            catch { }

            try
            {
                // Every type other than "Tedarikçi" and "Kasa", including unknown ones, counts as
                // a customer here.
                bool isMusteri = !string.Equals(cariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase) && !string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase);
                bool isTedarikci = string.Equals(cariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase);

                // The reminder routine is called for money received from a customer (Alacak) or
                // paid to a supplier (Borç). It receives the total and the movement's date with
                // the time part removed. Its exceptions are discarded like the sync above.
                if ((isMusteri && dbTip == "Alacak") || (isTedarikci && dbTip == "Borç"))
                {
                    PosTerminalServisi.HatirlatmaTahsilatiniUygula(cariId, tutar, conn, 0, tarih.Date);
                }
            }
            catch { }

            WriteJson(resp, new { ok = true, hareketId, msg = "Hareket kaydedildi.", message = "Hareket kaydedildi." }, 200);
        }

     
        /// <summary>
        /// Updates an existing movement in place. The request body has the same amount rules as the
        /// add handler. Movements tied to a Yükleme Noktası loading slip are refused. After the row
        /// is updated, the cash sync, the quantity sync and the linked stock movement are rebuilt
        /// to match the new values.
        /// </summary>
        private static async Task HandleCariHareketGuncelleAsync(HttpListenerRequest req, HttpListenerResponse resp, System.Data.SqlClient.SqlConnection conn, AuthUserInfo authUser)
        {
            var root = await ReadBodyElementAsync(req);
            int hareketId = GetInt(root, "hareketId");
            string islemTipi = GetStr(root, "islemTipi").Trim();
            string aciklama = GetStr(root, "aciklama").Trim();
            decimal miktar = GetDec(root, "miktar");
            if (miktar <= 0) miktar = 1;
            decimal birimFiyat = GetDec(root, "birimFiyat");
            decimal kdvOrani = GetDec(root, "kdvOrani");
            decimal netTutar = GetDec(root, "netTutar");
            decimal kdvTutari = GetDec(root, "kdvTutari");
            decimal tutar = GetDec(root, "tutar");

            if (tutar <= 0 && birimFiyat > 0)
            {
                netTutar = miktar * birimFiyat;
                kdvTutari = netTutar * (kdvOrani / 100m);
                tutar = netTutar + kdvTutari;
            }

            DateTime tarih = ParseDateNullable(GetStr(root, "tarih")) ?? DateTime.Now;
            string islemNotu = GetStr(root, "islemNotu");

            // Unlike the add handler, islemTipi may be empty here; in that case the stored type is
            // kept further down.
            if (hareketId <= 0 || tutar <= 0)
            {
                WriteJson(resp, new { ok = false, msg = "Geçersiz hareket ID veya tutar." }, 400);
                return;
            }

            // This lock check runs before the row is read and before permissions are checked. A
            // locked movement is therefore rejected with 400 even for a user who has no edit
            // permission.
            if (TeslimatYonetimi.CariHareketeBagliSahaYuklemeFisiVarMi(hareketId, out string fisBilgisi))
            {
                WriteJson(resp, new { ok = false, msg = "Bu hareket Yükleme Noktasına bağlı olduğu için düzenlenemez:\n" + fisBilgisi }, 400);
                return;
            }

            int cariId = 0;
            string cariTipi = "Müşteri";
            string eskiDbTip = "Borç";
            int? depoId;
            int? stokId;
            // One join fetches the account id, the old type, the depot and stock links, and the
            // account type. The inner join means that a movement whose account row is missing is
            // reported as not found.
            using (var cmdGet = new System.Data.SqlClient.SqlCommand(@"
                SELECT ch.CariID, ch.IslemTipi, ch.DepoID, ch.StokID, ISNULL(c.CariTipi, N'Müşteri') AS CariTipi
                FROM CariHareketler ch INNER JOIN Cariler c ON ch.CariID = c.CariID WHERE ch.HareketID = @id", conn))
            {
                cmdGet.Parameters.AddWithValue("@id", hareketId);
                using (var dr = await cmdGet.ExecuteReaderAsync())
                {
                    // Returning from inside the using blocks disposes the reader and command
                    // before the 404 response is written.
                    if (!await dr.ReadAsync()) { WriteJson(resp, new { ok = false, msg = "Hareket bulunamadı." }, 404); return; }
                    cariId = Convert.ToInt32(dr["CariID"]);
                    eskiDbTip = dr["IslemTipi"]?.ToString() ?? "Borç";
                    depoId = dr["DepoID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["DepoID"]);
                    stokId = dr["StokID"] == DBNull.Value ? (int?)null : Convert.ToInt32(dr["StokID"]);
                    cariTipi = dr["CariTipi"]?.ToString() ?? "Müşteri";
                }
            }

            // Kasa accounts again need mobil.kasaIslem. All others need
            // mobil.cariHareketDuzenleSil, the same permission the delete handler checks.
            string requiredPerm = string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase) ? "mobil.kasaIslem" : "mobil.cariHareketDuzenleSil";
            if (!HasPerm(authUser, requiredPerm))
            {
                WriteJson(resp, new { ok = false, forbidden = true, msg = "Bu hesapta hareket düzenleme yetkiniz yok.", message = "Bu hesapta hareket düzenleme yetkiniz yok." }, 403); return;
            }

            // An empty islemTipi keeps the stored type, and the Gelir/Gider mapping is then
            // applied to whichever value was chosen.
            string dbTip = string.IsNullOrWhiteSpace(islemTipi) ? eskiDbTip : islemTipi;
            if (string.Equals(dbTip, "Gelir", StringComparison.OrdinalIgnoreCase)) dbTip = "Alacak";
            if (string.Equals(dbTip, "Gider", StringComparison.OrdinalIgnoreCase)) dbTip = "Borç";

            // The description is run through TemizleHareketAciklamasi. If cleaning leaves nothing,
            // the raw text is stored instead.
            string temizAck = SahaSiparisYonetimi.TemizleHareketAciklamasi(aciklama);

            using (var cmdU = new System.Data.SqlClient.SqlCommand(@"
                UPDATE CariHareketler
                SET IslemTipi = @tip, Aciklama = @ack, Miktar = @mik, BirimFiyat = @bf, Tutar = @tutar,
                    Tarih = @tar, KdvOrani = @kdvO, KdvTutari = @kdvT, NetTutar = @net, IslemNotu = @notu
                WHERE HareketID = @id;", conn))
            {
                cmdU.Parameters.AddWithValue("@id", hareketId);
                cmdU.Parameters.AddWithValue("@tip", dbTip);
                cmdU.Parameters.AddWithValue("@ack", string.IsNullOrWhiteSpace(temizAck) ? aciklama : temizAck);
                cmdU.Parameters.AddWithValue("@mik", miktar);
                cmdU.Parameters.AddWithValue("@bf", birimFiyat > 0 ? birimFiyat : tutar);
                cmdU.Parameters.AddWithValue("@tutar", tutar);
                cmdU.Parameters.AddWithValue("@tar", tarih);
                cmdU.Parameters.AddWithValue("@kdvO", kdvOrani);
                cmdU.Parameters.AddWithValue("@kdvT", kdvTutari);
                cmdU.Parameters.AddWithValue("@net", netTutar > 0 ? netTutar : tutar);
                cmdU.Parameters.AddWithValue("@notu", (object?)(!string.IsNullOrWhiteSpace(islemNotu) ? islemNotu : DBNull.Value));
                await cmdU.ExecuteNonQueryAsync();
            }

            // The collection keyword test reads the cleaned description, not the raw one. It
            // controls both the cash sync flag and whether a stock movement is re-created below.
            bool isTahsilat = (temizAck ?? "").ToUpper(_trCulture)
        .Contains("TAHSİLAT")
        || (temizAck ?? "").ToUpper(_trCulture).Contains("TAHSILAT")
        || (temizAck ?? "").ToUpper(_trCulture).Contains("ÖDEME")
        || (temizAck ?? "").ToUpper(_trCulture).Contains("ODEME");

            try
            {
                PosTerminalServisi.KasaSenkronizasyonuYap(conn, hareketId, cariId, cariTipi, dbTip, temizAck, tutar, tarih, authUser.KullaniciID, isTahsilat, false);
            }
            catch { }

            try
            {
                // The quantity sync gets its own transaction, separate from the UPDATE above. A
                // failure rolls back only this step, and the exception is discarded.
                using (var tx = conn.BeginTransaction())
                {
                    SahaSiparisYonetimi.CariHareketMiktarSenkronizeEt(hareketId, temizAck, miktar, birimFiyat > 0 ? birimFiyat : tutar, depoId, stokId, conn, tx);
                    tx.Commit();
                }
            }
            catch { }

            // A stock movement is rebuilt only for movements linked to a stock item. The old stock
            // movement for this HareketID is removed first, so the update does not leave two
            // entries.
            if (stokId != null && stokId.Value > 0)
            {
                try
                {
                    // The movement's own depot is used when it is positive. Otherwise the default
                    // depot from StokDepoServisi is used.
                    int hedefDepo = (depoId != null && depoId.Value > 0) ? depoId.Value : StokDepoServisi.VarsayilanDepoIdGetir(conn, null);
                    StokDepoServisi.CariHareketStokHareketiniSil(hareketId, conn, null);

                    // Collection or payment movements, and cases where no depot could be resolved,
                    // stop after the delete. This leaves the movement with no stock entry.
                    if (hedefDepo > 0 && miktar > 0 && !isTahsilat)
                    {
                        bool isTed = string.Equals(cariTipi, "Tedarikçi", StringComparison.OrdinalIgnoreCase);
                        string stokTipi = (!isTed && dbTip == "Borç") || (isTed && dbTip == "Borç") ? "ÇIKIŞ" : "GİRİŞ";

                        // referansId ties the new stock row to this HareketID. That link is how
                        // CariHareketStokHareketiniSil finds it again on a later update or delete.
                        StokDepoServisi.StokHareketiKaydet(
                            stokId.Value, hedefDepo, stokTipi, "Cari Hareket",
                            miktar, birimFiyat, tutar, kdvOrani, null, null,
                            cariId, temizAck, authUser.KullaniciID, conn, null,
                            referansId: hareketId,
                            islemTarihi: tarih
                        );
                    }
                }
                catch { }
            }

            WriteJson(resp, new { ok = true, msg = "Hareket güncellendi.", message = "Hareket güncellendi." }, 200);
        }

    
        /// <summary>
        /// Deletes a movement together with its stock movement and any counter-movements that
        /// reference it. All three deletions share one transaction, so they either all take effect
        /// or none do.
        /// </summary>
        private static async Task HandleCariHareketSilAsync(HttpListenerRequest req, HttpListenerResponse resp, System.Data.SqlClient.SqlConnection conn, AuthUserInfo authUser)
        {
            var root = await ReadBodyElementAsync(req);
            // Both "hareketId" and "id" are passed as keys to GetInt, so clients may send the id
            // under either name.
            int hareketId = GetInt(root, "hareketId", "id");

            if (hareketId <= 0)
            {
                WriteJson(resp, new { ok = false, msg = "Geçersiz hareket ID." }, 400);
                return;
            }

            // Yetki kontrolü (hesap tipine göre)
            string cariTipi = "Müşteri";
            // A null or DBNull result covers both a missing movement and a movement whose account
            // row is missing. Either case is answered with 404 before any permission check.
            using (var cmdTip = new System.Data.SqlClient.SqlCommand("SELECT COALESCE(c.CariTipi, N'Müşteri') FROM CariHareketler ch INNER JOIN Cariler c ON ch.CariID = c.CariID WHERE ch.HareketID = @id", conn))
            {
                cmdTip.Parameters.AddWithValue("@id", hareketId);
                var res = await cmdTip.ExecuteScalarAsync();
                if (res == null || res == DBNull.Value)
                {
                    WriteJson(resp, new { ok = false, msg = "Hareket bulunamadı." }, 404);
                    return;
                }
                cariTipi = res.ToString() ?? "Müşteri";
            }

            string requiredPerm = string.Equals(cariTipi, "Kasa", StringComparison.OrdinalIgnoreCase) ? "mobil.kasaIslem" : "mobil.cariHareketDuzenleSil";
            if (!HasPerm(authUser, requiredPerm))
            {
                WriteJson(resp, new { ok = false, forbidden = true, msg = "Bu hesapta hareket silme yetkiniz yok.", message = "Bu hesapta hareket silme yetkiniz yok." }, 403);
                return;
            }

            // Here the permission check comes first and the loading-slip lock second, the reverse
            // of the update handler.
            if (TeslimatYonetimi.CariHareketeBagliSahaYuklemeFisiVarMi(hareketId, out string fisBilgisi))
            {
                WriteJson(resp, new { ok = false, msg = "Bu hareket silinemez!\n\nEngelleme Nedeni:\n" + fisBilgisi }, 400);
                return;
            }

            try
            {
                // The transaction is declared with using var. If any step throws before Commit,
                // disposing it at the end of the try block rolls back all the deletions.
                using var tx = conn.BeginTransaction();
                StokDepoServisi.CariHareketStokHareketiniSil(hareketId, conn, tx);

                // Bu harekete bağlı karşı hareketleri sil
                using (var cmdKarsiHareketSil = new System.Data.SqlClient.SqlCommand("DELETE FROM CariHareketler WHERE IslemNotu = @ref", conn, tx))
                {
                    // Counter-movements are matched by their note text. For example, deleting
                    // HareketID 57 also removes every row whose IslemNotu is exactly
                    // "REF_CARI_HRK:57".
                    cmdKarsiHareketSil.Parameters.AddWithValue("@ref", "REF_CARI_HRK:" + hareketId);
                    await cmdKarsiHareketSil.ExecuteNonQueryAsync();
                }

                // The movement itself is deleted last, after its dependent stock and counter rows.
                using (var cmdSil = new System.Data.SqlClient.SqlCommand("DELETE FROM CariHareketler WHERE HareketID = @id", conn, tx))
                {
                    cmdSil.Parameters.AddWithValue("@id", hareketId);
                    await cmdSil.ExecuteNonQueryAsync();
                }
                tx.Commit();

                WriteJson(resp, new { ok = true, msg = "Hareket başarıyla silindi.", message = "Hareket başarıyla silindi." }, 200);
            }
            catch (Exception ex)
            {
                // The exception message is returned to the client with status 500. By this point
                // the transaction has been rolled back.
                WriteJson(resp, new { ok = false, msg = "Silme hatası: " + ex.Message }, 500);
            }
        }



        /// <summary>
        /// Builds the account statement. It returns header data for the account, the opening
        /// balance carried in before the period, the period's rows with a running balance, the
        /// period totals, the overall balance, company details and a ready WhatsApp message text.
        /// </summary>
        private static async Task HandleCariEkstreVeriAsync(
            string path, HttpListenerRequest req, HttpListenerResponse resp,
            System.Data.SqlClient.SqlConnection conn)
        {
            // The id is taken from the path after the fixed prefix, with slashes trimmed. For
            // example, "/api/cari/ekstre-veri/42/" yields 42. The caller must route only paths
            // that begin with this prefix, because Substring depends on its length.
            if (!int.TryParse(path.Substring("/api/cari/ekstre-veri/".Length).Trim('/'), out int cariId) || cariId <= 0)
            {
                WriteJson(resp, new { ok = false, message = "Geçersiz cari ID." }, 400);
                return;
            }

            // Both bounds are optional. A missing bound leaves that side of the period open.
            DateTime? bas = ParseDateNullable(req.QueryString["baslangic"]);
            DateTime? bit = ParseDateNullable(req.QueryString["bitis"]);

            string ad = "", kod = "", tel = "", tip = "Müşteri";
            // The phone number is the first non-blank value among Telefon and Gsm, after trimming,
            // or an empty string when both are blank.
            using (var cmdC = new System.Data.SqlClient.SqlCommand(@"
                SELECT CariKodu, AdSoyad, ISNULL(CariTipi, N'Müşteri') AS CariTipi,
                       COALESCE(NULLIF(LTRIM(RTRIM(Telefon)),N''), NULLIF(LTRIM(RTRIM(Gsm)),N''), N'') AS Tel
                FROM Cariler WHERE CariID = @cid", conn))
            {
                cmdC.Parameters.AddWithValue("@cid", cariId);
                using (var drc = await cmdC.ExecuteReaderAsync())
                {
                    if (!await drc.ReadAsync())
                    {
                        WriteJson(resp, new { ok = false, message = "Cari bulunamadı." }, 404);
                        return;
                    }
                    kod = drc["CariKodu"]?.ToString() ?? "";
                    ad = drc["AdSoyad"]?.ToString() ?? "";
                    tip = drc["CariTipi"]?.ToString() ?? "Müşteri";
                    tel = drc["Tel"]?.ToString() ?? "";
                }
            }

            // The opening balance is the sum of Borç amounts minus all other amounts dated before
            // the start day. Without a start date the opening balance is 0, because every row then
            // falls inside the period.
            decimal devir = 0m;
            if (bas.HasValue)
            {
                using var cmdD = new System.Data.SqlClient.SqlCommand(
                    "SELECT ISNULL(SUM(CASE WHEN IslemTipi = N'Borç' THEN Tutar ELSE -Tutar END), 0) " +
                    "FROM CariHareketler WHERE CariID = @cid AND Tarih < @bas", conn);
                cmdD.Parameters.AddWithValue("@cid", cariId);
                cmdD.Parameters.AddWithValue("@bas", bas.Value.Date);
                var r = await cmdD.ExecuteScalarAsync();
                devir = Convert.ToDecimal(r ?? 0m);
            }

            // Only the base query is fixed. Date filters are appended together with their
            // parameters, so the SQL text and the parameter list stay in step.
            var sql = new StringBuilder(@"
                SELECT HareketID, Tarih, IslemTipi, ISNULL(Aciklama, N'') AS Aciklama,
                       ISNULL(Miktar, 1) AS Miktar, ISNULL(BirimFiyat, Tutar) AS BirimFiyat,
                       ISNULL(Tutar, 0) AS Tutar
                FROM CariHareketler
                WHERE CariID = @cid");
            using var cmdH = new System.Data.SqlClient.SqlCommand { Connection = conn };
            cmdH.Parameters.AddWithValue("@cid", cariId);
            if (bas.HasValue) { sql.Append(" AND Tarih >= @bas"); cmdH.Parameters.AddWithValue("@bas", bas.Value.Date); }
            // The end date is widened to the last second of that day. An end date D therefore
            // becomes D 23:59:59, and movements later on that day are still included.
            if (bit.HasValue) { sql.Append(" AND Tarih <= @bit"); cmdH.Parameters.AddWithValue("@bit", bit.Value.Date.AddDays(1).AddSeconds(-1)); }
            // Sorting by date and then by HareketID gives a fixed order for rows on the same date,
            // and the running balance depends on that order.
            sql.Append(" ORDER BY Tarih ASC, HareketID ASC");
            cmdH.CommandText = sql.ToString();

            // The running balance starts from the opening balance. For example, an opening balance
            // of 100, then Borç 50 and then Alacak 30, gives row balances of 150 and 120.
            decimal yuruyenBakiye = devir, toplamBorc = 0m, toplamAlacak = 0m;
            var satirlar = new List<object>();
            using (var drc = await cmdH.ExecuteReaderAsync())
            {
                while (await drc.ReadAsync())
                {
                    string tipi = drc["IslemTipi"]?.ToString() ?? "Borç";
                    decimal t = Convert.ToDecimal(drc["Tutar"]);
                    // Each row whose type is not "Borç" is added to toplamAlacak and subtracted
                    // from the running balance.
                    if (tipi == "Borç") { toplamBorc += t; yuruyenBakiye += t; }
                    else { toplamAlacak += t; yuruyenBakiye -= t; }

                    satirlar.Add(new
                    {
                        hareketId = Convert.ToInt32(drc["HareketID"]),
                        tarih = Convert.ToDateTime(drc["Tarih"]).ToString("dd.MM.yyyy"),
                        tipi,
                        aciklama = drc["Aciklama"]?.ToString() ?? "",
                        miktar = Convert.ToDecimal(drc["Miktar"]),
                        birimFiyat = Convert.ToDecimal(drc["BirimFiyat"]),
                        borc = tipi == "Borç" ? t : 0m,
                        alacak = tipi == "Alacak" ? t : 0m,
                        runningBakiye = yuruyenBakiye
                    });
                }
            }

            // The overall balance is computed over every movement of the account, ignoring the
            // requested period. It can therefore differ from the last row's running balance when
            // an end date is set.
            decimal bakiye = 0m;
            using (var cmdB = new System.Data.SqlClient.SqlCommand(
                "SELECT ISNULL(SUM(CASE WHEN IslemTipi = N'Borç' THEN Tutar ELSE -Tutar END), 0) FROM CariHareketler WHERE CariID = @cid", conn))
            {
                cmdB.Parameters.AddWithValue("@cid", cariId);
                bakiye = Convert.ToDecimal(await cmdB.ExecuteScalarAsync() ?? 0m);
            }

            var firma = FirmaConfig.FirmaBilgisiGetir();

            // Balances below 0.01 in absolute value are shown as zero. A positive balance is shown
            // as BORÇ, and a negative one, for example -250, is shown as 250 with ALACAK.
            string durumMetni = Math.Abs(bakiye) < 0.01m ? "Bakiyeniz Sıfırdır"
                              : bakiye > 0 ? $"{bakiye:N2} TL BORÇ"
                              : $"{Math.Abs(bakiye):N2} TL ALACAK";

            // With neither bound the period reads "Tüm Hareketler". With only one bound, the
            // missing side is shown as "Başlangıç" or "Bugün".
            string tarihAraligiMetni = (!bas.HasValue && !bit.HasValue)
                ? "Tüm Hareketler"
                : (bas?.ToString("dd.MM.yyyy") ?? "Başlangıç") + " - " + (bit?.ToString("dd.MM.yyyy") ?? "Bugün");

            // Asterisks around the company name, the account name and the balance text mark those
            // parts as bold in WhatsApp. The IBAN line is added only when the company record has a
            // non-blank IBAN.
            string wpMsj = $"*{firma.FirmaUnvan}*\n" +
                           $"CARİ HESAP EKSTRESİ\n" +
                           $"Sayın *{ad}*,\n" +
                           $"Dönem: {tarihAraligiMetni}\n" +
                           $"Toplam Borç: {toplamBorc:N2} TL\n" +
                           $"Toplam Alacak: {toplamAlacak:N2} TL\n" +
                           $"Güncel Net Bakiye: *{durumMetni}*\n" +
                           (string.IsNullOrWhiteSpace(firma.Iban) ? "" : "IBAN: " + firma.Iban + "\n") +
                           $"İyi çalışmalar dileriz.";

            // wpTel holds the phone number normalised for WhatsApp, while tel keeps the stored
            // form for display.
            WriteJson(resp, new
            {
                ok = true,
                cari = new
                {
                    cariId,
                    kod,
                    ad,
                    tip,
                    tel,
                    wpTel = WhatsAppYardimcisi.NormalizePhoneForWhatsApp(tel)
                },
                donem = tarihAraligiMetni,
                ozet = new { devir, toplamBorc, toplamAlacak, bakiye },
                firma,
                whatsappMesaji = wpMsj,
                satirlar
            }, 200);
        }
    }
}
