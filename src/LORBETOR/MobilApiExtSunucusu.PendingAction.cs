/*
 * Deletes, cancels or approves a pending document for the mobile API. The document is either a
 * field quote (kaynakTipi SAHA_TEKLIF, the default), whose work is passed to SahaSiparisYonetimi,
 * or a row in Fisler, which this code updates directly. The handler reads the JSON body, checks
 * the permission for the requested islem, and then dispatches. An approval reads the header and
 * derives type flags. It may stop with a stock-shortage prompt. It then settles the collected
 * amount, payment method and discount, and either passes these to TeklifOnayla or posts every
 * ledger, stock and loading record for a Fisler row in one transaction on the caller's open
 * connection. ParseMobilTahsilatBilgisi supplies payment details recorded at the device.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Runtime.Serialization.Json;
using System.Threading.Tasks;

namespace LORBETOR._4
{
    public static partial class MobilApiExtSunucusu
    {
        // ==========================================
        // BEKLEYEN İŞLEMLERİ ONAYLAMA / TAHSİLAT HANDLER
        // ==========================================
        static async Task HandleBekleyenIslemAsync(HttpListenerRequest req, HttpListenerResponse resp, SqlConnection conn, AuthUserInfo authUser)
        {
            // All fields come from one parsed body element. Missing values are left to the
            // GetInt/GetStr/GetDecN/GetBool helpers, and the checks below only rely on fisId being
            // positive and islem being non-blank.
            var body = await ReadBodyElementAsync(req);
            int fisId = GetInt(body, "fisId");
            // Upper-casing makes the SAHA_TEKLIF comparisons below case-insensitive. Any other
            // value, such as "FIS", takes the Fisler path.
            string kaynakTipi = (GetStr(body, "kaynakTipi") ?? "SAHA_TEKLIF").ToUpperInvariant();
            string islem = GetStr(body, "islem");
            string odemeYontemi = GetStr(body, "odemeYontemi");
            // Nullable, so "no amount sent" stays distinct from an explicit 0. An explicit 0 still
            // overrides the amount parsed from the payment note.
            decimal? customTahsil = GetDecN(body, "tahsilTutar");
            bool iskontoUygula = GetBool(body, "iskontoUygula");
            bool yuklemeyeGonder = GetBool(body, "yuklemeyeGonder");
            bool forceNegativeStock = GetBool(body, "forceNegativeStock");

            // A non-positive id or blank action is rejected with 400 before any permission check
            // or database access.
            if (fisId <= 0 || string.IsNullOrWhiteSpace(islem))
            {
                WriteJson(resp, new { success = false, message = "Geçersiz işlem talebi." }, 400);
                return;
            }

            // islem is compared case-sensitively. Only the exact strings "Sil" and "Iptal" reach
            // these two branches, and every other value is treated as an approval.
            if (islem == "Sil")
            {
                if (!HasPerm(authUser, "mobil.bekleyenIptalSil"))
                {
                    WriteJson(resp, new { success = false, isPerm = true, message = "Bekleyen işlemi silme yetkiniz bulunmamaktadır." }, 403);
                    return;
                }

                // Field quotes are deleted by SahaSiparisYonetimi with a null second argument, so
                // no transaction from this connection is shared with it.
                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    SahaSiparisYonetimi.TeklifSil(fisId, null);
                }
                else
                {
                    // Both statements run as one batch with the same @id. Item rows are removed
                    // before the header row.
                    string sqlDel = "DELETE FROM FisKalemleri WHERE FisID = @id; DELETE FROM Fisler WHERE FisID = @id;";
                    using (var tranDel = conn.BeginTransaction())
                    {
                        // Stock movements tied to the fiş are removed inside the same transaction
                        // before the rows they reference, so a commit leaves no movement pointing
                        // at a deleted fiş.
                        StokDepoServisi.FisStokHareketleriniSil(fisId, conn, tranDel);
                        using (var cmdDel = new SqlCommand(sqlDel, conn, tranDel))
                        {
                            cmdDel.Parameters.AddWithValue("@id", fisId);
                            await cmdDel.ExecuteNonQueryAsync();
                        }
                        tranDel.Commit();
                    }
                }
                WriteJson(resp, new { success = true, message = "Kayıt silindi." }, 200);
                return;
            }
            else if (islem == "Iptal")
            {
                if (!HasPerm(authUser, "mobil.bekleyenIptalSil"))
                {
                    WriteJson(resp, new { success = false, isPerm = true, message = "Bekleyen işlemi iptal etme yetkiniz bulunmamaktadır." }, 403);
                    return;
                }

                // Cancelling keeps the row. A Fisler document is re-typed and annotated, and its
                // stock movements are deleted so the cancelled quantities no longer affect
                // balances.
                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    SahaSiparisYonetimi.TeklifIptalEt(fisId, null);
                }
                else
                {
                    using (var tran = conn.BeginTransaction())
                    {
                        try
                        {
                            // The note is appended to any existing Aciklama, with NULL treated as
                            // empty, so repeated cancels append the text again.
                            string updSql = "UPDATE Fisler SET FisTuru = N'İptal Edilen Teklif', Aciklama = ISNULL(Aciklama,'') + N' - Sipariş İptal Edildi' WHERE FisID = @id";
                            using (var cmd = new SqlCommand(updSql, conn, tran))
                            {
                                cmd.Parameters.AddWithValue("@id", fisId);
                                cmd.ExecuteNonQuery();
                                StokDepoServisi.FisStokHareketleriniSil(fisId, conn, tran);
                                tran.Commit();
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed rollback is swallowed so the client still receives the
                            // original error message with status 500.
                            try { tran.Rollback(); } catch { }
                            WriteJson(resp, new { success = false, message = "İptal hatası: " + ex.Message }, 500);
                            return;
                        }
                    }
                }
                WriteJson(resp, new { success = true, message = "Kayıt iptal edildi." }, 200);
                return;
            }
            else
            {
                // Every islem other than Sil and Iptal (for example "Tahsil" or "Veresiye") is an
                // approval and needs the separate mobil.bekleyenOnayla permission.
                if (!HasPerm(authUser, "mobil.bekleyenOnayla"))
                {
                    WriteJson(resp, new { success = false, isPerm = true, message = "Bekleyen işlemi onaylama yetkiniz bulunmamaktadır." }, 403);
                    return;
                }

                string hdrAck = "";
                string hdrOdeme = "";
                string belgeTipi = "Bekleyen Teklif";
                decimal hdrAlinan = 0;
                // Left unassigned here; the compiler accepts it because the not-found branch below
                // returns before any read.
                decimal hdrGenel;
                // Only SahaTeklifleri carries payment columns and a document type. A blank
                // BelgeTipi falls back to 'Bekleyen Teklif' in SQL, and Fisler rows keep the
                // defaults set above.
                string sqlHdr = kaynakTipi == "SAHA_TEKLIF"
                    ? "SELECT GenelToplam, ISNULL(Aciklama,''), ISNULL(OdemeSekli,''), ISNULL(AlinanOdeme,0), COALESCE(NULLIF(LTRIM(RTRIM(BelgeTipi)),N''),N'Bekleyen Teklif') FROM dbo.SahaTeklifleri WHERE TeklifID = @id"
                    : "SELECT GenelToplam, ISNULL(Aciklama,'') FROM Fisler WHERE FisID = @id";
                using (var cmd = new SqlCommand(sqlHdr, conn))
                {
                    cmd.Parameters.AddWithValue("@id", fisId);
                    using (var dr = await cmd.ExecuteReaderAsync())
                    {
                        if (!await dr.ReadAsync())
                        {
                            WriteJson(resp, new { success = false, message = kaynakTipi == "SAHA_TEKLIF" ? "Teklif bulunamadı." : "Fiş bulunamadı." }, 404);
                            return;
                        }
                        // Convert.ToDecimal would throw on a NULL GenelToplam, and nothing in this
                        // block catches it.
                        hdrGenel = Convert.ToDecimal(dr[0]);
                        hdrAck = dr[1]?.ToString() ?? "";
                        if (kaynakTipi == "SAHA_TEKLIF")
                        {
                            hdrOdeme = dr[2]?.ToString() ?? "";
                            hdrAlinan = Convert.ToDecimal(dr[3]);
                            // NormalizeBelgeTipi decides the spelling that the StartsWith/Contains
                            // checks below test against.
                            belgeTipi = SahaSiparisYonetimi.NormalizeBelgeTipi(dr[4]?.ToString());
                        }
                    }
                }

                // The type flags only change for SAHA_TEKLIF. A Fisler record keeps the default
                // "Bekleyen Teklif", so stokGirisiMi is false and loading is allowed for it.
                bool isAlisMi = belgeTipi.StartsWith("Alış", StringComparison.OrdinalIgnoreCase) && !belgeTipi.Contains("İade", StringComparison.OrdinalIgnoreCase);
                bool isIadeMi = belgeTipi.Contains("İade", StringComparison.OrdinalIgnoreCase);
                bool isSatisIadesi = belgeTipi.Contains("Satış", StringComparison.OrdinalIgnoreCase) && belgeTipi.Contains("İade", StringComparison.OrdinalIgnoreCase);
                // stokGirisiMi marks documents whose stock comes in (purchases and sales returns). These
                // skip the shortage check because they cannot drive stock negative.
                bool stokGirisiMi = isAlisMi || isSatisIadesi;
                // Loading is only offered for plain sales-type documents. Any purchase or any
                // return, sales returns included, blocks it even when yuklemeyeGonder is true.
                bool yuklemeAllowed = !isAlisMi && !isIadeMi;

                // The shortage check runs before any write. A client that receives needsConfirm
                // can resend the same request with forceNegativeStock to skip it.
                if (!stokGirisiMi && !forceNegativeStock)
                {
                    int defDepo = StokDepoServisi.VarsayilanDepoIdGetir(conn);
                    string sqlStk = kaynakTipi == "SAHA_TEKLIF" ? "SELECT UrunAdi, Miktar, ISNULL(DepoID, 0) AS DepoID, ISNULL(StokID, 0) AS StokID FROM dbo.SahaTeklifKalemleri WHERE TeklifID = @id" : "SELECT UrunAdi, Miktar, ISNULL(DepoID, 0) AS DepoID, ISNULL(StokID, 0) AS StokID FROM FisKalemleri WHERE FisID = @id";
                    // Lines with DepoID 0 or NULL are checked against the default depot, matching
                    // the depot used later when the exit movement is posted.
                    var kRows = new List<(string urun, decimal miktar, int depoId, int stokId)>();
                    using (var cmd = new SqlCommand(sqlStk, conn))
                    {
                        cmd.Parameters.AddWithValue("@id", fisId);
                        using (var dr = await cmd.ExecuteReaderAsync())
                        {
                            while (await dr.ReadAsync()) kRows.Add((dr["UrunAdi"]?.ToString() ?? "", Convert.ToDecimal(dr["Miktar"]), Convert.ToInt32(dr["DepoID"]) > 0 ? Convert.ToInt32(dr["DepoID"]) : defDepo, Convert.ToInt32(dr["StokID"])));
                        }
                    }

                    var warnings = new List<object>();
                    foreach (var x in kRows)
                    {
                        // Lines without a StokID are resolved by product name through
                        // StokIdBulVeyaOlustur, with zero price and VAT and no transaction.
                        var stokId = x.stokId > 0 ? x.stokId : StokDepoServisi.StokIdBulVeyaOlustur(x.urun, 0m, 0m, null, conn);
                        decimal cur = StokDepoServisi.StokBakiyeGetir(stokId, x.depoId, conn);
                        // A line is flagged when the balance is below the quantity. For example, 3
                        // on hand and 5 requested gives negative = -2, and an exact match (5 and
                        // 5) is not flagged.
                        if (cur < x.miktar) warnings.Add(new { urun = x.urun, eldekiMiktar = cur, cıkacakMiktar = x.miktar, negative = cur - x.miktar });
                    }

                    if (warnings.Count > 0)
                    {
                        // Returned with HTTP 200 and success=false so the client can tell a
                        // confirmation prompt apart from an error. Nothing has been written at
                        // this point.
                        WriteJson(resp, new { success = false, needsConfirm = true, warnings, message = $"{warnings.Count} kalemde yeterli stok yok. Stok eksiye (-) düşsün mü?" }, 200);
                        return;
                    }
                }

                // For Fisler rows hdrOdeme is empty and hdrAlinan is 0, so only a tag in the
                // description text can set mobVar.
                ParseMobilTahsilatBilgisi(hdrAck, hdrOdeme, hdrAlinan, out bool mobVar, out string mobYontem, out decimal mobTutar);
                // Collected amount, in order of precedence: an explicit tahsilTutar (negatives
                // clamped to 0), then the amount parsed from the mobile payment note, then the
                // full GenelToplam for "Tahsil", otherwise 0. For example, with a GenelToplam of
                // 1000 and a tahsilTutar of 600, tahsilTutari is 600.
                decimal tahsilTutari = customTahsil.HasValue ? Math.Max(0m, customTahsil.Value) : (mobVar ? mobTutar : (islem == "Tahsil" ? hdrGenel : 0m));
                // Payment method precedence mirrors the amount: explicit odemeYontemi, then the
                // parsed method, then "Nakit" for Tahsil, otherwise "Veresiye".
                string odemeSekli = !string.IsNullOrWhiteSpace(odemeYontemi) ? odemeYontemi : ((mobVar && !string.IsNullOrWhiteSpace(mobYontem)) ? mobYontem : (islem == "Tahsil" ? "Nakit" : "Veresiye"));
                // A plain "Veresiye" approval with no device payment and no explicit amount always
                // records nothing collected.
                if (islem == "Veresiye" && !mobVar && !customTahsil.HasValue) { tahsilTutari = 0m; odemeSekli = "Veresiye"; }
                // The uncollected rest of GenelToplam is the discount candidate, clamped at 0.
                // With GenelToplam 1000 and 600 collected it is 400, and overpaying 1200 gives 0.
                decimal discAmt = Math.Max(0m, hdrGenel - tahsilTutari);

                if (kaynakTipi == "SAHA_TEKLIF")
                {
                    // The discount flag and amount are passed only when iskontoUygula is set and
                    // something remains uncollected. yuklemeyeGonder is masked by yuklemeAllowed,
                    // so purchases and returns never create a loading order.
                    var tRes = SahaSiparisYonetimi.TeklifOnayla(fisId, odemeSekli, tahsilTutari, iskontoUygula && discAmt > 0, iskontoUygula && discAmt > 0 ? discAmt : 0m, yuklemeyeGonder && yuklemeAllowed, authUser.DisplayName, authUser.KullaniciID);
                    // The quote service's OK flag picks 200 or 400, and its EmirID is returned as
                    // the loading order id.
                    WriteJson(resp, new { success = tRes.OK, message = tRes.Mesaj, yuklemeEmriId = tRes.EmirID }, tRes.OK ? 200 : 400);
                    return;
                }

                // Everything from here to the commit shares one transaction. Any exception rolls
                // back the status change, ledger rows, stock movements and loading order together.
                using (var tran = conn.BeginTransaction())
                {
                    try
                    {
                        // The note differs for Tahsil, for a device-recorded payment and for
                        // credit, and it is stamped with the server's local time.
                        string suffix = islem == "Tahsil" ? $" - Tahsil Edildi ({odemeSekli}){(yuklemeyeGonder ? " ve Yükleme Noktasına Gönderildi" : "")} ({DateTime.Now:dd.MM.yyyy HH:mm})" : (mobVar ? $" - {odemeSekli} tahsil edildi{(yuklemeyeGonder ? " ve Yükleme Noktasına Gönderildi" : "")} ({DateTime.Now:dd.MM.yyyy HH:mm})" : $" - Veresiye işlendi{(yuklemeyeGonder ? " ve Yükleme Noktasına Gönderildi" : "")} ({DateTime.Now:dd.MM.yyyy HH:mm})");

                        // The FisTuru guard makes approval a one-time step. A second request
                        // matches no row, so nothing is posted twice.
                        string upd = "UPDATE Fisler SET FisTuru = N'Saha Siparişi', Aciklama = ISNULL(Aciklama,'') + @ek WHERE FisID = @id AND ISNULL(FisTuru, N'') <> N'Saha Siparişi'";
                        int updRows;
                        using (var cmd = new SqlCommand(upd, conn, tran))
                        {
                            cmd.Parameters.AddWithValue("@ek", suffix);
                            cmd.Parameters.AddWithValue("@id", fisId);
                            updRows = cmd.ExecuteNonQuery();
                        }
                        // Zero rows means the fiş was already approved. The id cannot be missing,
                        // because the header read above returned it.
                        if (updRows == 0)
                        {
                            tran.Rollback();
                            WriteJson(resp, new { success = false, message = "Fiş zaten onaylanmış." }, 400);
                            return;
                        }

                        int cariId = 0;
                        // A fiş without a customer gets CariID 0. The ledger inserts below are
                        // then skipped, but stock movements and the loading order are still
                        // written.
                        using (var q = new SqlCommand("SELECT ISNULL(CariID, 0) FROM Fisler WHERE FisID = @id", conn, tran)) { q.Parameters.AddWithValue("@id", fisId); cariId = Convert.ToInt32(q.ExecuteScalar() ?? 0); }

                        // Item rows are buffered into this list and the reader is closed before
                        // any other command runs on the same connection, which a SqlConnection
                        // without MARS requires.
                        var fisKalemleri = new List<(int kId, int sId, int dId, string urun, decimal miktar, decimal bf, decimal tutar, (decimal oran, decimal kdv, decimal net) kdv)>();
                        int defDepoId = StokDepoServisi.VarsayilanDepoIdGetir(conn, tran);
                        string sqlFisKalemleri = "SELECT KalemID, ISNULL(StokID,0) AS StokID, ISNULL(DepoID,0) AS DepoID, UrunAdi, Miktar, BirimFiyat, ToplamTutar, KdvOrani, KdvTutari, NetTutar FROM FisKalemleri WHERE FisID = @id";
                        using (var cmdAl = new SqlCommand(sqlFisKalemleri, conn, tran))
                        {
                            cmdAl.Parameters.AddWithValue("@id", fisId);
                            using (var drAl = cmdAl.ExecuteReader())
                            {
                                while (drAl.Read())
                                {
                                    string urun = SahaSiparisYonetimi.TemizleHareketAciklamasi(drAl["UrunAdi"]?.ToString() ?? "");
                                    decimal mik = Convert.ToDecimal(drAl["Miktar"]), bf = Convert.ToDecimal(drAl["BirimFiyat"]), tut = Convert.ToDecimal(drAl["ToplamTutar"]);
                                    // A missing or non-positive ToplamTutar is rebuilt from
                                    // quantity and unit price; for example, 4 × 25 gives 100.
                                    if (tut <= 0) tut = mik * bf;
                                    // A non-positive NetTutar falls back to the line total, and a
                                    // zero DepoID falls back to the default depot read in this
                                    // transaction.
                                    fisKalemleri.Add((
                                        Convert.ToInt32(drAl["KalemID"]), Convert.ToInt32(drAl["StokID"]), Convert.ToInt32(drAl["DepoID"]) > 0 ? Convert.ToInt32(drAl["DepoID"]) : defDepoId,
                                        urun, mik, bf, tut,
                                        (Convert.ToDecimal(drAl["KdvOrani"]), Convert.ToDecimal(drAl["KdvTutari"]), Convert.ToDecimal(drAl["NetTutar"]) > 0 ? Convert.ToDecimal(drAl["NetTutar"]) : tut)
                                    ));
                                }
                            }
                        }
                        
                        // ESKİ HAREKETLERİ SİL VE YENİ STOK KARTLARI ÇÖZ
                        StokDepoServisi.FisStokHareketleriniSil(fisId, conn, tran);
                        // Existing movements for the fiş have just been deleted, so the ÇIKIŞ
                        // movements written in the loop replace them rather than adding to them.
                        var yuklemeKalemleri = new List<SahaSiparisYonetimi.YuklemeKalemInput>();

                        foreach (var kalem in fisKalemleri)
                        {
                            // Unlinked lines are resolved by cleaned product name. Here the unit
                            // price and VAT rate are passed in and the transaction is shared.
                            int stkId = kalem.sId > 0 ? kalem.sId : StokDepoServisi.StokIdBulVeyaOlustur(kalem.urun, kalem.bf, kalem.kdv.oran, null, conn, tran);
                            int? resultingCariHrId = null;
                            if (cariId > 0)
                            {
                                string sqlInsHrT = @"
                                INSERT INTO CariHareketler
                                    (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, DepoID, StokID, KalanTeslimMiktar, IslemNotu)
                                VALUES
                                    (@cid, N'Borç', @ack, @mik, @bf, @tutar, GETDATE(), @kdvO, @kdvT, @net, @uid, @did, @sid, @kalan, @notu);
                                SELECT SCOPE_IDENTITY();";
                                using (var cmdInsHrT = new SqlCommand(sqlInsHrT, conn, tran))
                                {
                                    cmdInsHrT.Parameters.AddWithValue("@cid", cariId);
                                    cmdInsHrT.Parameters.AddWithValue("@ack", kalem.urun);
                                    cmdInsHrT.Parameters.AddWithValue("@mik", kalem.miktar);
                                    cmdInsHrT.Parameters.AddWithValue("@bf", kalem.bf);
                                    cmdInsHrT.Parameters.AddWithValue("@tutar", kalem.tutar);
                                    cmdInsHrT.Parameters.AddWithValue("@kdvO", kalem.kdv.oran);
                                    cmdInsHrT.Parameters.AddWithValue("@kdvT", kalem.kdv.kdv);
                                    cmdInsHrT.Parameters.AddWithValue("@net", kalem.kdv.net);
                                    cmdInsHrT.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                                    cmdInsHrT.Parameters.AddWithValue("@did", kalem.dId > 0 ? (object)kalem.dId : DBNull.Value);
                                    cmdInsHrT.Parameters.AddWithValue("@sid", stkId > 0 ? (object)stkId : DBNull.Value);
                                    // KalanTeslimMiktar starts at the full quantity only when the
                                    // order goes to loading. Otherwise nothing is left to deliver.
                                    cmdInsHrT.Parameters.AddWithValue("@kalan", yuklemeyeGonder ? kalem.miktar : 0m);
                                    cmdInsHrT.Parameters.AddWithValue("@notu", $"Fiş #{fisId} ({odemeSekli})");
                                    // SCOPE_IDENTITY returns the new ledger row id, which links it
                                    // to the stock movement and the loading item of the same line.
                                    // It stays null when there is no customer.
                                    resultingCariHrId = Convert.ToInt32(cmdInsHrT.ExecuteScalar());
                                }
                            }
                            
                            // STOK HAREKETİ
                            if (stkId > 0 && kalem.dId > 0 && kalem.miktar > 0)
                            {
                                // An exit is posted only for a resolved stock card, a positive
                                // depot and a positive quantity. Lines that fail any of these
                                // produce a ledger row but no stock change.
                                StokDepoServisi.StokHareketiKaydet(
                                    stokId: stkId, depoId: kalem.dId, hareketTipi: "ÇIKIŞ", kaynak: "Saha Siparişi",
                                    miktar: kalem.miktar, birimFiyat: kalem.bf, toplamTutar: kalem.tutar, kdvOrani: kalem.kdv.oran,
                                    fisId: fisId, fisKalemId: kalem.kId, cariId: cariId > 0 ? cariId : (int?)null,
                                    aciklama: kalem.urun, kullaniciId: authUser.KullaniciID,
                                    conn: conn, tran: tran, cariHareketId: resultingCariHrId
                                );
                            }

                            // YÜKLEME AĞACI
                            if (yuklemeyeGonder)
                            {
                                // Every line is queued for loading, with a fixed unit of "Adet",
                                // whether or not a stock movement was written for it.
                                yuklemeKalemleri.Add(new SahaSiparisYonetimi.YuklemeKalemInput
                                {
                                    CariHareketID = resultingCariHrId,
                                    FisID = fisId,
                                    FisKalemID = kalem.kId,
                                    StokID = stkId > 0 ? (int?)stkId : null,
                                    DepoID = kalem.dId > 0 ? (int?)kalem.dId : null,
                                    UrunAdi = kalem.urun,
                                    Birim = "Adet",
                                    Miktar = kalem.miktar,
                                    BirimFiyat = kalem.bf,
                                    KdvOrani = kalem.kdv.oran
                                });
                            }
                        }

                        // TAHSİLAT KAYDI
                        if (tahsilTutari > 0 && cariId > 0)
                        {
                            // The payment is a single-quantity credit on the customer, with Tutar,
                            // BirimFiyat and NetTutar all equal to the collected amount and zero
                            // VAT.
                            string sqlCariPay = @"
                            INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                            VALUES (@cid, N'Alacak', @ack, 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid, @notu);";
                            using (var cCari = new SqlCommand(sqlCariPay, conn, tran))
                            {
                                cCari.Parameters.AddWithValue("@cid", cariId);
                                cCari.Parameters.AddWithValue("@ack", $"SAHA SİPARİŞ TAHSİLATI ({odemeSekli}) - Fiş #{fisId}");
                                cCari.Parameters.AddWithValue("@tutar", tahsilTutari);
                                cCari.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                                cCari.Parameters.AddWithValue("@notu", $"Fiş #{fisId} {odemeSekli} Tahsilat");
                                cCari.ExecuteNonQuery();

                                // TAHSİLAT KASAYA DA PARA EKLİYOR
                                string sqlKasaCekirdek = "SELECT TOP 1 CariID FROM Cariler WHERE CariTipi = N'Kasa' AND AdSoyad = N'MERKEZ KASA'";
                                // The cash account is found by fixed type and name. If no such row
                                // exists, the customer credit stays but no cash entry is written.
                                using (var cKasaF = new SqlCommand(sqlKasaCekirdek, conn, tran))
                                {
                                    object kasaVal = cKasaF.ExecuteScalar();
                                    if (kasaVal != null && kasaVal != DBNull.Value)
                                    {
                                        int kasaPkId = Convert.ToInt32(kasaVal);
                                        string sqlKasaHr = @"
                                INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID, IslemNotu)
                                VALUES (@kcid, N'Alacak', @kack, 1, @ktut, @ktut, GETDATE(), 0, 0, @ktut, @uid, @ref);";
                                        using (var cKasaHr = new SqlCommand(sqlKasaHr, conn, tran))
                                        {
                                            cKasaHr.Parameters.AddWithValue("@kcid", kasaPkId);
                                            cKasaHr.Parameters.AddWithValue("@kack", $"Tahsilat - {odemeSekli} (Fiş #{fisId})");
                                            cKasaHr.Parameters.AddWithValue("@ktut", tahsilTutari);
                                            cKasaHr.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                                            // The IslemNotu reference carries the fiş id in a
                                            // LEGACY_FIS-{id} form, which is different from the
                                            // customer entry's note.
                                            cKasaHr.Parameters.AddWithValue("@ref", $"LEGACY_FIS-{fisId}");
                                            cKasaHr.ExecuteNonQuery();
                                        }
                                    }
                                }
                            }
                        }

                        // İSKONTO KAYDI
                        if (iskontoUygula && discAmt > 0 && cariId > 0)
                        {
                            // The discount is posted as its own credit so the customer balance
                            // closes to zero. With 1000 billed and 600 collected, 400 is credited
                            // as İSKONTO.
                            string sqlIskonto = @"
                            INSERT INTO CariHareketler (CariID, IslemTipi, Aciklama, Miktar, BirimFiyat, Tutar, Tarih, KdvOrani, KdvTutari, NetTutar, KullaniciID)
                            VALUES (@cid, N'Alacak', N'İSKONTO', 1, @tutar, @tutar, GETDATE(), 0, 0, @tutar, @uid);";
                            using (var cIsk = new SqlCommand(sqlIskonto, conn, tran))
                            {
                                cIsk.Parameters.AddWithValue("@cid", cariId);
                                cIsk.Parameters.AddWithValue("@tutar", discAmt);
                                cIsk.Parameters.AddWithValue("@uid", authUser.KullaniciID);
                                cIsk.ExecuteNonQuery();
                            }
                        }

                        // YÜKLEME PLANI
                        int yId = 0;
                        // yId stays 0 when no loading was requested, and that 0 is what the
                        // response reports as yuklemeEmriId.
                        if (yuklemeyeGonder && yuklemeKalemleri.Count > 0)
                        {
                            yId = SahaSiparisYonetimi.FisYuklemeEmriOlustur(
                                fisId: fisId,
                                teklifId: null,
                                cariId: cariId > 0 ? (int?)cariId : null,
                                kaynakTuru: "Fis",
                                emirNo: $"FIS-{fisId}",
                                tarih: DateTime.Now,
                                olusturan: authUser.DisplayName,
                                aciklama: hdrAck,
                                kalemler: yuklemeKalemleri,
                                conn: conn,
                                tran: tran
                            );
                        }

                        // The commit comes after the loading order, so the order is created in the
                        // same transaction as the postings it references.
                        tran.Commit();
                        WriteJson(resp, new { success = true, message = yuklemeyeGonder ? "Fiş onaylandı ve Yükleme Noktasına gönderildi." : "Fiş başarıyla onaylandı.", yuklemeEmriId = yId }, 200);
                    }
                    catch (Exception ex)
                    {
                        // The early return for an already-approved fiş rolls back itself. This
                        // catch covers failures in any later insert or service call.
                        try { tran.Rollback(); } catch { }
                        WriteJson(resp, new { success = false, message = "Fiş onay hatası: " + ex.Message }, 500);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the payment recorded at the device, first from a bracket tag in the description
        /// and otherwise from the quote's payment columns. mobVar is false when neither source
        /// applies.
        /// </summary>
        static void ParseMobilTahsilatBilgisi(string aciklama, string odemeSekliCol, decimal alinanCol, out bool mobVar, out string yontem, out decimal tutar)
        {
            mobVar = false; yontem = ""; tutar = 0m;
            // Matches a tag such as "[Kredi Kartı - Alınan: 250 TL]": a lazy method text, a dash,
            // a label spelled with either i form, and digits with dots or commas. Only the first
            // tag found is used.
            var match = Regex.Match(aciklama ?? "", @"\[(.*?)\s*-\s*Al[ıiİI]nan\s*:\s*([\d.,]+)\s*TL\]", RegexOptions.IgnoreCase);
            if (match.Success)
            {
                mobVar = true;
                yontem = match.Groups[1].Value.Trim();
                // The captured text, "250" in the example above, goes to ParseDecimalFlexible, so
                // its rules decide how dots and commas are read.
                tutar = ParseDecimalFlexible(match.Groups[2].Value);
                return;
            }
            // The column fallback needs both a positive amount and a non-blank method. A method
            // with a zero amount leaves mobVar false.
            if (alinanCol > 0m && !string.IsNullOrWhiteSpace(odemeSekliCol))
            {
                mobVar = true;
                yontem = odemeSekliCol.Trim();
                tutar = alinanCol;
            }
        }
    }
}
